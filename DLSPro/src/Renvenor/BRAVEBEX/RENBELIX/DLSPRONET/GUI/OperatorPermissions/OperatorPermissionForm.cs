/*
 * Lists the operators from the Operators and Roles tables of DLSProDatabase. It lets the operator
 * add an operator, or remove, lock or unlock, reset the password of, or change the role of one.
 * Each action reads the text boxes or the role box and runs one statement with its values bound as
 * @p0, @p1 and so on. It then lists the operators again from the database, keeping the selected
 * operator. Every item's Tag holds its OperatorID as read from the query, and that is how the
 * actions find the selected row.
 */
using System;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Renvenor.BRAVEBEX.AppSecurity.Auth;
using Renvenor.BRAVEBEX.Common;
using Renvenor.BRAVEBEX.Common.GUI;
using Renvenor.BRAVEBEX.RENBELIX.DLSPRONET.DAL;
using Renvenor.BRAVEBEX.Translations;
using Phrase = Renvenor.BRAVEBEX.Translations.GPL.Phrase;

namespace Renvenor.BRAVEBEX.RENBELIX.DLSPRONET.GUI.OperatorPermissions
{
    /// <summary>
    /// Operator maintenance: lists the operators with their role and lock, adds one with the
    /// name, password and role entered, and removes, gives the entered password to, locks or
    /// unlocks, or gives the chosen role to the selected one. The operator who is logged in
    /// cannot be removed or locked.
    /// </summary>
    public class OperatorPermissionForm : RENBELIXBaseForm
    {
        internal readonly ListView operatorList = new ListView { Dock = DockStyle.Fill, View = View.Details, FullRowSelect = true, MultiSelect = false, HideSelection = false };
        internal readonly TextBox userNameBox = new TextBox();
        internal readonly TextBox passwordBox = new TextBox { UseSystemPasswordChar = true };
        internal readonly ComboBox roleBox = new ComboBox { DropDownStyle = ComboBoxStyle.DropDownList };
        internal readonly Button addButton, removeButton, resetPasswordButton, lockButton, setRoleButton;

        public OperatorPermissionForm()
        {
            TitleText = LanguageController.GetTranslatedPhrase(Phrase.DLSOperatorMaintenance, ConfigurationHelper.MarketingName);
            Size = new Size(560, 420);
            StartPosition = FormStartPosition.CenterParent;
            operatorList.Columns.Add(LanguageController.GetTranslatedPhrase(Phrase.OperatorWord), 180);
            operatorList.Columns.Add(LanguageController.GetTranslatedPhrase(Phrase.RoleWord), 150);
            operatorList.Columns.Add(LanguageController.GetTranslatedPhrase(Phrase.LockedWord), 80);
            operatorList.SelectedIndexChanged += delegate
            {
                // Selecting an operator moves the role box to that operator's role name, so Set
                // Role starts from the current role.
                if (operatorList.SelectedItems.Count == 1)
                {
                    roleBox.SelectedItem = operatorList.SelectedItems[0].SubItems[1].Text;
                }
            };
            roleBox.Items.AddRange(DLSProDatabase.Query("SELECT Name FROM Roles ORDER BY RoleID").Rows.Cast<DataRow>().Select(r => r[0]).ToArray());
            // Roles are ordered by RoleID, so this picks the role with the highest id. With no
            // roles it sets -1, which leaves nothing selected.
            roleBox.SelectedIndex = roleBox.Items.Count - 1;
            FlowLayoutPanel edit = new FlowLayoutPanel { Dock = DockStyle.Bottom, AutoSize = true };
            edit.Controls.AddRange(new Control[] { NewLabel(Phrase.OperatorWord), userNameBox, NewLabel(Phrase.Password), passwordBox, NewLabel(Phrase.RoleWord), roleBox });
            addButton = NewButton(edit, Phrase.phr_Add, AddOperator);
            removeButton = NewButton(edit, Phrase.phr_Remove, delegate
            {
                // The Sessions and PasswordHistory rows for the operator are deleted first, then
                // the operator row itself. @p0 is used by all three statements.
                ChangeOperator(true, "DELETE FROM Sessions WHERE OperatorID = @p0; DELETE FROM PasswordHistory WHERE OperatorID = @p0; DELETE FROM Operators WHERE OperatorID = @p0", null);
            });
            resetPasswordButton = NewButton(edit, Phrase.ResetPassword, ResetPassword);
            // 1 - Locked turns 0 into 1 and 1 into 0, so the one button both locks and unlocks.
            lockButton = NewButton(edit, Phrase.LockUnlock, delegate { ChangeOperator(true, "UPDATE Operators SET Locked = 1 - Locked WHERE OperatorID = @p0", null); });
            setRoleButton = NewButton(edit, Phrase.SetRole, delegate
            {
                // notCurrent is false here, so the logged-in operator may change their own role.
                // The role id is looked up from the name bound as @p1.
                ChangeOperator(false, "UPDATE Operators SET RoleID = (SELECT RoleID FROM Roles WHERE Name = @p1) WHERE OperatorID = @p0", roleBox.SelectedItem);
            });
            Controls.Add(operatorList);
            Controls.Add(edit);
            ShowOperators();
        }

