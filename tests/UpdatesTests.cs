/*
 * Writes driver pack XML files and installs them into a fresh database, builds a FileList XML for
 * AvailableUpdatesForm, and drives its list and Ignore Update button. It also checks the engine
 * version rule directly. The Updates folder sits under the application startup path and is removed
 * in Dispose.
 */
using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using System.Xml.Linq;
using Renvenor.BRAVEBEX.RENBELIX.DLSPRONET.DAL;
using Renvenor.BRAVEBEX.Translations;
using RENVENOR.BRAVEBEX.RENBELIX.DLSPRONET.GUI.DLSMDIHost;
using Xunit;
using Phrase = Renvenor.BRAVEBEX.Translations.GPL.Phrase;

namespace DLSPro.Tests
{
    /// <summary>
    /// Driver packs installed from files, the list of new packages and the version rule, each test
    /// on a fresh database and a fresh Updates folder.
    /// </summary>
    public class UpdatesTests : IDisposable
    {
        private readonly string folder = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString());
        /// <summary>
        /// Being under the startup path, this folder outlives the test unless Dispose removes it.
        /// </summary>
        private readonly string updates = Path.Combine(Application.StartupPath, "Updates");

        public UpdatesTests()
        {
            Directory.CreateDirectory(folder);
            DLSProDatabase.DatabasePath = Path.Combine(folder, "dlspronet.db");
        }

        public void Dispose()
        {
            Directory.Delete(folder, true);
            // The folder only exists if a test created it, so it is checked before deleting.
            if (Directory.Exists(updates))
            {
                Directory.Delete(updates, true);
            }
        }

        private string WritePack(string name)
        {
            string file = Path.Combine(folder, name + ".xml");
            // Only Name, Version and description are written; the description is what
            // InstalledUpdatesForm later shows.
            File.WriteAllText(file, "<DLSPROPACKAGE Name=\"" + name + "\" Version=\"1.0\" description=\"" + name + " pack\"/>");
            return file;
        }

        private static XElement Item(string name, string market)
        {
            return new XElement("Item", new XElement("Name", name), new XElement("Description", name), new XElement("Market", market),
                new XElement("MinEngineVersion", "1.0.0.0"));
        }

        /// <summary>
        /// The packages the form lists; then the one named is ticked and ignored.
        /// </summary>
        private string[] ListAndIgnore(string fileList, string ignore)
        {
            // The form is given the market "dls" while the items say "DLS", so the listing of New
            // and Unwanted shows the market match ignores case; the BOSS item is left out.
            using (AvailableUpdatesForm form = new AvailableUpdatesForm(null, fileList, updates, "dls"))
            {
                form.Show();
                ListView list = form.Controls.OfType<ListView>().Single();
                string[] names = list.Items.Cast<ListViewItem>().Select(item => item.Text).ToArray();
                foreach (ListViewItem item in list.Items)
                {
                    // Only the item named by ignore is ticked; with null none is ticked and
                    // nothing new gets ignored.
                    item.Checked = item.Text == ignore;
                }
                // The button is found by its translated caption, so this depends on the current
                // language.
                form.Controls.OfType<FlowLayoutPanel>().Single().Controls.OfType<Button>().Single(b => b.Text == GPL.GetPhrase(Phrase.IgnoreUpdate)).PerformClick();
                // The names are captured before the click, so they show what was listed before
                // ignoring.
                return names;
            }
        }

        [Fact]
        public void DriverPackInstalledFromAFileIsListedAsInstalled()
        {
            Assert.True(AvailableUpdatesForm.InstallLocalDriverPacks(new[] { WritePack("DLS_5_Pack") }, null));
            using (InstalledUpdatesForm form = new InstalledUpdatesForm())
            {
                form.Show();
                DataGridView grid = form.Controls.OfType<DataGridView>().Single();
                Assert.Equal(new object[] { "DLS_5_Pack pack" }, grid.Rows.Cast<DataGridViewRow>().Select(row => row.Cells["description"].Value));
            }
        }

        [Fact]
        public void ListsNewPackagesOfTheMarketButNotInstalledOrIgnoredOnes()
        {
            string fileList = Path.Combine(folder, "filelist.xml");
            new XElement("FileList", Item("New", "DLS"), Item("Old", "DLS"), Item("Unwanted", "DLS"), Item("Other", "BOSS")).Save(fileList);
            // Old is installed, so it must not appear among the available packages.
            AvailableUpdatesForm.InstallLocalDriverPacks(new[] { WritePack("Old") }, null);
            Assert.Equal(new[] { "New", "Unwanted" }, ListAndIgnore(fileList, "Unwanted"));
            // The second form no longer lists Unwanted, so the ignore from the first form
            // persists.
            Assert.Equal(new[] { "New" }, ListAndIgnore(fileList, null));
        }

        [Fact]
        public void PackageFitsFromItsMinimumEngineVersionOn()
        {
            XElement package = XElement.Parse("<Item><MinEngineVersion>1.2.0.0</MinEngineVersion></Item>");
            Assert.True(AvailableUpdatesForm.EngineVersionCheck("1.2+build", package));
            Assert.True(AvailableUpdatesForm.EngineVersionCheck("1.10", package));
            Assert.False(AvailableUpdatesForm.EngineVersionCheck("1.1.9.9", package));
            Assert.True(AvailableUpdatesForm.EngineVersionCheck("0.1", new XElement("Item")));
        }
    }
}
