/*
 * A dialog that changes the logged-in operator's password through Authen. It checks that the new
 * password and its confirmation match, then passes the old and new passwords for the local user
 * identity to LoginWithNewPassword. Success sets DialogResult to OK, which closes the form when it
 * is shown as a dialog. Any other result leaves the form open with a message chosen from that
 * result.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Renvenor.BRAVEBEX.AppSecurity.Auth;
using Renvenor.BRAVEBEX.Common.GUI;
using Renvenor.BRAVEBEX.Translations;
using Phrase = Renvenor.BRAVEBEX.Translations.GPL.Phrase;

namespace Renvenor.BRAVEBEX.RENBELIX.DLSPRONET.GUI.OperatorPermissions
{
    /// <summary>
    /// Changes the logged-in operator's own password: the old one, then the new one twice. It
    /// closes with OK once the password is changed.
    /// </summary>
    public class ChangePasswordForm : RENBELIXBaseForm
    {
        internal readonly TextBox oldPasswordBox = new TextBox { UseSystemPasswordChar = true, Width = 180 };
        internal readonly TextBox newPasswordBox = new TextBox { UseSystemPasswordChar = true, Width = 180 };
        internal readonly TextBox confirmBox = new TextBox { UseSystemPasswordChar = true, Width = 180 };
        /// <summary>
        /// OK has no DialogResult of its own, so a click keeps the dialog open until OkClick sets
        /// one. Cancel does carry one and closes the dialog directly.
        /// </summary>
        internal readonly Button okButton = new Button { Text = LanguageController.GetTranslatedPhrase(Phrase.OK) };

        public ChangePasswordForm()
        {
            TitleText = LanguageController.GetTranslatedPhrase(Phrase.ChangePasswordMenu);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MinimizeBox = MaximizeBox = false;
            StartPosition = FormStartPosition.CenterParent;
            AutoSize = true;
            AutoSizeMode = AutoSizeMode.GrowAndShrink;
            Button cancelButton = new Button { Text = LanguageController.GetTranslatedPhrase(Phrase.Cancel), DialogResult = DialogResult.Cancel };
            okButton.Click += OkClick;
            AcceptButton = okButton;
            CancelButton = cancelButton;
            // With two columns, the controls fill row by row: three label and box pairs, then OK
            // and Cancel on the last row.
            TableLayoutPanel layout = new TableLayoutPanel { ColumnCount = 2, AutoSize = true, Padding = new Padding(10) };
            layout.Controls.AddRange(new Control[] { OperatorPermissionForm.NewLabel(Phrase.OldPassword), oldPasswordBox,
                OperatorPermissionForm.NewLabel(Phrase.STRING_NEW_PW), newPasswordBox, OperatorPermissionForm.NewLabel(Phrase.STRING_CONFIRM), confirmBox, okButton, cancelButton });
            Controls.Add(layout);
        }

        /// <summary>
        /// Refuses a confirmation that differs from the new password; else changes the password,
        /// or says why it cannot be changed.
        /// </summary>
        private void OkClick(object sender, EventArgs e)
        {
            // The match is checked first, so a mismatch never reaches Authen and the old password
            // is not tried.
            if (newPasswordBox.Text != confirmBox.Text)
            {
                RENBELIXMessageBox.Show(LanguageController.GetTranslatedPhrase(Phrase.NO_PASSWORD_MATCH), -1, DialogResult.OK);
                return;
            }
            Authen auth = Authen.GetInstance;
            AuthenticationResult result = auth.LoginWithNewPassword(auth.LocalUserIdentity, oldPasswordBox.Text, newPasswordBox.Text);
            if (result == AuthenticationResult.SuccessFul)
            {
                DialogResult = DialogResult.OK;
                return;
            }
            // PasswordInUse maps to the used-password text, and passwordPolicyEnforced maps to the
            // enter-password text. Every other failure reads as a failed login with the old
            // password.
            Phrase reason = result == AuthenticationResult.PasswordInUse ? Phrase.PASSWORD_USED
                : result == AuthenticationResult.passwordPolicyEnforced ? Phrase.STRING_ENTER_PASSWORD : Phrase.CouldNotAuthenticateLoginPassword;
            RENBELIXMessageBox.Show(LanguageController.GetTranslatedPhrase(reason), -1, DialogResult.OK);
        }
    }
}
