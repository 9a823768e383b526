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
    /// Archives folder beside the program.
    /// </summary>
    public class DeviceManager
    {
        /// <summary>
        /// The folder that holds the device definition files.
        /// </summary>
        public static string ArchivesFolder
        {
            get { return Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Archives"); }
        }

        /// <summary>
        /// Every supported panel, with its linkable child devices, ordered by file name.
        /// </summary>
        public List<Device> GetSupportedDevices()
        {
            List<Device> devices = new List<Device>();
            string[] files = Directory.GetFiles(ArchivesFolder, "*.device.xml");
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
