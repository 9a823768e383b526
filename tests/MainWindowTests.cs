/*
 * Tests the main window through the same startup path the program uses, with a fresh database file
 * per test. A Windows Forms timer, started in the constructor, answers whatever modal dialog is on
 * top at each tick. It fills in the login dialog from the userName and password fields, which a
 * test may change between loads, and closes any other dialog. Dispose stops the timer, uses
 * reflection to clear the process-wide events and singleton the main window subscribes to, logs
 * out, and deletes the folder.
 */
using System;
using System.Configuration;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using Login;
using Renvenor.BRAVEBEX.AppSecurity.Auth;
using Renvenor.BRAVEBEX.Common.GUI;
using Renvenor.BRAVEBEX.RENBELIX.DLSPRONET.DAL;
using Renvenor.BRAVEBEX.RENBELIX.DLSPRONET.GUI.StartPage.startPageController;
using Renvenor.BRAVEBEX.Translations;
using Renvenor.BRAVEBEX.ViewOptions.ViewAccounts;
using Renvenor.BRAVEBEX.ViewOptions.ViewCommunicationsStatus;
using RENVENOR.BRAVEBEX.RENBELIX.DLSPRONET.GUI.DLSMDIHost;
using Xunit;
using Phrase = Renvenor.BRAVEBEX.Translations.GPL.Phrase;
using Timer = System.Windows.Forms.Timer;

namespace DLSPro.Tests
{
    /// <summary>
    /// The main window as the program starts it: loaded behind the login dialog, which a timer fills
    /// in with admin / 1234 unless a test names another operator; every other dialog it raises is
    /// closed at once with its default answer.
    /// </summary>
    public class MainWindowTests : IDisposable
    {
        /// <summary>
        /// A new folder per test; the database file goes inside it and Dispose deletes the whole
        /// folder.
        /// </summary>
        private readonly string folder = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString());
        private readonly Timer answerer = new Timer { Interval = 100 };
        /// <summary>
        /// The timer reads these at every tick, so changing them before the next LoadMainWindow
        /// makes the next login use another operator.
        /// </summary>
        private string userName = "admin", password = "1234";

        public MainWindowTests()
        {
            DLSProDatabase.DatabasePath = Path.Combine(folder, "dlspronet.db");
            // The HardwareKey setting is set to this machine's key; Dispose sets it back to an
            // empty string.
            AuthTests.SetAppSetting("HardwareKey", HardwareKey.GetHardwareKey());
            answerer.Tick += delegate
            {
                // Only the topmost dialog is answered, and later from the message loop, so a dialog
                // that the answer opens does not stop the timer.
                Form dialog = Application.OpenForms.Cast<Form>().LastOrDefault(f => f.Modal);
                if (dialog is LoginForm)
                {
                    // LoginTests.Field reaches the login form's named controls.
                    LoginTests.Field<ComboBox>(dialog, "Cmb_Username").Text = userName;
                    LoginTests.Field<TextBox>(dialog, "TXT_Password").Text = password;
                    dialog.BeginInvoke((MethodInvoker)LoginTests.Field<Button>(dialog, "Btn_Ok").PerformClick);
                }
                else if (dialog != null)
                {
                    dialog.BeginInvoke((MethodInvoker)dialog.Close);
                }
            };
            answerer.Start();
        }

        public void Dispose()
        {
            answerer.Dispose();
            // The program has one main window for its life, which never leaves these process-wide
            // events; a later test must not reach a closed one through them.
            Detach(typeof(Authen), Authen.GetInstance, "OnSessionIsAboutTimeOut", "OnSessionTimeOut", "OnASServerOffline", "OnASServerOfflineRestore");
            // Static fields take a null owner. singletonInstance is cleared along with the two
            // events.
            Detach(typeof(SerialPortWatcher), null, "comportAdded", "comportRemoved", "singletonInstance");
            // Logging out means the next test's main window asks for a login again.
            Authen.GetInstance.Logout();
            AuthTests.SetAppSetting("HardwareKey", "");
            if (Directory.Exists(folder))
            {
                Directory.Delete(folder, true);
            }
        }

        private static void Detach(Type type, object owner, params string[] fields)
        {
            foreach (string field in fields)
            {
                // The search covers non-public instance and static fields. A misspelt name makes
                // GetField return null, so SetValue then throws.
                type.GetField(field, BindingFlags.Instance | BindingFlags.Static | BindingFlags.NonPublic).SetValue(owner, null);
            }
        }

        private static frmMain LoadMainWindow()
        {
            frmMain main = new frmMain();
            // Show runs the form's load, during which the timer answers the login dialog.
            main.Show();
            // DoEvents then handles whatever the load left queued before the test looks at the
            // window.
            Application.DoEvents();
            return main;
        }

        [Fact]
        public void LoadsBehindTheLoginWithTheStartPageAndTranslatedMenus()
        {
            using (frmMain main = LoadMainWindow())
            {
                Assert.True(Authen.GetInstance.IsAuthenticated);
                Assert.Equal("admin", Authen.GetInstance.LocalUserIdentity);
                TabPage start = RENBELIXTabbedMDIHost.GetInstance().TabControl.TabPages.Cast<TabPage>().Single(p => p.Tag is StartPageForm);
                Assert.Equal(LanguageController.GetTranslatedPhrase(Phrase.StartPageDescription), start.Text);
                Assert.Equal(LanguageController.GetTranslatedPhrase(Phrase.NewAccountMenu), LoginTests.Field<ToolStripMenuItem>(main, "newAccountToolStripMenuItem").Text);
                main.Close();
            }
        }

