/*
 * Runs the account, group, device, option, recent-account, job and ops log models against a
 * database file in a temporary folder. The constructor points DLSProDatabase.DatabasePath at that
 * folder and Dispose deletes it. xUnit builds a new instance of the class for each test, so every
 * test gets its own folder. Most tests create their data through AddAccount, which gives each
 * account a group named after it. The job test waits for the PanelWorker threads to drive queued
 * jobs to their end states and counts the change notifications they raise.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using System.Threading;
using accountController;
using Renvenor.BRAVEBEX.Common;
using System.Windows.Forms;
using Renvenor.BRAVEBEX.Devices;
using Renvenor.BRAVEBEX.RENBELIX.DLSPRONET.GUI.UserControls.Variants;
using Renvenor.BRAVEBEX.Options;
using Renvenor.BRAVEBEX.Options.Accounts;
using Renvenor.BRAVEBEX.RENBELIX.DLSPRONET.DAL;
using Renvenor.BRAVEBEX.RENBELIX.DLSPRONET.DAL.DLSPRODataFactory.StrongTypedDataSet;
using static Renvenor.BRAVEBEX.Translations.GPL;
using Renvenor.BRAVEBEX.ViewOptions;
using Renvenor.BRAVEBEX.ViewOptions.ViewAccounts;
using Renvenor.BRAVEBEX.ViewOptions.ViewCommunicationsStatus;
using Xunit;
using OpsLogWriter = Renvenor.BRAVEBEX.RENBELIX.DLSPRONET.OpsLog.OpsLog;

namespace DLSPro.Tests
{
    /// <summary>
    /// The account and device model, communication jobs, recent accounts and the ops log, each
    /// test on a fresh database.
    /// </summary>
    public class AccountModelTests : IDisposable
    {
        /// <summary>
        /// A new GUID for each instance, so no two tests, and no earlier run, share a database
        /// file.
        /// </summary>
        private readonly string folder = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString());
        /// <summary>
        /// Field initializers run before the constructor body, so this call happens before
        /// DatabasePath points at this test's folder.
        /// </summary>
        private readonly ViewAccountManager accounts = ViewAccountManager.GetInstance();

        public AccountModelTests()
        {
            // Runs before any test method, so every database call in a test goes to this folder.
            DLSProDatabase.DatabasePath = Path.Combine(folder, "dlspronet.db");
        }

        public void Dispose()
        {
            // A test that never wrote to the database may leave no folder, and Directory.Delete
            // throws for a missing one.
            if (Directory.Exists(folder))
            {
                Directory.Delete(folder, true);
            }
        }

        /// <summary>
        /// Adds an account as CreateTempAccount does: in a new group, with a contact and, if asked,
        /// the first RP1000 panel.
        /// </summary>
        private ViewAccount AddAccount(string name, bool withPanel)
        {
            // A second account with the same name reuses its group instead of adding another group
            // with the same name.
            ViewAccountGroup group = ViewAccountGroupManager.FindGroupByName("Group " + name);
            if (group == null)
            {
                // CreateGroup takes the group by ref, and the GroupID read just below is the one
                // it leaves there.
                group = new ViewAccountGroup { ParentID = ViewAccountGroupManager.RootGroup.GroupID, GroupName = "Group " + name };
                new ViewAccountGroupManager().CreateGroup(ref group);
            }
            ViewAccount account = new ViewAccount { AccountName = name, GroupID = group.GroupID };
            account.Contacts.Add(new Contactor { CustomerAccountName = name + " customer" });
            if (withPanel)
            {
                // Takes the first RP1000 in list order. More than one RP1000 version is supported
                // (see the 1.1 check below), so which version this is depends on that order.
                account.AccountDevices.Add(new ViewAccountDevice(new DeviceManager().GetSupportedDevices().First(d => d.DeviceType == "RP1000"), account));
            }
            // The tests read AccountID after this call, so they depend on AddAccount filling it
            // in.
            accounts.AddAccount(account);
            return account;
        }

        [Fact]
        public void AddedAccountIsReadBackAndUnknownIdThrows()
        {
            ViewAccount added = AddAccount("Shop", true);
            string name, createdBy, modifiedBy; int deviceTypeID; DateTime created, lastSave, backUp; bool isActive, isLocked; byte revision;
            accounts.GetAccountInformation(added.AccountID, out name, out deviceTypeID, out created, out lastSave, out createdBy, out modifiedBy, out isActive, out isLocked, out backUp, out revision);
            Assert.Equal("Shop", name);
            Assert.Equal(0x2410, deviceTypeID);
            Assert.True(isActive);
            // The lower-case name finds "Shop", so lookup by name ignores case.
            ViewAccount read = accounts.GetAccount("shop");
            Assert.Equal(added.GroupID, read.GroupID);
            Assert.Equal("Shop customer", read.Contacts.Single().CustomerAccountName);
            Assert.Equal("RP1000", read.AccountDevices.Single().ViewDevice.DeviceType);
            // Only one account exists in this fresh database, so the next ID belongs to no
            // account.
            Assert.Throws<AccountDoesNotExistException>(() => accounts.GetAccountInformation(added.AccountID + 1, out name, out deviceTypeID, out created, out lastSave, out createdBy, out modifiedBy, out isActive, out isLocked, out backUp, out revision));
        }

        [Fact]
        public void DeletedAccountGoesToRecycleBinAndComesBack()
        {
            int id = AddAccount("Bank", true).AccountID;
            int changes = 0;
            // Subscribed after AddAccount, so the add is not counted. Delete, restore, delete and
            // purge each count once, and the three calls that throw count nothing, which gives the
            // 4 checked at the end.
            accounts.AccountsChanged += (s, e) => changes++;
            accounts.DeleteAccount(id);
            Assert.Throws<AccountDoesNotExistException>(() => accounts.GetAccount(id));
            Assert.Equal("Bank", accounts.GetDeletedAccountsList().Rows[0]["Name"]);
            // An account that is already in the recycle bin counts as missing for another delete.
            Assert.Throws<AccountDoesNotExistException>(() => accounts.DeleteAccount(id));
            accounts.RestoreAccount(id);
            Assert.Equal("Bank", accounts.GetAccount(id).AccountName);
            // Purge only takes accounts in the recycle bin; a live account throws.
            Assert.Throws<AccountDoesNotExistException>(() => accounts.PurgeAccount(id));
            accounts.DeleteAccount(id);
            accounts.PurgeAccount(id);
            Assert.Equal(0, accounts.GetDeletedAccountsList().Rows.Count);
            accounts.UnregisterEvents();
            Assert.Equal(4, changes);
        }

        [Fact]
        public void GroupsAreCreatedFoundRenamedAndDeleted()
        {
            ViewAccount account = AddAccount("Farm", false);
            // "GROUP FARM" finds "Group Farm", so group names also match without case.
            ViewAccountGroup group = ViewAccountGroupManager.FindGroupByName("GROUP FARM");
            Assert.Equal(account.GroupID, group.GroupID);
            Assert.Null(ViewAccountGroupManager.FindGroupByName("Elsewhere"));
            ViewAccountGroupManager manager = new ViewAccountGroupManager();
            manager.RenameGroup(group, "Farms");
            Assert.Equal(group.GroupID, ViewAccountGroupManager.FindGroupByName("Farms").GroupID);
            manager.DeleteGroup(group);
            // Deleting a group moves its accounts to the root group instead of deleting them.
            Assert.Equal(ViewAccountGroupManager.RootGroupID, accounts.GetAccount(account.AccountID).GroupID);
            // The root group cannot be deleted.
            Assert.Throws<InvalidOperationException>(() => manager.DeleteGroup(ViewAccountGroupManager.RootGroup));
        }

        [Fact]
        public void RecentAccountsAreNewestFirstUniqueAndSkipDeleted()
        {
            int a = AddAccount("A", false).AccountID, b = AddAccount("B", false).AccountID, c = AddAccount("C", false).AccountID;
            RecentFilesManager recent = RecentFilesManager.GetInstance();
            // Trace: opening a, b, c and then a again moves a to the front and drops its older
            // entry, which gives [a, c, b].
            foreach (int id in new int[] { a, b, c, a })
            {
                recent.AddOpenedAccount(id);
            }
            Assert.Equal(new List<int> { a, c, b }, recent.RecentAccounts);
            accounts.DeleteAccount(c);
            // Deleted accounts leave the list only after UpdateRecentFiles, here dropping c to
            // give [a, b].
            recent.UpdateRecentFiles();
            Assert.Equal(new List<int> { a, b }, recent.RecentAccounts);
        }

        [Fact]
        public void OpenAccountsAreListedAndLookupDataKept()
        {
            int id = AddAccount("Mill", false).AccountID;
            accounts.SetAccountOpen(id, true);
            Assert.Equal("Mill", accounts.GetOpenAccountsList().Rows[0]["Name"]);
            accounts.SetAccountOpen(id, false);
            Assert.Equal(0, accounts.GetOpenAccountsList().Rows.Count);

            string value; bool isEmpty;
            // The key was never written in this fresh database, so isEmpty comes back true; value
            // is not checked.
            accounts.RetrieveLookupData("GlobalDAC1", out value, out isEmpty);
            Assert.True(isEmpty);
            accounts.InsertUpdateLookupData("GlobalDAC1", "1234");
            accounts.RetrieveLookupData("GlobalDAC1", out value, out isEmpty);
            Assert.False(isEmpty);
            Assert.Equal("1234", value);
        }

        [Fact]
        public void SupportedDevicesHoldTheAutoDetectPanelAndChildren()
        {
            DeviceManager manager = new DeviceManager();
            List<Device> devices = manager.GetSupportedDevices();
            // Assert.Single fails when no device matches and when more than one does.
            Assert.Single(devices, d => d.BasePhraseID == 11580);
            // Single also fails if two supported devices are RP1000 1.1.
            Device newest = devices.Single(d => d.DeviceType == "RP1000" && d.DeviceVersion == "1.1");
            Assert.Contains(manager.GetLinkableChildDevices(newest).Cast<Device>(), c => c.DeviceType == "RW32");
        }

        [Fact]
        public void OptionIDIsKnownByGuidOnly()
        {
            OptionID installerCode = new OptionID("f2f9965b-d308-41b7-a7f9-0bedbdafb2f0");
            Assert.Equal("Installer code", installerCode.Description);
            // Loads the device straight from its file, with no account involved.
            ViewDevice device = ViewDeviceLoader.LoadDeviceDirect(new DeviceManager().GetSupportedDevices().First(d => d.DeviceType == "RP1000").FileName);
            // A freshly loaded device holds its default installer code.
            Assert.Equal("5555", device.GetViewOption(installerCode).GetCurrentValueAsString(null));
            Assert.Equal("Zone 2 definition", device.GetViewOption(new OptionID("1718d1b7-cdf3-4824-8a15-d90b79710772")).GetLongPhrase(null));
            // A well-formed GUID that names no option gives ArgumentException, while text that is
            // not a GUID gives FormatException.
            Assert.Throws<ArgumentException>(() => new OptionID(Guid.NewGuid().ToString()));
            Assert.Throws<FormatException>(() => new OptionID("not a guid"));
        }

        [Fact]
        public void SectionTextIsSetReadAndCleared()
        {
            ViewAccountDevice panel = AddAccount("Depot", true).AccountDevices[0];
            OptionID entryDelay = new OptionID("f9d9326b-c2c3-4acd-b2c4-14ec30964f39");
            // The key is a new OptionID instance, so this lookup relies on OptionIDs with the same
            // GUID being equal.
            Assert.Equal("[005]", ViewOptionSectionNumbersHelper.GetAllSectionInfo(panel.ViewDevice)[entryDelay]);
            ViewOptionSectionNumbersHelper.SetSectionInfo(panel.ViewDevice, entryDelay, "[015]");
            Assert.Equal("[015]", ViewOptionSectionNumbersHelper.GetAllSectionInfo(panel.ViewDevice)[entryDelay]);
            // Read back through GetAccount, so the new section text reaches the account, not only
            // this ViewDevice.
            Assert.Equal("[015]", accounts.GetAccount(panel.Owner.AccountID).AccountDevices[0].ViewDevice.GetViewOption(entryDelay).SectionInfo);
            // Setting null removes the entry instead of storing an empty text.
            ViewOptionSectionNumbersHelper.SetSectionInfo(panel.ViewDevice, entryDelay, null);
            Assert.False(ViewOptionSectionNumbersHelper.GetAllSectionInfo(panel.ViewDevice).ContainsKey(entryDelay));
        }

        [Fact]
        public void SectionNumbersEditorShowsAndDeletesTheSelectedSection()
        {
            ViewAccountDevice panel = AddAccount("Yard", true).AccountDevices[0];
            ViewOption entryDelay = panel.ViewDevice.GetViewOption(new OptionID("f9d9326b-c2c3-4acd-b2c4-14ec30964f39"));
            using (SectionNumbersEditor editor = new SectionNumbersEditor())
            {
                editor.Show();
                VariantController.SelectViewOption(panel, entryDelay);
                // Passing true makes Find search nested controls by Name.
                ListView list = (ListView)editor.Controls.Find("listView1", true)[0];
                Assert.Equal(5, list.Items.Count);
                Assert.Same(entryDelay, list.SelectedItems[0].Tag);
                Assert.Equal("[005]", editor.Controls.Find("textBox1", true)[0].Text);
                ((Button)editor.Controls.Find("delete", true)[0]).PerformClick();
                // After the delete the row stays selected with its section column empty, and the
                // helper no longer lists the option.
                Assert.Equal("", list.SelectedItems[0].SubItems[1].Text);
                Assert.False(ViewOptionSectionNumbersHelper.GetAllSectionInfo(panel.ViewDevice).ContainsKey(entryDelay.OptionID));
                editor.Close();
            }
        }

        [Fact]
        public void QueuedJobsRunToTheirEndStates()
        {
            ViewCommunicationsStatusManager jobs = ViewCommunicationsStatusManager.Instance;
            int changes = 0;
            // Jobs raise the event from their own threads, and two run at once, so the count is
            // kept with Interlocked.
            ViewCommunicationsStatusManager.CommunicationsChanged counter = () => Interlocked.Increment(ref changes);
            jobs.communicationsChanged += counter;
            int done = jobs.QueueCommunicationJob(AddAccount("Hall", true).AccountID, "Program");
            int failed = jobs.QueueCommunicationJob(AddAccount("Shed", false).AccountID, "Program");
            // PanelWorker sleeps StepMilliseconds before its first state change, so neither job
            // has ended yet.
            Assert.True(ViewCommunicationsStatusManager.IsAnyCommActive);
            // Polls up to 100 times 100 ms, about 10 s. The Hall job needs four 300 ms sleeps
            // (about 1.2 s) and the Shed job one before it fails.
            for (int wait = 0; wait < 100 && ViewCommunicationsStatusManager.IsAnyCommActive; wait++)
            {
                Thread.Sleep(100);
            }
            // Unsubscribed before the checks, so any later event cannot change the count.
            jobs.communicationsChanged -= counter;
            JobStatusDataSet status = jobs.GetAllAccountStatus();
            JobStatusDataSet.CommunicationJobStatusRow row = status.CommunicationJobStatus.Single(r => r.JobID == done);
            // Hall has a panel, so PanelWorker completes its job without an exception.
            Assert.Equal((int)CommunicationJobState.Completed, row.CurrentState);
            Assert.False(row.ExceptionHappened);
            row = status.CommunicationJobStatus.Single(r => r.JobID == failed);
            // Shed has no panel, so PanelWorker throws after Connecting and marks the job Failed
            // with ExceptionHappened set.
            Assert.Equal((int)CommunicationJobState.Failed, row.CurrentState);
            Assert.True(row.ExceptionHappened);
            Assert.Equal("Shed", row.AccountName);
            // Queued, Connecting, Communicating, Disconnecting, Completed; Queued, Connecting, Failed.
            Assert.Equal(8, changes);
        }

        [Fact]
        public void OpsLogEntryIsWrittenAndRead()
        {
            OpsLogWriter.Write(Phrase.NoBackupFolderConfigured, new string[] { "" }, OpslogCategory.Administrative, OpsLogObjectType.BackupSoftwareConfiguration, -1, OpsLogLevel.High);
            // Single needs this to be the only entry in the log, which holds because this test's
            // database is new.
            DataRow entry = OpsLogWriter.GetEntries().Rows.Cast<DataRow>().Single();
            // The level is stored as its name.
            Assert.Equal("High", entry["Level"]);
            // The message is stored translated, so the expected text comes from the same
            // translation call.
            Assert.Equal(LanguageControllerText(Phrase.NoBackupFolderConfigured), entry["Message"]);
        }

        private static string LanguageControllerText(Phrase phrase)
        {
            // Translates the phrase with an empty second argument, the same call used for the
            // expected ops log message.
            return Renvenor.BRAVEBEX.Translations.LanguageController.GetTranslatedPhrase(phrase, "");
        }
    }
}
