using System;
using System.Configuration;
using System.IO;

namespace Renvenor.BRAVEBEX.Common
{
    /// <summary>
    /// The editions of the program.
    /// </summary>
    public enum MarketingType
    {
        DlsPro,
        Ixdalin,
        TLPro
    }

    /// <summary>
    /// The installation facts the program asks, each from the appSettings key of its name.
    /// </summary>
    public static class ConfigurationHelper
    {
        /// <summary>
        /// True when InstallationType is StandAlone: the database and services are on this machine.
        /// </summary>
        public static bool StandAlone
        {
            get { return string.Equals(ConfigurationManager.AppSettings["InstallationType"], "StandAlone", StringComparison.OrdinalIgnoreCase); }
        }

        /// <summary>
        /// True when the authentication, application and communications logic runs inside the program.
        /// </summary>
        public static bool SingleProcess
        {
            get { return GetBool("SingleProcess"); }
        }

        /// <summary>
        /// The product name shown in titles and messages.
        /// </summary>
        public static string MarketingName
        {
            get { return ConfigurationManager.AppSettings["MarketingName"] ?? "DLS Pro"; }
        }

        public static MarketingType MarketingType
        {
            get
            {
                MarketingType type;
                return Enum.TryParse(ConfigurationManager.AppSettings["MarketingType"], true, out type) ? type : MarketingType.DlsPro;
            }
        }

        /// <summary>
        /// The folder of the device archives, by default Archives beside the program.
        /// </summary>
        public static string ArchivesPath
        {
            get { return ConfigurationManager.AppSettings["ArchivesPath"] ?? Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Archives"); }
        }

        /// <summary>
        /// The folder of the files the program keeps between runs (remembered logins, update lists),
        /// by default Cache in the program's data folder. It may not exist yet.
        /// </summary>
        public static string CachedFilesFolder
        {
            get
            {
                return ConfigurationManager.AppSettings["CachedFilesFolder"]
                    ?? Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), "DLSPro", "Cache");
            }
        }

        public static void CreateCommonCachedFilesFolder()
        {
            Directory.CreateDirectory(CachedFilesFolder);
        }

        public static bool IsRRIManagementEnabled
        {
            get { return GetBool("IsRRIManagementEnabled"); }
        }

        /// <summary>
        /// True when one downloading access code applies to every panel.
        /// </summary>
        public static bool UseGlobalDAC2
        {
            get { return GetBool("UseGlobalDAC2"); }
        }

        /// <summary>
        /// The manufacturers whose USB serial ports are offered, separated by semicolons; empty
        /// when not set, so the built-in list applies.
        /// </summary>
        public static string SupportedManufacturerListForUsbComPorts
        {
            get { return ConfigurationManager.AppSettings["SupportedManufacturerListForUsbComPorts"] ?? ""; }
        }

        private static bool GetBool(string key)
        {
            bool value;
            return bool.TryParse(ConfigurationManager.AppSettings[key], out value) && value;
        }
    }
}
