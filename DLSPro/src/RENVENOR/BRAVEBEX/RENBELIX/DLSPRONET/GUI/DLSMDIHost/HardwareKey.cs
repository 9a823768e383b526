using System;
using System.IO;
using System.Security.Cryptography;
using System.Text;

namespace RENVENOR.BRAVEBEX.RENBELIX.DLSPRONET.GUI.DLSMDIHost
{
    /// <summary>
    /// A fingerprint of this machine: the installer writes it into the config, and login refuses
    /// to run when the config's key is not this machine's.
    /// </summary>
    public static class HardwareKey
    {
        /// <summary>
        /// SHA-256 of the machine name, processor count, word size and, where the system keeps
        /// one, the machine id, as hex.
        /// </summary>
        public static string GetHardwareKey()
        {
            string machineId = File.Exists("/etc/machine-id") ? File.ReadAllText("/etc/machine-id").Trim() : "";
            string facts = string.Join("|", Environment.MachineName, Environment.ProcessorCount, Environment.Is64BitOperatingSystem, machineId);
            using (SHA256 sha = SHA256.Create())
            {
                return BitConverter.ToString(sha.ComputeHash(Encoding.UTF8.GetBytes(facts))).Replace("-", "");
            }
        }
    }
}
