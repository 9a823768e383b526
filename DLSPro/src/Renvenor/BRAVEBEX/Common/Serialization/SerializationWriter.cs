using System;
using System.IO;

namespace Renvenor.BRAVEBEX.Common.Serialization
{
    /// <summary>
    /// Writes values into a compact binary buffer that SerializationReader reads back.
    /// </summary>
    public class SerializationWriter : BinaryWriter
    {
        public SerializationWriter(int capacity) : base(new MemoryStream(capacity))
        {
        }

        /// <summary>
        /// Writes a string, null included.
        /// </summary>
        public override void Write(string value)
        {
            base.Write(value != null);
            if (value != null)
            {
                base.Write(value);
            }
        }

        public void Write(DateTime value)
        {
            base.Write(value.ToBinary());
        }

        /// <summary>
        /// Writes a byte array after its length.
        /// </summary>
        public override void Write(byte[] value)
        {
            Write7BitEncodedInt(value.Length);
            base.Write(value);
        }

        /// <summary>
        /// Writes an int in as few bytes as its size needs.
        /// </summary>
        public void WriteOptimized(int value)
        {
            Write7BitEncodedInt(value);
        }

        public byte[] ToArray()
        {
            Flush();
            return ((MemoryStream)BaseStream).ToArray();
        }
    }
}
