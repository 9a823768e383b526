/*
 * Points DLSProDatabase at a new database file in a per-test temp folder and seeds accounts
 * through ViewAccountManager. The tool controls are then hosted on a shared Form and driven by
 * calling handlers or PerformClick, and the results are checked in the controls and in the
 * database. Dispose disposes the form and deletes the folder with the database in it.
 */
using System;
using System.Data;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using Renvenor.BRAVEBEX.Common.GUI;
using AccountController = Renvenor.BRAVEBEX.RENBELIX.DLSPRONET.accountController;
using Account = Renvenor.BRAVEBEX.RENBELIX.DLSPRONET.Account;
using Renvenor.BRAVEBEX.RENBELIX.DLSPRONET.DAL;
using Renvenor.BRAVEBEX.RENBELIX.DLSPRONET.GUI.AdminTool;
using Renvenor.BRAVEBEX.RENBELIX.DLSPRONET.GUI.BatchProgramming;
using Renvenor.BRAVEBEX.RENBELIX.DLSProNet.Plugins.StartPagePanels.AdminTools;
using Renvenor.BRAVEBEX.RENBELIX.RENBELIXProNET.GUI.StartPageDashboard;
using Renvenor.BRAVEBEX.Translations;
using Renvenor.BRAVEBEX.ViewOptions.ViewAccounts;
using Renvenor.BRAVEBEX.ViewOptions.ViewCommunicationsStatus;
using Xunit;

namespace DLSPro.Tests
{
    /// <summary>
    /// The account tool windows (open accounts, recycle bin, DLS 2002 import) and bulk
    /// programming, each on a fresh database.
    /// </summary>
    public class ToolWindowsTests : IDisposable
    {
        /// <summary>
        /// xUnit creates a new instance for every test, so each test gets its own folder and
        /// database file.
        /// </summary>
        private readonly string folder = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString());
        private readonly ViewAccountManager accounts = ViewAccountManager.GetInstance();
        private readonly Form host = new Form();

        public ToolWindowsTests()
        {
            Directory.CreateDirectory(folder);
            // This must be set before any account is added so that every write lands in this
            // test's file.
            DLSProDatabase.DatabasePath = Path.Combine(folder, "dlspronet.db");
        }

        public void Dispose()
        {
            host.Dispose();
            Directory.Delete(folder, true);
        }

        private int AddAccount(string name)
        {
            // The returned ID is kept so tests can match opened forms and database rows to the
            // account they created.
            return accounts.AddAccount(new ViewAccount { AccountName = name });
        }

        private T Show<T>(T control) where T : Control
        {
            // The control is added before the form is shown, so it is created along with the form
            // and its lists can be filled and clicked.
            host.Controls.Add(control);
            host.Show();
            return control;
        }

        private static string[] Names(DataTable table)
        {
            // Expects a string Name column; a DBNull value would make the cast throw.
            return table.Rows.Cast<DataRow>().Select(r => (string)r["Name"]).ToArray();
        }

        [Fact]
        public void OpenAccountsListFollowsTheAccountsOpenNowAndOpensOneOnDoubleClick()
        {
            RENBELIXTabbedMDIHost tabs = RENBELIXTabbedMDIHost.GetInstance();
            // The controller is bound to the tabbed host so that opening an account puts its form
            // in these tabs.
            AccountController.CreateMDIController(tabs);
            int shop = AddAccount("Shop");
            AddAccount("Bank");
            // Only Shop is marked open, so the list should hold Shop and not Bank.
            accounts.SetAccountOpen(shop, true);
            OpenAccountUserControl control = Show(new OpenAccountUserControl());
            host.Controls.Add(tabs);
            control.Init(GPL.BaseLanguage);
            control.accounts.Items[0].Selected = true;
            // The handler is called directly with a null sender; it acts on the selected first
            // item.
            control.accounts_DoubleClick(null, EventArgs.Empty);
            // Exactly one Account form must have opened, and it must be the one for Shop.
            Assert.Equal(shop, tabs.Forms.OfType<Account>().Single().ViewAccount.AccountID);
            Assert.Equal(new[] { "Shop" }, control.accounts.Items.Cast<ListViewItem>().Select(i => i.Text));
            // Closing every tab must empty the list, which shows the control tracks which accounts
            // are open.
            tabs.CloseAllForms();
            Assert.Empty(control.accounts.Items);
        }

