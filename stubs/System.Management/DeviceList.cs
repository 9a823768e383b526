// Stand-in for the Plug and Play devices that WMI lists on Windows: a text file on this machine,
// one device a line, "caption;manufacturer;device id", e.g.
// "USB Serial Port (COM3);FTDI;FTDIBUS\VID_0403+PID_6001\A1". The file is the one the
// DLSPRO_SERIAL_DEVICES environment variable names, else serialdevices.txt in the
// RENBELIX\DLSPRO folder of the user's application data.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace System.Management
{
    internal static class DeviceList
    {
        public static string FilePath
        {
            get
            {
                return Environment.GetEnvironmentVariable("DLSPRO_SERIAL_DEVICES")
                    ?? Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), "RENBELIX", "DLSPRO", "serialdevices.txt");
            }
        }

        /// <summary>
        /// The Win32_PnPEntity objects of the listed devices, all working (ConfigManagerErrorCode 0).
        /// </summary>
        public static List<ManagementObject> Read()
        {
            if (!File.Exists(FilePath))
            {
                return new List<ManagementObject>();
            }
            return File.ReadAllLines(FilePath).Where(line => line.Trim().Length > 0).Select(line =>
            {
                string[] parts = line.Split(';');
                ManagementObject device = new ManagementObject();
                device.Properties["Caption"] = device.Properties["Name"] = parts[0].Trim();
                device.Properties["Manufacturer"] = parts.Length > 1 && parts[1].Trim().Length > 0 ? parts[1].Trim() : null;
                device.Properties["DeviceID"] = parts.Length > 2 ? parts[2].Trim() : "";
                device.Properties["ConfigManagerErrorCode"] = 0;
                return device;
            }).ToList();
        }
    }
}
