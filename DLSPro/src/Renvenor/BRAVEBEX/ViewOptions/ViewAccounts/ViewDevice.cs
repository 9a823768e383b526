using System;
using System.Collections.Generic;
using System.Xml.Linq;
using Renvenor.BRAVEBEX.Options;

namespace Renvenor.BRAVEBEX.ViewOptions.ViewAccounts
{
    /// <summary>
    /// The options of one panel type, version and variant, as loaded from its definition file by
    /// ViewDeviceLoader.
    /// </summary>
    public class ViewDevice
    {
        private readonly List<ViewOption> options = new List<ViewOption>();

        internal ViewDevice(string fileName)
        {
            FileName = fileName;
            XElement root = XDocument.Load(fileName).Root;
            DeviceType = (string)root.Attribute("Type");
            DeviceVersion = (string)root.Attribute("Version");
            DeviceVariant = (string)root.Attribute("Variant");
            DeviceTypeID = Convert.ToInt32((string)root.Attribute("TypeID"), 16);
            DeviceVersionID = Convert.ToInt32((string)root.Attribute("VersionID"), 16);
            foreach (XElement element in root.Elements())
            {
                if (element.Name == "Group")
                {
                    ViewOptionGroup group = new ViewOptionGroup(element);
                    options.Add(group);
                    foreach (XElement option in element.Elements("Option"))
                    {
                        group.Options.Add(new ViewOption(option));
                    }
                    options.AddRange(group.Options);
                }
                else if (element.Name == "Option")
                {
                    options.Add(new ViewOption(element));
                }
            }
        }

        public string FileName { get; private set; }
        public string DeviceType { get; private set; }
        public string DeviceVersion { get; private set; }
        public string DeviceVariant { get; private set; }
        public int DeviceTypeID { get; private set; }
        public int DeviceVersionID { get; private set; }

        /// <summary>
        /// Every option in file order, each group followed by its options.
        /// </summary>
        public IEnumerable<ViewOption> GetViewOptions()
        {
            return options;
        }

        /// <summary>
        /// The option with this id, or null when the device has none.
        /// </summary>
        public ViewOption GetViewOption(OptionID id)
        {
            return options.Find(o => o.OptionID.Equals(id));
        }

        /// <summary>
        /// Writes the device and the value and section of each option under the given element.
        /// </summary>
        public void SerializeCustom(XElement parent)
        {
            XElement device = new XElement("ViewDevice", new XAttribute("Type", DeviceType), new XAttribute("Version", DeviceVersion), new XAttribute("Variant", DeviceVariant));
            foreach (ViewOption option in options)
            {
                device.Add(new XElement(option is ViewOptionGroup ? "Group" : "Option", new XAttribute("ID", option.OptionID),
                    new XAttribute("Value", option.Value ?? ""), new XAttribute("Section", option.SectionInfo ?? "")));
            }
            parent.Add(device);
        }
    }
}
