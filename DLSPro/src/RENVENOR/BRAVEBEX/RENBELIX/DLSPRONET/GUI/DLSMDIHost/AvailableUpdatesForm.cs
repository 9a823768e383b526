using System;
using System.Collections.Generic;
using System.Configuration;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Net;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using System.Xml.Linq;
using Renvenor.BRAVEBEX.Common;
using Renvenor.BRAVEBEX.Common.GUI;
using Renvenor.BRAVEBEX.Translations;
using static Renvenor.BRAVEBEX.Translations.GPL;

namespace RENVENOR.BRAVEBEX.RENBELIX.DLSPRONET.GUI.DLSMDIHost
{
    /// <summary>
    /// Lists the packages of the downloaded update list (filelist.xml) that are for this market and
    /// this program version and are neither installed nor ignored. The ticked ones can be installed
    /// (downloaded from the update server) or ignored. A package is installed when its file sits in
    /// the Updates folder together with its ".log", the install record InstalledUpdatesForm reads.
    /// </summary>
    public class AvailableUpdatesForm : RENBELIXBaseForm
    {
        private const string IgnoredUpdatesPreference = "IgnoredUpdates";

        private readonly string installPath;
        private readonly ListView packages = new ListView { Dock = DockStyle.Fill, View = View.Details, CheckBoxes = true, FullRowSelect = true };

        /// <summary>
        /// The install log that installs append to; nothing is written while it is null.
        /// </summary>
        public static string LogFilePath { get; set; }

        private static string UpdatesFolder
        {
            get { return Path.Combine(Application.StartupPath, "Updates"); }
        }

        /// <summary>
        /// Lists the new packages of the file list; installs go into installPath.
        /// </summary>
        public AvailableUpdatesForm(Form owner, string fileListPath, string installPath, string market)
        {
            this.installPath = installPath;
            ClientSize = new Size(500, 300);
            StartPosition = FormStartPosition.CenterParent;
            packages.Columns.Add(LanguageController.GetTranslatedPhrase(Phrase.File), 200);
            packages.Columns.Add(LanguageController.GetTranslatedPhrase(Phrase.Description), 280);
            FlowLayoutPanel buttons = new FlowLayoutPanel { Dock = DockStyle.Bottom, AutoSize = true, FlowDirection = FlowDirection.RightToLeft };
            buttons.Controls.Add(NewButton(Phrase.OKButton, delegate { Close(); }));
            buttons.Controls.Add(NewButton(Phrase.IgnoreUpdate, ignore_Click));
            buttons.Controls.Add(NewButton(Phrase.InstallUpdate, install_Click));
            Controls.Add(packages);
            Controls.Add(buttons);
            Controls.Add(new Label { Dock = DockStyle.Top, Text = LanguageController.GetTranslatedPhrase(Phrase.UpdatesTrayIconMessage) });

            string productVersion = FileVersionInfo.GetVersionInfo(Application.ExecutablePath).ProductVersion;
            List<string> leftOut = GetIgnoredUpdates().Concat(GetInstalledUpdates(installPath)).ToList();
            foreach (XElement item in XDocument.Load(fileListPath).Descendants("Item"))
            {
                string name = (string)item.Element("Name");
                if (string.Equals((string)item.Element("Market"), market, StringComparison.OrdinalIgnoreCase) &&
                    !leftOut.Contains(name) && EngineVersionCheck(productVersion, item))
                {
                    packages.Items.Add(new ListViewItem(new[] { name, (string)item.Element("Description") }));
                }
            }
        }

        private static Button NewButton(Phrase text, EventHandler click)
        {
            Button button = new Button { Text = LanguageController.GetTranslatedPhrase(text), AutoSize = true };
            button.Click += click;
            return button;
        }

        /// <summary>
        /// Downloads each ticked package from the update server into the cached files folder and
        /// installs it; the first failure is reported and stops the rest.
        /// </summary>
        private void install_Click(object sender, EventArgs e)
        {
            foreach (ListViewItem item in packages.CheckedItems.Cast<ListViewItem>().ToList())
            {
                string file = Path.Combine(ConfigurationHelper.CachedFilesFolder, item.Text + ".xml");
                try
                {
                    ConfigurationHelper.CreateCommonCachedFilesFolder();
                    using (WebClient client = new WebClient())
                    {
                        client.Credentials = new NetworkCredential(ConfigurationManager.AppSettings["UpdatesUserName"], ConfigurationManager.AppSettings["UpdatesPassword"]);
                        client.DownloadFile(ConfigurationManager.AppSettings["UpdatesBaseUri"] + "/" + item.Text + ".xml", file);
                    }
                    Install(file, installPath);
                    item.Remove();
                }
                catch (Exception ex)
                {
                    InstallFailed(item.Text, ex);
                    return;
                }
            }
        }

