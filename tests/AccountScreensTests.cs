/*
 * Drives the account screens through their own controls and through the account controller, each
 * test against a database path in a new temp folder. The constructor sets that path, docks the
 * host from RENBELIXTabbedMDIHost.GetInstance in a shown window and passes the host to
 * CreateMDIController before any test opens a form. Dispose closes every hosted form, then the
 * window, then deletes the folder. AddAccount saves an account straight through the view manager,
 * so tests that only need an existing account can skip the creation form. Each test checks its
 * result in two places: the host's open forms and the manager's account lists.
 */
using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Renvenor.BRAVEBEX.Common.GUI;
using Renvenor.BRAVEBEX.Devices;
using Renvenor.BRAVEBEX.Options.Accounts;
using Renvenor.BRAVEBEX.RENBELIX.DLSPRONET;
using Renvenor.BRAVEBEX.RENBELIX.DLSPRONET.DAL;
using Renvenor.BRAVEBEX.RENBELIX.DLSPRONET.GUI.Controllers.WizardController;
using Renvenor.BRAVEBEX.ViewOptions.ViewAccounts;
using Xunit;
using AccountController = Renvenor.BRAVEBEX.RENBELIX.DLSPRONET.accountController;

namespace DLSPro.Tests
{
    /// <summary>
    /// The account screens in a shown tab host, each test on a fresh database.
    /// </summary>
    public class AccountScreensTests : IDisposable
    {
        /// <summary>
        /// xUnit builds a new instance of the class for each test, so every test gets its own
        /// folder and its own database file.
        /// </summary>
        private readonly string folder = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString());
        private readonly Form mainWindow = new Form();
        /// <summary>
        /// The host comes from GetInstance rather than a constructor. The Single assertions below
        /// rely on Dispose closing its forms, so no tab left over from one test is counted in the
        /// next.
        /// </summary>
        private readonly RENBELIXTabbedMDIHost host = RENBELIXTabbedMDIHost.GetInstance();

        public AccountScreensTests()
        {
            // This is set before the controller or the managers are touched, so every later
            // database access in the test uses this test's file.
            DLSProDatabase.DatabasePath = Path.Combine(folder, "dlspronet.db");
            host.Dock = DockStyle.Fill;
            mainWindow.Controls.Add(host);
            mainWindow.Show();
            AccountController.CreateMDIController(host);
        }

        public void Dispose()
        {
            // The return value is ignored here. As CloseAllStopsAtAFormThatRefuses shows, it is
            // true when some form refused to close.
            host.CloseAllForms();
            mainWindow.Dispose();
            Directory.Delete(folder, true);
        }

        /// <summary>
        /// The account gets one device: the first supported device whose type is "RP1000". First
        /// throws if no device has that type. The id returned by the manager is what
        /// OpenAccountForm accepts.
        /// </summary>
        private static int AddAccount(string name)
        {
            ViewAccount account = new ViewAccount { AccountName = name };
            account.AccountDevices.Add(new ViewAccountDevice(new DeviceManager().GetSupportedDevices().First(d => d.DeviceType == "RP1000"), account));
            return ViewAccountManager.GetInstance().AddAccount(account);
        }

        [Fact]
        public void NewAccountFromTheFormOpensAsATab()
        {
            // The form is shown modelessly, so PerformClick runs the OK handler at once and
            // DialogResult can be read before the form is disposed.
            using (CreateNewAccountBasicForm form = new CreateNewAccountBasicForm())
            {
                form.Show();
                form.accountName.Text = "Bakery";
                form.panelType.SelectedIndex = 1;
                form.okButton.PerformClick();
                Assert.Equal(DialogResult.OK, form.DialogResult);
            }
            // Single requires exactly one Account tab, so OK must both save the account and open
            // it in the host.
            Account tab = host.Forms.OfType<Account>().Single();
            Assert.Equal("Bakery", tab.Text);
            Assert.Equal("RP1000", ViewAccountManager.GetInstance().GetAccount("Bakery").AccountDevices.Single().Device.DeviceType);
        }

