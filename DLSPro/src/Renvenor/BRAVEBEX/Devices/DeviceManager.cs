using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Xml.Linq;
using Renvenor.BRAVEBEX.Common;

namespace Renvenor.BRAVEBEX.Devices
{
    /// <summary>
    /// Lists the panel types the program supports: one definition file (*.device.xml) each in the
    /// archives folder.
    /// </summary>
    public class DeviceManager
    {
        /// <summary>
        /// Every supported panel, with its linkable child devices, ordered by file name.
        /// </summary>
        public List<Device> GetSupportedDevices()
        {
            List<Device> devices = new List<Device>();
            string[] files = Directory.GetFiles(ConfigurationHelper.ArchivesPath, "*.device.xml");
            Array.Sort(files, StringComparer.OrdinalIgnoreCase);
            foreach (string file in files)
            {
                XElement root = XDocument.Load(file).Root;
                Device device = new Device(root, file);
                foreach (XElement child in root.Elements("Child"))
                {
                    device.LinkableChildren.Add(new Device(child, null));
                }
                devices.Add(device);
            }
            return devices;
        }

        /// <summary>
        /// The devices that may be linked under the given panel (elements are Device).
        /// </summary>
        public ArrayList GetLinkableChildDevices(Device device)
        {
            return new ArrayList(device.LinkableChildren);
        }
    }
}
