/*
 * Keeps a ListBox of the account groups from ViewAccountGroupManager and a name box, with Add,
 * Rename and Delete buttons that each call one manager method. Each button goes through AddButton,
 * which checks the inputs that button needs, runs the change, reports any exception and then reads
 * the whole group list again. Picking a group copies its text into the name box, where it is
 * edited to become the new name.
 */
using System;
using System.Windows.Forms;
using Renvenor.BRAVEBEX.Common;
using Renvenor.BRAVEBEX.Common.GUI;
using Renvenor.BRAVEBEX.Translations;
using Renvenor.BRAVEBEX.ViewOptions.ViewAccounts;
using static Renvenor.BRAVEBEX.Translations.GPL;

namespace Renvenor.BRAVEBEX.RENBELIX.DLSPRONET.GUI.Controllers.WizardController
{
    /// <summary>
    /// Account group maintenance: lists the account groups; adds a group under the root group,
    /// renames or deletes the group picked. The name box holds the new name.
    /// </summary>
    public class AccountGroupMaintenanceWizard : RENBELIXBaseForm
    {
        internal readonly ListBox groups = new ListBox { Dock = DockStyle.Fill };
        internal readonly TextBox groupName = new TextBox { Dock = DockStyle.Bottom };
        internal readonly Button addButton = new Button(), renameButton = new Button(), deleteButton = new Button();
        private readonly ViewAccountGroupManager manager = new ViewAccountGroupManager();

        public AccountGroupMaintenanceWizard()
        {
            Text = LanguageController.GetTranslatedPhrase(Phrase.AccountGroupMaintenance);
            StartPosition = FormStartPosition.CenterParent;
            FlowLayoutPanel buttons = new FlowLayoutPanel { Dock = DockStyle.Bottom, AutoSize = true };
            AddButton(buttons, addButton, Phrase.phr_Add, delegate
            {
                // Every added group goes directly under the root group. The name is trimmed, so
                // surrounding spaces are not stored.
                ViewAccountGroup group = new ViewAccountGroup { ParentID = ViewAccountGroupManager.RootGroupID, GroupName = groupName.Text.Trim() };
                manager.CreateGroup(ref group);
            });
            AddButton(buttons, renameButton, Phrase.phr_Rename, delegate { manager.RenameGroup((ViewAccountGroup)groups.SelectedItem, groupName.Text.Trim()); });
            AddButton(buttons, deleteButton, Phrase.phr_Remove, delegate { manager.DeleteGroup((ViewAccountGroup)groups.SelectedItem); });
            groups.SelectedIndexChanged += delegate { groupName.Text = groups.SelectedItem == null ? "" : groups.SelectedItem.ToString(); };
            // The Fill list is added first because docking is laid out from the last-added
            // control. The buttons take the very bottom, the name box sits above them, and the
            // list fills what remains.
            Controls.Add(groups);
            Controls.Add(groupName);
            Controls.Add(buttons);
            ShowGroups();
        }

        /// <summary>
        /// A button that does its change and lists the groups again; an empty name, no group picked
        /// or a refused change (a name in use, the root group) gives a message.
        /// </summary>
        private void AddButton(FlowLayoutPanel buttons, Button button, Phrase caption, Action change)
        {
            button.Text = LanguageController.GetTranslatedPhrase(caption);
            button.Click += delegate
            {
                // The check depends on which button this is: Add needs a name, Delete needs a
                // picked group, and Rename needs both. For example, Delete with an empty name box
                // and a group picked passes.
                if ((button != deleteButton && groupName.Text.Trim().Length == 0) || (button != addButton && groups.SelectedItem == null))
                {
                    RENBELIXMessageBox.Show(LanguageController.GetTranslatedPhrase(Phrase.ValidationErrorRequired), -1, DialogResult.OK);
                    return;
                }
                try
                {
                    change();
                }
                catch (Exception ex)
                {
                    Log.Error("Account group maintenance", ex);
                    RENBELIXMessageBox.Show(LanguageController.GetTranslatedPhrase(Phrase.CANNOTSAVEDATA) + "\n" + ex.Message, -1, DialogResult.OK);
                }
                // This runs after a failure too, so the list shows what the manager holds now.
                ShowGroups();
            };
            buttons.Controls.Add(button);
        }

        private void ShowGroups()
        {
            groups.Items.Clear();
            groups.Items.AddRange(ViewAccountGroupManager.GetGroups().ToArray());
        }
    }
}