        /// <summary>
        /// The ticked packages are not offered again.
        /// </summary>
        private void ignore_Click(object sender, EventArgs e)
        {
            List<string> ignored = GetIgnoredUpdates();
            foreach (ListViewItem item in packages.CheckedItems.Cast<ListViewItem>().ToList())
            {
                ignored.Add(item.Text);
                item.Remove();
            }
            Preference.Set(IgnoredUpdatesPreference, string.Join(";", ignored));
        }

        /// <summary>
        /// The file the update list is downloaded into, in the cached files folder.
        /// </summary>
        public static string GetTempFilePath()
        {
            return Path.Combine(ConfigurationHelper.CachedFilesFolder, "filelist.xml");
        }

        /// <summary>
        /// The names of the packages the operators chose to ignore (kept for the whole machine).
        /// </summary>
        public static List<string> GetIgnoredUpdates()
        {
            return ((string)Preference.Get(IgnoredUpdatesPreference, typeof(string), "") ?? "").Split(new[] { ';' }, StringSplitOptions.RemoveEmptyEntries).ToList();
        }

        /// <summary>
        /// The names of the packages installed in the Updates folder.
        /// </summary>
        public static List<string> GetInstalledUpdates()
        {
            return GetInstalledUpdates(UpdatesFolder);
        }

        private static List<string> GetInstalledUpdates(string folder)
        {
            if (!Directory.Exists(folder))
            {
                return new List<string>();
            }
            return Directory.GetFiles(folder, "*.xml").Where(file => File.Exists(file + ".log")).Select(Path.GetFileNameWithoutExtension).ToList();
        }

        /// <summary>
        /// True when the program's version is at least the package's MinEngineVersion; a package
        /// without one fits every version. Missing version parts count as 0, and what follows the
        /// numbers (as in "1.0.0+build") is ignored.
        /// </summary>
        public static bool EngineVersionCheck(string productVersion, XElement package)
        {
            XElement minEngineVersion = package.Element("MinEngineVersion");
            return minEngineVersion == null || ToVersion(productVersion) >= ToVersion(minEngineVersion.Value);
        }

        private static Version ToVersion(string text)
        {
            int[] parts = Regex.Match((text ?? "").Trim(), @"^\d+(\.\d+){0,3}").Value.Split('.')
                .Select(part => part.Length == 0 ? 0 : int.Parse(part)).Concat(new int[4]).ToArray();
            return new Version(parts[0], parts[1], parts[2], parts[3]);
        }

        /// <summary>
        /// Installs driver pack files chosen on this machine into the Updates folder. Returns false,
        /// after telling the operator, when a file is not a driver pack or cannot be copied; the
        /// owner (the main window) closes on true, so the packs are taken up at the next start.
        /// </summary>
        public static bool InstallLocalDriverPacks(string[] files, Form owner)
        {
            foreach (string file in files)
            {
                try
                {
                    Install(file, UpdatesFolder);
                }
                catch (Exception ex)
                {
                    InstallFailed(file, ex);
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// Copies a driver pack (an XML file whose root is DLSPROPACKAGE) into the folder and writes
        /// its ".log" beside it.
        /// </summary>
        private static void Install(string file, string folder)
        {
            if (XDocument.Load(file).Root.Name != "DLSPROPACKAGE")
            {
                throw new InvalidDataException("Not a driver pack: " + file);
            }
            string target = Path.Combine(folder, Path.GetFileName(file));
            Directory.CreateDirectory(folder);
            File.Copy(file, target, true);
            File.WriteAllText(target + ".log", DateTime.Now + "] installed from " + file + "\r\n");
            UpdateLog("installed " + target);
        }

        private static void InstallFailed(string package, Exception ex)
        {
            Log.Error("Installing update " + package, ex);
            UpdateLog("installing " + package + " failed: " + ex);
            RENBELIXMessageBox.Show(LanguageController.GetTranslatedPhrase(Phrase.UpdateFailed) + "\n" + package + "\n" + ex.Message, 30000, DialogResult.OK);
        }

        private static void UpdateLog(string log)
        {
            try
            {
                if (LogFilePath != null)
                {
                    File.AppendAllText(LogFilePath, DateTime.Now + "] AvailableUpdatesForm -  " + log + "\r\n");
                }
            }
            catch (Exception ex)
            {
                GUIHelpers.LogException(ex, "updates logging");
            }
        }
    }
}