        [Fact]
        public void AccountsDeletedFromTheirTabsAreRestoredAndPurgedInTheRecycleBin()
        {
            RENBELIXTabbedMDIHost tabs = Show(RENBELIXTabbedMDIHost.GetInstance());
            AccountController.CreateMDIController(tabs);
            int shop = AddAccount("Shop"), bank = AddAccount("Bank");
            // The second item of the tab context menu is used as the delete command, so this
            // depends on the menu's item order.
            ToolStripItem delete = tabs.TabControl.ContextMenuStrip.Items[1];
            AccountController.OpenAccountForm(shop, null, null);
            // Answering No cancels the deletion, so Shop's form stays open.
            using (OptionsTests.AnswerMessageBoxes(DialogResult.No))
            {
                delete.PerformClick();
            }
            Assert.Single(tabs.Forms);
            // With the default answers the deletions go through, as the checks below show.
            using (OptionsTests.AnswerMessageBoxes())
            {
                delete.PerformClick();
                AccountController.OpenAccountForm(bank, null, null);
                delete.PerformClick();
            }
            Assert.Empty(tabs.Forms);
            // Deleted accounts disappear from the active list but stay in the database, so the
            // recycle bin can still show them.
            Assert.Empty(accounts.GetAccountsList().Rows);
            RemoveAccountUserControl control = Show(new RemoveAccountUserControl());
            control.Init(GPL.BaseLanguage, false, true);
            control.accounts.Items.Cast<ListViewItem>().Single(i => i.Text == "Shop").Selected = true;
            control.restore.PerformClick();
            Assert.Equal(new[] { "Shop" }, Names(accounts.GetAccountsList()));
            control.accounts.Items.Cast<ListViewItem>().Single(i => i.Text == "Bank").Selected = true;
            control.purge.PerformClick();
            Assert.Empty(control.accounts.Items);
            // Purging removes Bank's row from Accounts entirely; SQLite returns COUNT as a 64-bit
            // integer, hence 0L.
            Assert.Equal(0L, DLSProDatabase.Scalar("SELECT COUNT(*) FROM Accounts WHERE AccountID = @p0", bank));
        }

        [Fact]
        public void ImportAddsOneAccountALineSkippingBlankLinesAndCountingFailures()
        {
            string file = Path.Combine(folder, "accounts.txt");
            // Of the four lines, the blank one is skipped, "  South  " is imported trimmed, and
            // "north" is expected to fail as a case-insensitive repeat of North, giving 2 imported
            // and 1 failed.
            File.WriteAllLines(file, new[] { "North", "", "  South  ", "north" });
            RENBELIXImportUtilityWizard wizard = Show(new RENBELIXImportUtilityWizard());
            wizard.fileName.Text = file;
            wizard.import.PerformClick();
            Assert.Equal(new[] { "North", "South" }, Names(accounts.GetAccountsList()));
            Assert.StartsWith("2 accounts imported; 1 lines", wizard.result.Text);
        }

        [Fact]
        public void BulkProgrammingQueuesOneJobPerPickedAccount()
        {
            int shop = AddAccount("Shop"), bank = AddAccount("Bank");
            AddAccount("Hall");
            using (BatchProgrammingWizard wizard = new BatchProgrammingWizard())
            {
                wizard.Show();
                foreach (ListViewItem item in wizard.accounts.Items)
                {
                    // Every account except Hall is ticked, so jobs are expected for Shop and Bank
                    // only.
                    item.Checked = item.Text != "Hall";
                }
                wizard.ok.PerformClick();
            }
            DataTable jobs = DLSProDatabase.Query("SELECT AccountID, JobType FROM CommunicationJobs ORDER BY AccountID");
            // The IDs are compared as long because SQLite returns integer columns as 64-bit
            // values.
            Assert.Equal(new[] { (long)shop, bank }, jobs.Rows.Cast<DataRow>().Select(r => (long)r[0]).OrderBy(i => i));
            Assert.All(jobs.Rows.Cast<DataRow>(), r => Assert.Equal("Program", r[1]));
            // Waits until no communication started by the queued jobs is active before the test
            // ends and Dispose deletes the database folder.
            while (ViewCommunicationsStatusManager.IsAnyCommActive)
            {
                Thread.Sleep(100);
            }
        }
    }
}
