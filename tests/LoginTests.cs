/*
 * Drives LoginForm and PasswordExpiry by setting their private controls through reflection and
 * clicking their buttons. The constructor points the database at a new folder, writes this
 * machine's key, sets aside any existing LoginConfig.bin and starts a 100 ms timer. Each tick of
 * the timer closes every modal form open at that moment and records its text. Dispose stops the
 * timer, logs out, blanks the key and puts the saved file back. PasswordsChangedDaysAgo is also
 * used by AuthTests.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Login;
using Renvenor.BRAVEBEX.AppSecurity.Auth;
using Renvenor.BRAVEBEX.Common;
using Renvenor.BRAVEBEX.RENBELIX.DLSPRONET.DAL;
using Renvenor.BRAVEBEX.UserManager;
using RENVENOR.BRAVEBEX.RENBELIX.DLSPRONET.GUI.DLSMDIHost;
using Xunit;

namespace DLSPro.Tests
{
    /// <summary>
    /// The login dialog and the change-password dialog driven through their own handlers, on a fresh
    /// database with this machine's key in the config; every message box they open is closed at once
    /// (answering its default) and its text kept.
    /// </summary>
    public class LoginTests : IDisposable
    {
        private readonly string folder = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString());
        private readonly string loginConfig = Path.Combine(ConfigurationHelper.CachedFilesFolder, "LoginConfig.bin");
        /// <summary>
        /// This is null when no file existed, so Dispose writes a file back only when there was
        /// one.
        /// </summary>
        private readonly byte[] keptLoginConfig;
        private readonly List<string> boxTexts = new List<string>();
        private readonly Timer closer = new Timer { Interval = 100 };

        public LoginTests()
        {
            DLSProDatabase.DatabasePath = Path.Combine(folder, "dlspronet.db");
            AuthTests.SetAppSetting("HardwareKey", HardwareKey.GetHardwareKey());
            keptLoginConfig = File.Exists(loginConfig) ? File.ReadAllBytes(loginConfig) : null;
            // File.Delete does nothing for a missing file. Removing it means each test starts with
            // no remembered names.
            File.Delete(loginConfig);
            closer.Tick += delegate
            {
                foreach (Form box in Application.OpenForms.Cast<Form>().Where(f => f.Modal).ToList())
                {
                    // Text is collected only from the children of the box's direct child controls,
                    // joined by spaces.
                    boxTexts.Add(string.Join(" ", box.Controls.Cast<Control>().SelectMany(c => c.Controls.Cast<Control>()).Select(c => c.Text)));
                    box.Close();
                }
            };
            closer.Start();
        }

        public void Dispose()
        {
            closer.Dispose();
            Authen.GetInstance.Logout();
            AuthTests.SetAppSetting("HardwareKey", "");
            File.Delete(loginConfig);
            if (keptLoginConfig != null)
            {
                File.WriteAllBytes(loginConfig, keptLoginConfig);
            }
            if (Directory.Exists(folder))
            {
                Directory.Delete(folder, true);
            }
        }

        internal static T Field<T>(Form form, string name)
        {
            // The name must match a private instance field of the form's own type. Otherwise
            // GetField returns null and the call throws NullReferenceException.
            return (T)form.GetType().GetField(name, BindingFlags.Instance | BindingFlags.NonPublic).GetValue(form);
        }

        /// <summary>
        /// Passwords expire after 90 days, and each was changed the given number of days ago.
        /// </summary>
        internal static void PasswordsChangedDaysAgo(int days)
        {
            // Every normal user gets a 90-day expiry, then every operator's PasswordChanged is set
            // to the given number of days before now. For example, 91 days gives one day past
            // expiry.
            new UserManagerController().EnablePasswordExpiresForAllNormalUsers(90);
            DLSProDatabase.Execute("UPDATE Operators SET PasswordChanged = @p0", DateTime.Now.AddDays(-days));
        }

        /// <summary>
        /// Shows the login dialog, types the name and password and presses OK as often as asked.
        /// </summary>
        private LoginForm Login(string userName, string password, int presses = 1)
        {
            LoginForm form = new LoginForm();
            form.Show();
            Field<ComboBox>(form, "Cmb_Username").Text = userName;
            Field<TextBox>(form, "TXT_Password").Text = password;
            for (int i = 0; i < presses; i++)
            {
                // Every press goes to the same form, so its count of failed attempts builds up
                // across presses.
                Field<Button>(form, "Btn_Ok").PerformClick();
            }
            return form;
        }

        [Fact]
        public void AdminLogsInIsOfferedThePasswordChangeAndIsRemembered()
        {
            // At 80 days the password is still within the 90-day limit. Login succeeds, and a
            // message box mentioning expiry is shown and recorded.
            PasswordsChangedDaysAgo(80);
            using (LoginForm form = Login("Admin", "1234"))
            {
                Assert.Equal(DialogResult.OK, form.DialogResult);
            }
            Assert.Equal("admin", Authen.GetInstance.LocalUserIdentity);
            Assert.Contains(boxTexts, text => text.Contains("expire"));
            UserName remembered = UserNameList.Deserialize(loginConfig).UserList.Cast<UserName>().Single();
            // The name is remembered exactly as typed, "Admin", although the identity is "admin",
            // and it is marked as the last one used.
            Assert.Equal("Admin", remembered.User);
            Assert.True(remembered.LastLoggedIn);
        }

        [Fact]
        public void ThirdWrongPasswordEndsTheDialog()
        {
            using (LoginForm form = Login("admin", "4321", 2))
            {
                // After two wrong presses the dialog is still open.
                Assert.Equal(DialogResult.None, form.DialogResult);
                Field<Button>(form, "Btn_Ok").PerformClick();
                // The third wrong press ends it with No.
                Assert.Equal(DialogResult.No, form.DialogResult);
            }
        }

        [Fact]
        public void ExpiredPasswordAndOtherMachinesKeyEndTheDialogAsCancelDoes()
        {
            PasswordsChangedDaysAgo(91);
            using (LoginForm form = Login("admin", "1234"))
            {
                Assert.Equal(DialogResult.Cancel, form.DialogResult);
            }
            AuthTests.SetAppSetting("HardwareKey", "0123");
            using (LoginForm form = Login("admin", "1234"))
            {
                Assert.Equal(DialogResult.Cancel, form.DialogResult);
            }
            Assert.False(Authen.GetInstance.IsAuthenticated);
        }

        [Fact]
        public void RememberedNamesAreReadBackAndOldOnesDropped()
        {
            UserNameList list = new UserNameList();
            // "old" was last used 15 days ago and "op" 14 days ago. Only "op" survives, so names
            // unused for 15 days are dropped.
            list.UserList.Add(new UserName { User = "old", Date = DateTime.Today.AddDays(-15) });
            list.UserList.Add(new UserName { User = "op", Date = DateTime.Today.AddDays(-14), LastLoggedIn = true });
            Directory.CreateDirectory(ConfigurationHelper.CachedFilesFolder);
            list.Serialize(loginConfig);
            using (LoginForm form = new LoginForm())
            {
                ComboBox names = Field<ComboBox>(form, "Cmb_Username");
                Assert.Equal("op", names.Text);
                Assert.Equal(new[] { "op" }, names.Items.Cast<object>().Select(item => item.ToString()));
            }
            Assert.Equal(new[] { "op" }, UserNameList.Deserialize(loginConfig).UserList.Cast<UserName>().Select(n => n.User));
        }

        [Fact]
        public void NewPasswordEqualToTheOldIsRefused()
        {
            using (PasswordExpiry form = new PasswordExpiry("admin", "1234"))
            {
                form.Show();
                Field<TextBox>(form, "NewPassword").Text = "1234";
                Field<TextBox>(form, "ConfirmPassword").Text = "1234";
                Field<Button>(form, "Ok").PerformClick();
                // The new password equals the old one, so it is refused with a message box and the
                // old password still logs in.
                Assert.NotEqual(DialogResult.OK, form.DialogResult);
                Assert.NotEmpty(boxTexts);
            }
            Assert.Equal(AuthenticationResult.Success, Authen.GetInstance.Login("admin", "1234"));
        }
    }
}
