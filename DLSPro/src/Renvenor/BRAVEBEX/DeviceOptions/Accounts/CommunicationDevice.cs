using System;
using System.Xml.Linq;

namespace Renvenor.BRAVEBEX.DeviceOptions.Accounts
{
    /// <summary>
    /// How a panel type is addressed over communications: its type and version ids and variant,
    /// and the section of each option it can send or receive.
    /// </summary>
    public class CommunicationDevice
    {
        private readonly XElement definition;

        internal CommunicationDevice(XElement definition)
        {
            this.definition = definition;
            DeviceTypeID = Convert.ToInt32((string)definition.Attribute("TypeID"), 16);
            DeviceVersionID = Convert.ToInt32((string)definition.Attribute("VersionID"), 16);
            DeviceVariant = (string)definition.Attribute("Variant");
        }

        public int DeviceTypeID { get; private set; }
        public int DeviceVersionID { get; private set; }
        public string DeviceVariant { get; private set; }

        /// <summary>
        /// Writes the device ids and each option's section under the given element.
        /// </summary>
        public void SerializeCustom(XElement parent)
        {
            XElement device = new XElement("CommunicationDevice", new XAttribute("TypeID", DeviceTypeID), new XAttribute("VersionID", DeviceVersionID), new XAttribute("Variant", DeviceVariant));
            foreach (XElement option in definition.Descendants("Option"))
            {
                if (option.Attribute("Section") != null)
                {
                    device.Add(new XElement("Section", new XAttribute("OptionID", (string)option.Attribute("ID")), new XAttribute("Address", (string)option.Attribute("Section"))));
                }
            }
            parent.Add(device);
        }
    }
}
