using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Xml.Linq;
using Renvenor.BRAVEBEX.Common;
using Renvenor.BRAVEBEX.Devices;
using Renvenor.BRAVEBEX.Options;
using Renvenor.BRAVEBEX.RENBELIX.DLSPRONET.DAL;
using Renvenor.BRAVEBEX.Translations;
using Renvenor.BRAVEBEX.ViewOptions.ViewAccounts;

namespace Renvenor.BRAVEBEX.ViewOptions
{
    /// <summary>
    /// The section text of each option per panel type: the definition file's text, changed by the
    /// edits kept in the database.
    /// </summary>
    public static class ViewOptionSectionNumbersHelper
    {
        /// <summary>
        /// The section text of every option of the device that has one.
        /// </summary>
        public static Dictionary<OptionID, string> GetAllSectionInfo(ViewDevice device)
        {
            Dictionary<OptionID, string> sections = new Dictionary<OptionID, string>();
            foreach (ViewOption option in device.GetViewOptions())
            {
                if (!(option is ViewOptionGroup) && option.DefaultSection != "")
                {
                    sections[option.OptionID] = option.DefaultSection;
                }
            }
            foreach (DataRow row in DLSProDatabase.Query("SELECT OptionID, Section FROM SectionNumbers WHERE DeviceType = @p0", device.DeviceType).Rows)
            {
                ViewOption option = device.GetViewOption(new OptionID(new System.Guid((string)row[0]), null));
                if (option == null)
                {
                    continue;
                }
                if (row[1] is string)
                {
                    sections[option.OptionID] = (string)row[1];
                }
                else
                {
                    sections.Remove(option.OptionID);
                }
            }
            return sections;
        }

        /// <summary>
        /// Keeps the option's section text for every panel of the device's type; null clears it.
        /// </summary>
        public static void SetSectionInfo(ViewDevice device, OptionID optionID, string section)
        {
            DLSProDatabase.Execute("INSERT OR REPLACE INTO SectionNumbers (DeviceType, OptionID, Section) VALUES (@p0, @p1, @p2)", device.DeviceType, optionID.ToString(), section);
        }

        /// <summary>
        /// Gives each option of the device its section text.
        /// </summary>
        internal static void ApplySectionInfo(ViewDevice device)
        {
            Dictionary<OptionID, string> sections = GetAllSectionInfo(device);
            foreach (ViewOption option in device.GetViewOptions())
            {
                string section;
                option.SectionInfo = sections.TryGetValue(option.OptionID, out section) ? section : "";
            }
        }

        /// <summary>
        /// Writes the options and section text of every supported panel, in the given language (else
        /// English), to Sections\&lt;language id&gt;\&lt;definition&gt;.sections.xml in the archives folder.
        /// </summary>
        public static void ExportAllBins(Language language)
        {
            language = language ?? GPL.BaseLanguage;
            string folder = Path.Combine(ConfigurationHelper.ArchivesPath, "Sections", language.LanguageID.ToString());
            Directory.CreateDirectory(folder);
            foreach (Device device in new DeviceManager().GetSupportedDevices())
            {
                ViewDevice viewDevice = ViewDeviceLoader.LoadDeviceDirect(device.FileName);
                Dictionary<OptionID, string> sections = GetAllSectionInfo(viewDevice);
                XElement root = new XElement("Sections", new XAttribute("Type", viewDevice.DeviceType), new XAttribute("Version", viewDevice.DeviceVersion),
                    new XAttribute("Variant", viewDevice.DeviceVariant), new XAttribute("Language", language.LanguageID));
                foreach (KeyValuePair<OptionID, string> section in sections)
                {
                    root.Add(new XElement("Option", new XAttribute("ID", section.Key), new XAttribute("Text", viewDevice.GetViewOption(section.Key).GetLongPhrase(language)),
                        new XAttribute("Section", section.Value)));
                }
                root.Save(Path.Combine(folder, Path.GetFileName(device.FileName).Replace(".device.xml", ".sections.xml")));
            }
        }
    }
}
