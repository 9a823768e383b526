using System.Collections.Generic;
using System.Xml.Linq;

namespace Renvenor.BRAVEBEX.Common
{
    /// <summary>
    /// A device type the program supports, read from its definition file in the archives folder
    /// (a panel), or from a child element of one (a device that may be linked under that panel).
    /// </summary>
    public class Device
    {
        /// <summary>
        /// Reads the type, version, variant and names from a Device or Child element.
        /// </summary>
        internal Device(XElement element, string fileName)
        {
            Name = (string)element.Attribute("Name");
            DeviceType = (string)element.Attribute("Type");
            DeviceVersion = (string)element.Attribute("Version");
            DeviceVariant = (string)element.Attribute("Variant");
            BasePhraseID = (int)element.Attribute("BasePhraseID");
            FileName = fileName;
            LinkableChildren = new List<Device>();
        }

        public string Name { get; private set; }
        public string DeviceType { get; private set; }
        public string DeviceVersion { get; private set; }
        public string DeviceVariant { get; private set; }
        public int BasePhraseID { get; private set; }

        /// <summary>
        /// The definition file of a panel; null for a linkable child device.
        /// </summary>
        public string FileName { get; private set; }

        internal List<Device> LinkableChildren { get; private set; }

        public override string ToString()
        {
            return Name + " v" + DeviceVersion;
        }
    }
}
