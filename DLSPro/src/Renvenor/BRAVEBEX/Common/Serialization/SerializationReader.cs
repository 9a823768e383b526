using System;
using System.IO;

namespace Renvenor.BRAVEBEX.Common.Serialization
{
    /// <summary>
    /// Reads the values that SerializationWriter wrote, in the same order.
    /// </summary>
    public class SerializationReader : BinaryReader
    {
        public SerializationReader(byte[] data) : base(new MemoryStream(data))
        {
        }

        /// <summary>
        /// The version stamp read from the data's header.
        /// </summary>
        public ushort SerializationVersion { get; set; }

        public string SerializationFileVersion { get; set; }

        public override string ReadString()
        {
            return ReadBoolean() ? base.ReadString() : null;
        }

        public DateTime ReadDateTime()
        {
            return DateTime.FromBinary(ReadInt64());
        }

        public byte[] ReadByteArray()
        {
            return ReadBytes(Read7BitEncodedInt());
        }

        public int ReadOptimizedInt32()
        {
            return Read7BitEncodedInt();
        }
    }
}
