/*
 * Drives the operator maintenance, password change, notification, operations log and language
 * screens by setting their controls and clicking their buttons. The constructor points the
 * database at a file in a new temp folder, sets this machine's hardware key and logs in as admin;
 * Dispose logs out, clears the key and deletes the folder. Each test checks its result through the
 * operator table, a fresh login or the open forms.
 */
using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Renvenor.BRAVEBEX.AppSecurity.Auth;
using Renvenor.BRAVEBEX.Common;
using Renvenor.BRAVEBEX.RENBELIX.DLSPRONET.DAL;
using Renvenor.BRAVEBEX.RENBELIX.DLSPRONET.GUI;
using Renvenor.BRAVEBEX.RENBELIX.DLSPRONET.GUI.NotificationWindowController;
using Renvenor.BRAVEBEX.RENBELIX.DLSPRONET.GUI.OperatorPermissions;
using Renvenor.BRAVEBEX.RENBELIX.DLSPRONET.OpsLog;
using Renvenor.BRAVEBEX.Translations;
using RENVENOR.BRAVEBEX.RENBELIX.DLSPRONET.GUI.DLSMDIHost;
using Xunit;
using Phrase = Renvenor.BRAVEBEX.Translations.GPL.Phrase;

namespace DLSPro.Tests
{
    /// <summary>
    /// Operator maintenance, own password, notifications, recent activity and the language
    /// manager, each driven through its screen with admin logged in on a fresh database.
    /// </summary>
    public class OperatorScreensTests : IDisposable
    {
        private readonly string folder = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString());

        public OperatorScreensTests()
        {
            DLSProDatabase.DatabasePath = Path.Combine(folder, "dlspronet.db");
            AuthTests.SetAppSetting("HardwareKey", HardwareKey.GetHardwareKey());
            // The constructor itself asserts that admin / 1234 logs in on the fresh database.
            Assert.Equal(AuthenticationResult.Success, Authen.GetInstance.Login("admin", "1234"));
        }

        public void Dispose()
        {
            Authen.GetInstance.Logout();
            AuthTests.SetAppSetting("HardwareKey", "");
            Directory.Delete(folder, true);
        }

        private static object OperatorField(string field, string userName)
        {
            // The column name is joined into the SQL text, while the user name is bound as @p0.
            // The result is null when no operator has that name.
            return DLSProDatabase.Scalar("SELECT " + field + " FROM Operators WHERE UserName = @p0", userName);
        }

        [Fact]
        public void OperatorAddedGivenRoleLockedAndDeleted()
        {
            using (OperatorPermissionForm form = new OperatorPermissionForm())
            {
                form.Show();
                form.userNameBox.Text = "op";
                form.passwordBox.Text = "pw";
                form.roleBox.SelectedItem = "Operator";
                form.addButton.PerformClick();
                // RoleID comes back as a long: 2 for "Operator" here, 1 for "Administrator" below.
                Assert.Equal(2L, OperatorField("RoleID", "op"));
                // The operator's row is selected first; setting the role, locking and removing all
                // follow that selection.
                form.operatorList.Items.Cast<ListViewItem>().Single(i => i.Text == "op").Selected = true;
                form.roleBox.SelectedItem = "Administrator";
                form.setRoleButton.PerformClick();
                Assert.Equal(1L, OperatorField("RoleID", "op"));
                form.lockButton.PerformClick();
                // Once locked, the correct password is refused with Locked.
                Assert.Equal(AuthenticationResult.Locked, Authen.GetInstance.Login("op", "pw"));
                form.removeButton.PerformClick();
                // After removal, no operator row has that name.
                Assert.Null(OperatorField("OperatorID", "op"));
            }
        }

