using System.IO;
using System.Xml.Linq;

namespace Renvenor.BRAVEBEX.DeviceOptions.Accounts
{
    /// <summary>
    /// Finds the communication side of a panel type in a folder of device definition files.
    /// </summary>
    public static class CommunicationDeviceLoader
    {
        /// <summary>
        /// The device of the definition file in the folder (and, if asked, its subfolders) with
        /// this type id, version id and variant. Throws FileNotFoundException when none matches.
        /// </summary>
        public static CommunicationDevice Load(string folder, int deviceTypeID, int deviceVersionID, string deviceVariant, bool searchSubfolders)
        {
            foreach (string file in Directory.GetFiles(folder, "*.device.xml", searchSubfolders ? SearchOption.AllDirectories : SearchOption.TopDirectoryOnly))
            {
                CommunicationDevice device = new CommunicationDevice(XDocument.Load(file).Root);
                if (device.DeviceTypeID == deviceTypeID && device.DeviceVersionID == deviceVersionID && device.DeviceVariant == deviceVariant)
                {
                    return device;
                }
            }
            throw new FileNotFoundException(string.Format("No device definition for type {0:X4} version {1:X2}{2} in {3}", deviceTypeID, deviceVersionID, deviceVariant, folder));
        }
    }
}
