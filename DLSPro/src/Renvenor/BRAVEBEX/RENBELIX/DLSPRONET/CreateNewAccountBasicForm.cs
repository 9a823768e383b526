/*
 * A modal dialog for a new account. The constructor builds a two-column table of captions and
 * inputs, then lists the account groups with the root group preselected and the supported panel
 * types with the first one selected. OK checks the name and panel type and stores a new account
 * with a single panel of that type through ViewAccountManager. It then closes the dialog and opens
 * the account; a failed save keeps the dialog open.
 */
using System;
using System.Windows.Forms;
using Renvenor.BRAVEBEX.Common;
using Renvenor.BRAVEBEX.Common.GUI;
using Renvenor.BRAVEBEX.Devices;
using Renvenor.BRAVEBEX.Translations;
using Renvenor.BRAVEBEX.ViewOptions.ViewAccounts;
using static Renvenor.BRAVEBEX.Translations.GPL;

namespace Renvenor.BRAVEBEX.RENBELIX.DLSPRONET
{
    /// <summary>
    /// File > New account: the account's name, group and panel type. OK saves the account and
    /// opens it.
    /// </summary>
    public class CreateNewAccountBasicForm : RENBELIXBaseForm
    {
        internal readonly TextBox accountName = new TextBox { Width = 220 };
        internal readonly ComboBox group = new ComboBox { DropDownStyle = ComboBoxStyle.DropDownList, Width = 220 };
        internal readonly ComboBox panelType = new ComboBox { DropDownStyle = ComboBoxStyle.DropDownList, Width = 220 };
        internal readonly Button okButton = new Button();

        public CreateNewAccountBasicForm()
        {
            Text = LanguageController.GetTranslatedPhrase(Phrase.NewAccountMenu);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = MinimizeBox = ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterParent;
            AutoSize = true;
            AutoSizeMode = AutoSizeMode.GrowAndShrink;
            TableLayoutPanel layout = new TableLayoutPanel { ColumnCount = 2, AutoSize = true, Padding = new Padding(10) };
            // With two columns the table places cells left to right, so each AddRow call fills one
            // row: caption in column 0, input in column 1, rows 0 to 2.
            AddRow(layout, Phrase.AccountName, accountName);
            AddRow(layout, Phrase.AccountGroup, group);
            AddRow(layout, Phrase.PanelType, panelType);
            okButton.Text = LanguageController.GetTranslatedPhrase(Phrase.BTN_OK);
            okButton.Click += okButton_Click;
            // Only Cancel carries a DialogResult that closes the form by itself; OK closes it only
            // when its handler sets DialogResult after a successful save.
            Button cancelButton = new Button { Text = LanguageController.GetTranslatedPhrase(Phrase.BTN_CANCEL), DialogResult = DialogResult.Cancel };
            FlowLayoutPanel buttons = new FlowLayoutPanel { AutoSize = true, Anchor = AnchorStyles.Right };
            buttons.Controls.AddRange(new Control[] { okButton, cancelButton });
            layout.Controls.Add(buttons, 1, 3);
            Controls.Add(layout);
            // Enter clicks OK and Escape clicks Cancel.
            AcceptButton = okButton;
            CancelButton = cancelButton;

            foreach (ViewAccountGroup g in ViewAccountGroupManager.GetGroups())
            {
                group.Items.Add(g);
                if (g.GroupID == ViewAccountGroupManager.RootGroupID)
                {
                    group.SelectedItem = g;
                }
            }
            // Items are Device objects, in the file-name order DeviceManager returns them, shown
            // by their text.
            panelType.Items.AddRange(new DeviceManager().GetSupportedDevices().ToArray());
            if (panelType.Items.Count > 0)
            {
                // With no supported panel nothing is selected, and OK then refuses to save.
                panelType.SelectedIndex = 0;
            }
        }

        private static void AddRow(TableLayoutPanel layout, Phrase caption, Control control)
        {
            layout.Controls.Add(new Label { Text = LanguageController.GetTranslatedPhrase(caption), AutoSize = true, Anchor = AnchorStyles.Left });
            layout.Controls.Add(control);
        }

        /// <summary>
        /// Refuses an empty name; otherwise stores the account with its panel and opens it.
        /// </summary>
        private void okButton_Click(object sender, EventArgs e)
        {
            // Trimming makes a name of spaces count as empty and stores the name without
            // surrounding blanks.
            string name = accountName.Text.Trim();
            if (name.Length == 0 || panelType.SelectedItem == null)
            {
                RENBELIXMessageBox.Show(LanguageController.GetTranslatedPhrase(Phrase.ValidationErrorRequired), -1, DialogResult.OK);
                return;
            }
            ViewAccount account = new ViewAccount { AccountName = name, GroupID = ((ViewAccountGroup)group.SelectedItem).GroupID };
            account.AccountDevices.Add(new ViewAccountDevice((Device)panelType.SelectedItem, account));
            try
            {
                ViewAccountManager.GetInstance().AddAccount(account);
            }
            catch (Exception ex)
            {
                // The error is logged and shown, and the dialog stays open with the entries so the
                // save can be retried.
                Log.Error("Adding the account " + name, ex);
                RENBELIXMessageBox.Show(LanguageController.GetTranslatedPhrase(Phrase.CANNOTSAVEDATA) + "\n" + ex.Message, -1, DialogResult.OK);
                return;
            }
            DialogResult = DialogResult.OK;
            accountController.OpenAccountForm(account.AccountID, null, null);
        }
    }
}