        [Fact]
        public void OwnPasswordChangedAndMismatchRefused()
        {
            using (ChangePasswordForm form = new ChangePasswordForm())
            {
                form.Show();
                form.oldPasswordBox.Text = "1234";
                form.newPasswordBox.Text = "5678";
                // The confirmation differs from the new password in its last two digits.
                form.confirmBox.Text = "5687";
                // The message box the mismatch raises is answered OK; leaving the using block
                // disposes the timer.
                using (OptionsTests.AnswerMessageBoxes(DialogResult.OK))
                {
                    form.okButton.PerformClick();
                }
                // The form does not close with OK, and the old password still authenticates.
                Assert.NotEqual(DialogResult.OK, form.DialogResult);
                Assert.True(Authen.GetInstance.Authenticate("admin", "1234"));
                form.confirmBox.Text = "5678";
                // With a matching confirmation the change goes through, and only the new password
                // works.
                form.okButton.PerformClick();
                Assert.Equal(DialogResult.OK, form.DialogResult);
                Assert.True(Authen.GetInstance.Authenticate("admin", "5678"));
            }
        }

        [Fact]
        public void NotificationLastItemShownAgain()
        {
            // A notification counts as shown when some open form has exactly one control whose
            // text is the message.
            Func<bool> shown = () => Application.OpenForms.Cast<Form>().Any(f => f.Controls.Count == 1 && f.Controls[0].Text == "Server lost");
            NotificationWindow.Show("Server lost", "", NotificationWindow.IconTypes.Warning);
            Assert.True(shown());
            NotificationWindow.UninitializeNotificationWindow();
            Assert.False(shown());
            // After the window is uninitialised, the last item can still be shown again.
            NotificationWindow.ShowMostRecentItem();
            Assert.True(shown());
            // Closes the notification so that later tests start without it.
            NotificationWindow.UninitializeNotificationWindow();
        }

        [Fact]
        public void OpsLogListedNewestFirst()
        {
            // The High failure entry is written before the Low success entry; -1 is passed as the
            // object id.
            OpsLog.Write(Phrase.OpslogAutomaticBackupFailedCheckLogs, null, OpslogCategory.Administrative, OpsLogObjectType.BackupSoftwareConfiguration, -1, OpsLogLevel.High);
            OpsLog.Write(Phrase.OpslogAutomaticBackupSuccessfull, null, OpslogCategory.Administrative, OpsLogObjectType.BackupSoftwareConfiguration, -1, OpsLogLevel.Low);
            using (OperationsLogFormDesigner log = new OperationsLogFormDesigner())
            {
                ListView list = (ListView)log.Controls[0];
                // Newest first: the success entry is listed before the failure. Column 2 holds the
                // translated phrase and column 1 the operator's name.
                Assert.Equal(new[] { Phrase.OpslogAutomaticBackupSuccessfull, Phrase.OpslogAutomaticBackupFailedCheckLogs }.Select(p => GPL.GetPhrase(p)),
                    list.Items.Cast<ListViewItem>().Select(i => i.SubItems[2].Text));
                Assert.Equal("admin", list.Items[0].SubItems[1].Text);
            }
        }

        [Fact]
        public void LanguageSetForOperator()
        {
            string file = Path.Combine(LanguageManager.LanguagesFolder, "Test.lang");
            // The last-used language file's contents are kept so the finally block can put them
            // back; null means there was no such file.
            string lastUsed = File.Exists(LanguageManager.LastUsedLanguageFile) ? File.ReadAllText(LanguageManager.LastUsedLanguageFile) : null;
            // Tab-separated lines giving the language an id of 99 and the name Test.
            File.WriteAllText(file, "LanguageID\t99\nLanguageName\tTest\n");
            try
            {
                using (frmTranslationsGUI form = frmTranslationsGUI.getChildInstance())
                {
                    form.Show();
                    form.languageList.SelectedItem = form.languageList.Items.Cast<Language>().Single(l => l.Name == "Test");
                    form.useButton.PerformClick();
                }
                // Using the language stores its id on admin's operator row and makes it the
                // current language.
                Assert.Equal(99L, OperatorField("LanguageID", "admin"));
                Assert.Equal(99, LanguageController.currentLanguage.LanguageID);
            }
            finally
            {
                // The current language is reset and the last-used file is removed or restored, so
                // that later tests see the languages they had before.
                LanguageController.currentLanguage = null;
                File.Delete(file);
                File.Delete(LanguageManager.LastUsedLanguageFile);
                if (lastUsed != null)
                {
                    File.WriteAllText(LanguageManager.LastUsedLanguageFile, lastUsed);
                }
            }
        }
    }
}