        /// <summary>
        /// A label with the phrase's text.
        /// </summary>
        internal static Label NewLabel(Phrase text)
        {
            return new Label { Text = LanguageController.GetTranslatedPhrase(text), AutoSize = true, Anchor = AnchorStyles.Left };
        }

        private static Button NewButton(FlowLayoutPanel panel, Phrase text, EventHandler click)
        {
            Button button = new Button { Text = LanguageController.GetTranslatedPhrase(text), AutoSize = true };
            button.Click += click;
            panel.Controls.Add(button);
            return button;
        }

        /// <summary>
        /// Lists the operators, keeping the selection.
        /// </summary>
        private void ShowOperators()
        {
            object selected = SelectedID();
            operatorList.Items.Clear();
            foreach (DataRow op in DLSProDatabase.Query("SELECT o.OperatorID, o.UserName, r.Name, o.Locked FROM Operators o JOIN Roles r ON r.RoleID = o.RoleID ORDER BY o.UserName").Rows)
            {
                // Locked is read as a number: any nonzero value shows the locked word, and zero
                // shows an empty cell.
                ListViewItem item = new ListViewItem(new[] { (string)op[1], (string)op[2], Convert.ToBoolean(op[3]) ? LanguageController.GetTranslatedPhrase(Phrase.LockedWord) : "" });
                item.Tag = op[0];
                operatorList.Items.Add(item);
                // The ids from Query are boxed long values, and Equals on two boxed longs compares
                // the values, so the operator selected before the refresh is selected again. With
                // none selected, selected is null and no item matches.
                item.Selected = op[0].Equals(selected);
            }
        }

        /// <summary>
        /// The id of the selected operator; null when none is selected.
        /// </summary>
        private object SelectedID()
        {
            return operatorList.SelectedItems.Count == 1 ? operatorList.SelectedItems[0].Tag : null;
        }

        private static void ShowMessage(Phrase text)
        {
            RENBELIXMessageBox.Show(LanguageController.GetTranslatedPhrase(text), -1, DialogResult.OK);
        }

        /// <summary>
        /// Adds the operator entered. A new operator's password expires as the other operators' do.
        /// </summary>
        private void AddOperator(object sender, EventArgs e)
        {
            string userName = userNameBox.Text.Trim();
            if (userName.Length == 0 || passwordBox.Text.Length == 0)
            {
                ShowMessage(Phrase.PleaseCheckUserNamePassword);
            }
            else if (Convert.ToInt32(DLSProDatabase.Scalar("SELECT COUNT(*) FROM Operators WHERE UserName = @p0", userName)) > 0)
            {
                ShowMessage(Phrase.OperatorExists);
            }
            else
            {
                // INSERT ... SELECT FROM Roles takes the RoleID of the role named in @p3. The new
                // operator's PasswordExpires and PasswordExpiryDays are the highest among normal
                // users, or 0 and 90 when there are none. For example, with normal users at 30 and
                // 60 days, the new operator gets 60.
                DLSProDatabase.Execute("INSERT INTO Operators (UserName, PasswordHash, RoleID, PasswordChanged, PasswordExpires, PasswordExpiryDays) " +
                    "SELECT @p0, @p1, RoleID, @p2, (SELECT IFNULL(MAX(PasswordExpires), 0) FROM Operators WHERE UserType = @p4), " +
                    "(SELECT IFNULL(MAX(PasswordExpiryDays), 90) FROM Operators WHERE UserType = @p4) FROM Roles WHERE Name = @p3",
                    userName, PasswordHash.Create(passwordBox.Text), DateTime.Now, roleBox.SelectedItem, (int)UserType.NormalUser);
                userNameBox.Clear();
                passwordBox.Clear();
                ShowOperators();
            }
        }

        /// <summary>
        /// Runs the statement on the selected operator (@p0, with value as @p1), and lists the
        /// operators again; with notCurrent set, not on the operator who is logged in.
        /// </summary>
        private void ChangeOperator(bool notCurrent, string sql, object value)
        {
            object id = SelectedID();
            // The logged-in operator is found by comparing the row's user name with
            // LocalUserIdentity, ignoring case. With no operator selected, neither branch runs and
            // nothing happens.
            if (id != null && notCurrent && string.Equals(operatorList.SelectedItems[0].Text, Authen.GetInstance.LocalUserIdentity, StringComparison.OrdinalIgnoreCase))
            {
                ShowMessage(Phrase.CannotChangeCurrentOperator);
            }
            else if (id != null)
            {
                // value is bound as @p1 even when the statement does not use it; null goes in as
                // DBNull.
                DLSProDatabase.Execute(sql, id, value);
                ShowOperators();
            }
        }

        private void ResetPassword(object sender, EventArgs e)
        {
            object id = SelectedID();
            if (id != null && passwordBox.Text.Length == 0)
            {
                ShowMessage(Phrase.STRING_ENTER_PASSWORD);
            }
            else if (id != null)
            {
                // The Tag unboxes straight to long because Query yields INTEGER columns as long.
                // The list is not refreshed, since it shows no password.
                Authen.SetPassword((long)id, passwordBox.Text);
                passwordBox.Clear();
            }
        }
    }
}