        [Fact]
        public void EmptyNameIsRefusedWithAMessage()
        {
            bool messageShown = false;
            // While the OK handler blocks in its modal message box, this WinForms timer still
            // ticks on the message loop of that box. It finds the modal form, records that one was
            // shown and closes it, which lets PerformClick return. The timer disposes itself on
            // the first hit, so it cannot close anything later.
            Timer timer = new Timer { Interval = 100 };
            timer.Tick += delegate
            {
                Form box = Application.OpenForms.Cast<Form>().FirstOrDefault(f => f.Modal);
                if (box != null)
                {
                    messageShown = true;
                    timer.Dispose();
                    box.Close();
                }
            };
            timer.Start();
            using (CreateNewAccountBasicForm form = new CreateNewAccountBasicForm())
            {
                form.Show();
                // The name is only blanks, and it is refused just as an empty name would be.
                form.accountName.Text = "  ";
                form.okButton.PerformClick();
                Assert.Equal(DialogResult.None, form.DialogResult);
            }
            Assert.True(messageShown);
            Assert.Equal(0, ViewAccountManager.GetInstance().GetAccountsList().Rows.Count);
        }

        [Fact]
        public void OpeningByNameAndByIdGivesOneTabWithTheOptions()
        {
            int id = AddAccount("Garage");
            // The name is passed in lower case while the account was saved as "Garage", so lookup
            // by name ignores case. The second call, by id, finds the tab already open and adds no
            // second one.
            AccountController.OpenAccountForm("garage", null, null);
            AccountController.OpenAccountForm(id, null, null);
            Account tab = host.Forms.OfType<Account>().Single();
            Assert.Equal(1, ViewAccountManager.GetInstance().GetOpenAccountsList().Rows.Count);
            ListViewItem zone = tab.options.Items.Cast<ListViewItem>().Single(i => i.Text == "Zone 1 definition");
            // The "Zone 1 definition" row carries its value and its section number in the second
            // and third columns.
            Assert.Equal(new[] { "Delay 1", "[001]-1" }, new[] { zone.SubItems[1].Text, zone.SubItems[2].Text });
            tab.UpdateSectionNumbersVisible(false);
            // After section numbers are hidden, the list view has two columns, where before it had
            // at least three.
            Assert.Equal(2, tab.options.Columns.Count);
            // An unknown name throws AccountDoesNotExistException rather than returning null or
            // opening an empty tab.
            Assert.Throws<AccountDoesNotExistException>(() => AccountController.OpenAccountForm("Nowhere", null, null));
        }

        [Fact]
        public void CloseAllStopsAtAFormThatRefuses()
        {
            bool refuse = true;
            Form unsaved = new Form { Text = "Unsaved" };
            // The handler reads the captured flag on every close attempt, so the same form first
            // refuses to close and later allows it.
            unsaved.FormClosing += (s, e) => e.Cancel = refuse;
            host.ActivateMdiChild(unsaved);
            AccountController.OpenAccountForm(AddAccount("Office"), null, null);
            // With one form cancelling, CloseAllForms returns true and both tabs stay open, so the
            // run stops rather than closing the account tab past the refusing one.
            Assert.True(host.CloseAllForms());
            Assert.Equal(2, host.Forms.Count);
            refuse = false;
            // Once nothing cancels, it returns false and empties the host. Closing the account tab
            // also takes it off the manager's open-accounts list.
            Assert.False(host.CloseAllForms());
            Assert.Empty(host.Forms);
            Assert.Equal(0, ViewAccountManager.GetInstance().GetOpenAccountsList().Rows.Count);
        }

        [Fact]
        public void GroupAddedAndRenamedThroughTheWizard()
        {
            using (AccountGroupMaintenanceWizard wizard = new AccountGroupMaintenanceWizard())
            {
                wizard.Show();
                wizard.groupName.Text = "North";
                wizard.addButton.PerformClick();
                wizard.groups.SelectedItem = wizard.groups.Items.Cast<ViewAccountGroup>().Single(g => g.GroupName == "North");
                wizard.groupName.Text = "South";
                wizard.renameButton.PerformClick();
                // After the rename the list holds only the root "Accounts" and "South", so
                // renaming replaces the selected entry rather than adding one.
                Assert.Equal(new[] { "Accounts", "South" }, wizard.groups.Items.Cast<ViewAccountGroup>().Select(g => g.GroupName));
            }
            // A group added through the wizard is placed under the root group.
            Assert.Equal(ViewAccountGroupManager.RootGroupID, ViewAccountGroupManager.FindGroupByName("South").ParentID);
        }
    }
}