        [Fact]
        public void PCLinkConfigurationNeedsTheModemManagerRoleAsWellAsTheInstalledTool()
        {
            // The tool is looked for as MCPH/MCPH.exe beside the parent of the startup folder.
            string mcph = Path.Combine(Directory.GetParent(Application.StartupPath).FullName, "MCPH", "MCPH.exe");
            // Remembered so that the finally block removes the file only when this test created
            // it.
            bool installed = File.Exists(mcph);
            Directory.CreateDirectory(Path.GetDirectoryName(mcph));
            // Appending an empty string creates the file if it is missing and leaves an existing
            // file's contents as they were.
            File.AppendAllText(mcph, "");
            try
            {
                using (frmMain main = LoadMainWindow())
                {
                    Assert.True(LoginTests.Field<ToolStripMenuItem>(main, "configurePCLinkToolStripMenuItem").Available);
                    main.Close();
                }
                // RoleID 2 is the role the operator screens test gets by choosing "Operator".
                DLSProDatabase.Execute("INSERT INTO Operators (UserName, PasswordHash, RoleID, PasswordChanged) VALUES (@p0, @p1, 2, @p2)",
                    "op", PasswordHash.Create("pw"), DateTime.Now);
                // The next LoadMainWindow logs in as this new operator.
                userName = "op";
                password = "pw";
                using (frmMain main = LoadMainWindow())
                {
                    Assert.Equal("op", Authen.GetInstance.LocalUserIdentity);
                    Assert.False(LoginTests.Field<ToolStripMenuItem>(main, "configurePCLinkToolStripMenuItem").Available);
                    main.Close();
                }
            }
            finally
            {
                if (!installed)
                {
                    File.Delete(mcph);
                }
            }
        }

        [Fact]
        public void WindowPlaceIsSavedOnCloseAndRestoredOnTheNextLoad()
        {
            using (frmMain main = LoadMainWindow())
            {
                // Normal is set first so the location and size apply to the normal window bounds.
                main.WindowState = FormWindowState.Normal;
                main.Location = new System.Drawing.Point(40, 30);
                main.Size = new System.Drawing.Size(900, 700);
                // Closing the window is what stores its place.
                main.Close();
            }
            using (frmMain main = LoadMainWindow())
            {
                Assert.Equal(FormWindowState.Normal, main.WindowState);
                Assert.Equal(new System.Drawing.Point(40, 30), main.Location);
                Assert.Equal(new System.Drawing.Size(900, 700), main.Size);
                main.Close();
            }
        }

        [Fact]
        public void OnlineHelpReachesTheBrowser()
        {
            string opened = Path.Combine(folder, "opened-urls");
            string path = Environment.GetEnvironmentVariable("PATH");
            // The stub folder is put in front of PATH, joined with ':', so it is found before any
            // other xdg-open. DLSPRO_OPENED_URLS names the file the test then reads.
            Environment.SetEnvironmentVariable("PATH", Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "..", "..", "stubs", "xdg-open") + ":" + path);
            Environment.SetEnvironmentVariable("DLSPRO_OPENED_URLS", opened);
            try
            {
                using (frmMain main = LoadMainWindow())
                {
                    LoginTests.Field<ToolStripMenuItem>(main, "onlineHelpToolStripMenuItem").PerformClick();
                    main.Close();
                }
                // Polls for up to 50 × 100 ms = 5 seconds.
                for (int i = 0; i < 50 && !File.Exists(opened); i++)
                {
                    Thread.Sleep(100);
                }
                // The file must hold exactly one line: the configured OnlineHelpURL.
                Assert.Equal(new[] { ConfigurationManager.AppSettings["OnlineHelpURL"] }, File.ReadAllLines(opened));
            }
            finally
            {
                // PATH and the variable are restored even when the assert fails.
                Environment.SetEnvironmentVariable("PATH", path);
                Environment.SetEnvironmentVariable("DLSPRO_OPENED_URLS", null);
            }
        }

        [Fact]
        public void CloseIsRefusedWhileACommunicationRuns()
        {
            using (frmMain main = LoadMainWindow())
            {
                int account = ViewAccountManager.GetInstance().AddAccount(new ViewAccount { AccountName = "Busy" });
                // Queuing a job for the new account makes a communication active at once, as the
                // next assert requires.
                ViewCommunicationsStatusManager.Instance.QueueCommunicationJob(account, "Program");
                Assert.True(ViewCommunicationsStatusManager.IsAnyCommActive);
                // While the communication runs, Close leaves the form undisposed and the operator
                // still logged in.
                main.Close();
                Assert.False(main.IsDisposed);
                Assert.True(Authen.GetInstance.IsAuthenticated);
                // Waits with no time limit for the job to finish.
                while (ViewCommunicationsStatusManager.IsAnyCommActive)
                {
                    Thread.Sleep(100);
                }
                // Once nothing is active, the same Close goes through and disposes the window.
                main.Close();
                Assert.True(main.IsDisposed);
            }
        }
    }
}
