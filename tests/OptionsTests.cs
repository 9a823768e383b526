/*
 * Tests Tools > Options, backup and restore, and the communications routing table. Each test
 * starts from a database file in a new temp folder, which Dispose removes. The helpers find
 * controls by name, raise clicks through Control.OnClick, and read saved values through the lookup
 * table. AnswerMessageBoxes answers confirmation dialogs from a timer for as long as it runs. The
 * routing table test uses a local TcpListener on a background thread to answer for the MCPH
 * service with a fixed device list.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using System.Reflection;
using System.Windows.Forms;
using Timer = System.Windows.Forms.Timer;
using RENVENOR.BRAVEBEX.RENBELIX.DLSPRONET.GUI.DLSMDIHost;
using Renvenor.BRAVEBEX.AppSecurity.Auth;
using Renvenor.BRAVEBEX.Common;
using Renvenor.BRAVEBEX.Communications.MCPH;
using Renvenor.BRAVEBEX.RENBELIX.DLSPRONET.DAL;
using Renvenor.BRAVEBEX.Translations;
using Phrase = Renvenor.BRAVEBEX.Translations.GPL.Phrase;
using Renvenor.BRAVEBEX.ViewOptions.ViewAccounts;
using Xunit;

namespace DLSPro.Tests
{
    /// <summary>
    /// Tools > Options, backup and restore, and the communications routing table, each on a
    /// fresh database.
    /// </summary>
    public class OptionsTests : IDisposable
    {
        private readonly string folder = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString());

        public OptionsTests()
        {
            DLSProDatabase.DatabasePath = Path.Combine(folder, "dlspronet.db");
        }

        public void Dispose()
        {
            // Some tests may never touch the database, so the folder is deleted only if it exists.
            if (Directory.Exists(folder))
            {
                Directory.Delete(folder, true);
            }
        }

        private static T Find<T>(Control parent, string name) where T : Control
        {
            // Searches every descendant; Single throws when the name is missing or appears more
            // than once.
            return (T)parent.Controls.Find(name, true).Single();
        }

        /// <summary>
        /// Clicks a control through its own Click handlers.
        /// </summary>
        private static void Click(Control control)
        {
            // Calling OnClick through reflection raises Click on any control, including labels
            // that have no PerformClick. DoEvents then runs whatever the handlers queued.
            typeof(Control).GetMethod("OnClick", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(control, new object[] { EventArgs.Empty });
            Application.DoEvents();
        }

        /// <summary>
        /// The labels on the left of the options form, one for each page.
        /// </summary>
        private static IEnumerable<OptionsGroupLabel> GroupLabels(OptionsForm form)
        {
            // Looks only one level below the form's direct children.
            return form.Controls.Cast<Control>().SelectMany(c => c.Controls.OfType<OptionsGroupLabel>());
        }

        private static string Lookup(string name)
        {
            string value; bool isEmpty;
            // The isEmpty flag is ignored; the value is null when nothing is stored, which the
            // sync code test relies on.
            ViewAccountManager.GetInstance().RetrieveLookupData(name, out value, out isEmpty);
            return value;
        }

        private static OptionsForm ShowOptions()
        {
            OptionsForm form = new OptionsForm();
            form.Show();
            Application.DoEvents();
            return form;
        }

        [Fact]
        public void OptionsFormSavesTheGeneralPageAndSwitchesPasswordExpiryOnAndOffKeepingTheDays()
        {
            using (OptionsForm form = ShowOptions())
            {
                Find<CheckBox>(form, "toolBarsCheckbox").Checked = true;
                Find<CheckBox>(form, "passwordsExpire").Checked = true;
                // AcceptButton is the form's OK button, which closes the form with OK.
                Click(form.AcceptButton as Button);
                Assert.Equal(DialogResult.OK, form.DialogResult);
            }
            // Preferences are stored per operator, here the logged-in identity.
            Assert.Equal(true, Preference.Get("toolbarVisible", typeof(bool), Authen.GetInstance.LocalUserIdentity));
            Assert.Equal("True", Lookup("PasswordsExpire"));
            // Switching expiry on sets admin's PasswordExpires flag to 1.
            Assert.Equal(1L, DLSProDatabase.Scalar("SELECT PasswordExpires FROM Operators WHERE UserName = 'admin'"));
            using (OptionsForm form = ShowOptions())
            {
                Find<CheckBox>(form, "passwordsExpire").Checked = false;
                Click(form.AcceptButton as Button);
            }
            // Switching it off clears the flag, while the day count stays at 90.
            Assert.Equal(0L, DLSProDatabase.Scalar("SELECT PasswordExpires FROM Operators WHERE UserName = 'admin'"));
            Assert.Equal(90L, DLSProDatabase.Scalar("SELECT PasswordExpiryDays FROM Operators WHERE UserName = 'admin'"));
        }

        [Fact]
        public void OptionsFormRefusesAnInvalidSyncCode()
        {
            using (OptionsForm form = ShowOptions())
            {
                Click(GroupLabels(form).First(l => l.Text == "Synchronisation"));
                // Index 1 is stored as the text "1", as the last assert checks.
                Find<ComboBox>(form, "comboDACSyncOption").SelectedIndex = 1;
                TextBox code = Find<TextBox>(form, "txtDownloadingAccessCode");
                // A code containing G is refused: the form stays open with DialogResult None and
                // nothing is stored.
                code.Text = "12G4";
                Click(form.AcceptButton as Button);
                Assert.Equal(DialogResult.None, form.DialogResult);
                Assert.Null(Lookup("GlobalDAC1"));

                // The mixed-case code 1A2b is accepted and stored exactly as typed.
                code.Text = "1A2b";
                Click(form.AcceptButton as Button);
                Assert.Equal(DialogResult.OK, form.DialogResult);
            }
            Assert.Equal("1A2b", Lookup("GlobalDAC1"));
            Assert.Equal("1", Lookup("DACSyncOption"));
        }

        [Fact]
        public void RRIPageSavesAutomaticApprovalAndExportAsTheyAreShown()
        {
            using (OptionsForm form = ShowOptions())
            {
                // The RRI page's label is found by its translated text.
                Click(GroupLabels(form).First(l => l.Text == LanguageController.GetTranslatedPhrase(Phrase.OptionsControlRRI)));
                Find<ComboBox>(form, "autoApprove").SelectedItem = LanguageController.GetTranslatedPhrase(Phrase.ON);
                Find<ComboBox>(form, "autoExport").SelectedItem = LanguageController.GetTranslatedPhrase(Phrase.OFF);
                // With automatic approval ON, the comments box is enabled.
                Assert.True(Find<TextBox>(form, "automaticComments").Enabled);
                Click(form.AcceptButton as Button);
            }
            Assert.Equal("True", Lookup("AutomaticRSMapprovalEnabled"));
            Assert.Equal("False", Lookup("AutomaticRSMexportEnabled"));
        }

        [Fact]
        public void SelectedGroupLabelPaintsWhenCollapsedToOnePixel()
        {
            using (OptionsForm form = ShowOptions())
            using (Bitmap bitmap = new Bitmap(100, 1))
            using (Graphics graphics = Graphics.FromImage(bitmap))
            {
                // The selected label is shrunk to one pixel high and painted onto a 100 × 1
                // bitmap. The test has no assert, so it passes as long as painting does not throw.
                OptionsGroupLabel label = GroupLabels(form).First(l => l.Selected);
                label.Height = 1;
                typeof(Control).GetMethod("OnPaint", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(label, new object[] { new PaintEventArgs(graphics, label.ClientRectangle) });
            }
        }

        [Fact]
        public void ResetAllClearsThePreferencesAndReloadsThePage()
        {
            // Set before the form opens, so the toolbar checkbox loads checked.
            Preference.Set("toolbarVisible", true);
            using (OptionsForm form = ShowOptions())
            using (AnswerMessageBoxes())
            {
                CheckBox toolbar = Find<CheckBox>(form, "toolBarsCheckbox");
                Assert.True(toolbar.Checked);
                Click(Find<Button>(form, "resetPreferences"));
                // The reset reloads the page, so the checkbox shows the cleared preference.
                Assert.False(toolbar.Checked);
            }
            Assert.Null(Preference.Get("toolbarVisible", typeof(bool), Authen.GetInstance.LocalUserIdentity));
        }
        /// <summary>
        /// Answers Yes, or the answer given, in each message box that opens while the timer runs.
        /// </summary>
        internal static Timer AnswerMessageBoxes(DialogResult answer = DialogResult.Yes)
        {
            // Ticks only while the UI thread pumps messages. The caller disposes the returned
            // timer, usually through using, to stop the answering.
            Timer timer = new Timer { Interval = 200 };
            timer.Tick += delegate
            {
                // Only the most recently opened form is looked at on each tick.
                Form box = Application.OpenForms.Cast<Form>().Last();
                if (box.Modal)
                {
                    // Setting DialogResult on a modal form closes it with that answer; a non-modal
                    // form is left alone.
                    box.DialogResult = answer;
                }
            };
            timer.Start();
            return timer;
        }

        [Fact]
        public void BackupIsWrittenBySQLiteUtilAndRestored()
        {
            string backups = Path.Combine(folder, "backups");
            // The value the restore must bring back.
            ViewAccountManager.GetInstance().InsertUpdateLookupData("GlobalDAC1", "1234");
            using (BackupOptions form = new BackupOptions())
            using (AnswerMessageBoxes())
            {
                form.Show();
                form.Controls[0].Controls.OfType<TextBox>().Single().Text = backups;
                // The first control in the flow panel starts the backup into the folder typed
                // above.
                Click(form.Controls[0].Controls.OfType<FlowLayoutPanel>().Single().Controls[0]);
                // Exactly one archive named DLS_dlspronet_*.zip must have been written.
                string backup = Directory.GetFiles(backups, "DLS_dlspronet_*.zip").Single();

                ViewAccountManager.GetInstance().InsertUpdateLookupData("GlobalDAC1", "9999");
                // Restoring the archive replaces the 9999 written after the backup.
                form.Restore(backup);
            }
            Assert.Equal("1234", Lookup("GlobalDAC1"));
        }

        [Fact]
        public void BackupOptionsSaveTheAutomaticBackupPreferences()
        {
            string backups = Path.Combine(folder, "auto");
            using (BackupOptions form = new BackupOptions())
            {
                form.Show();
                Control layout = form.Controls[0];
                layout.Controls.OfType<TextBox>().Single().Text = backups;
                layout.Controls.OfType<CheckBox>().First().Checked = true;
                // An interval of 7 is saved as the AutobackupInterval preference.
                layout.Controls.OfType<NumericUpDown>().Single().Value = 7;
                Click(form.AcceptButton as Button);
            }
            // Accepting the form creates the backup folder.
            Assert.True(Directory.Exists(backups));
            Assert.Equal(true, Preference.Get("AutobackupEnabled", typeof(bool), "admin"));
            Assert.Equal(7, Preference.Get("AutobackupInterval", typeof(int), "admin"));
            Assert.Equal(backups, Preference.Get("AutobackupPath", typeof(string), "admin"));
            // AutobackupContinual is saved as 0 with the settings used here.
            Assert.Equal(0, Preference.Get("AutobackupContinual", typeof(int), "admin"));
        }
        [Fact]
        public void RoutingTableIsSavedAndReadBack()
        {
            ViewAccountManager accounts = ViewAccountManager.GetInstance();
            // Both accounts go into the root group; Shop ends up in grid row 1, as the database
            // check below confirms.
            accounts.AddAccount(new ViewAccount { AccountName = "Mill", GroupID = ViewAccountGroupManager.RootGroup.GroupID });
            accounts.AddAccount(new ViewAccount { AccountName = "Shop", GroupID = ViewAccountGroupManager.RootGroup.GroupID });
            // Stands in for the MCPH service: answers each request with two devices.
            TcpListener mcph = new TcpListener(IPAddress.Loopback, 0);
            // Port 0 lets the system choose a free port, and the shared controller is pointed at
            // it.
            mcph.Start();
            MCPHController.GetInstance().Port = ((IPEndPoint)mcph.LocalEndpoint).Port;
            new Thread(() =>
            {
                try
                {
                    // Serves requests until Stop makes AcceptTcpClient throw, which the catch
                    // below swallows.
                    while (true)
                    {
                        using (TcpClient client = mcph.AcceptTcpClient())
                        {
                            // ReadToEnd returns only once the client stops sending. The reply is
                            // then written, and disposing the client closes the connection.
                            new StreamReader(client.GetStream()).ReadToEnd();
                            byte[] answer = Encoding.UTF8.GetBytes("<ROOT><CMCPHService><m_mcphCommList><CMCPHPCLinkComm><m_strCommDeviceName>COM1</m_strCommDeviceName></CMCPHPCLinkComm>" +
                                "<CMCPHModemComm><m_strCommDeviceName>COM2</m_strCommDeviceName></CMCPHModemComm></m_mcphCommList></CMCPHService></ROOT>");
                            client.GetStream().Write(answer, 0, answer.Length);
                        }
                    }
                }
                catch (Exception)
                {
                    // The listener stopped.
                }
            }) { IsBackground = true }.Start();
            try
            {
                using (CommunicationsRoutingTableForm form = new CommunicationsRoutingTableForm())
                {
                    form.Show();
                    DataGridView grid = form.Controls.OfType<DataGridView>().Single();
                    // Column 1 offers an empty choice followed by the two ports from the reply, in
                    // order.
                    Assert.Equal(new object[] { "", "COM1", "COM2" }, ((DataGridViewComboBoxColumn)grid.Columns[1]).Items.Cast<object>());
                    grid.Rows[1].Cells[1].Value = "COM2";
                    Click(form.AcceptButton as Button);
                }
                // Accepting saves Shop's routing to COM2 in the CommunicationRouting table.
                Assert.Equal("COM2", DLSProDatabase.Scalar("SELECT r.CommDevice FROM CommunicationRouting r JOIN Accounts a ON a.AccountID = r.AccountID WHERE a.Name = 'Shop'"));
                using (CommunicationsRoutingTableForm form = new CommunicationsRoutingTableForm())
                {
                    form.Show();
                    DataGridView grid = form.Controls.OfType<DataGridView>().Single();
                    // When reopened, Mill still shows the empty choice and Shop shows COM2.
                    Assert.Equal(new object[] { "", "COM2" }, grid.Rows.Cast<DataGridViewRow>().Select(r => r.Cells[1].Value));
                }
            }
            finally
            {
                // Stopping the listener ends the serving thread's loop.
                mcph.Stop();
            }
        }
    }
}
