/*
 * The operator types or browses to a path, then Import reads the whole file, trims each line and
 * adds one account for each non-blank line. Each line that fails is logged and counted without
 * stopping the rest. If the file cannot be read, a message box shows the error. The result label
 * shows both counts either way.
 */
using System;
using System.IO;
using System.Windows.Forms;
using Renvenor.BRAVEBEX.Common;
using Renvenor.BRAVEBEX.Common.GUI;
using Renvenor.BRAVEBEX.Options.Accounts;
using Renvenor.BRAVEBEX.Translations;
using Renvenor.BRAVEBEX.ViewOptions.ViewAccounts;
using static Renvenor.BRAVEBEX.Translations.GPL;

namespace Renvenor.BRAVEBEX.RENBELIX.DLSProNet.Plugins.StartPagePanels.AdminTools
{
    /// <summary>
    /// Imports the accounts of a DLS 2002 account export file: a text file with one account name a
    /// line. Each account is added to the root group with a contact of the same name, as the
    /// auto-detect account is; blank lines are skipped.
    /// </summary>
    public class RENBELIXImportUtilityWizard : UserControl
    {
        internal readonly TextBox fileName = new TextBox { Width = 300 };
        internal readonly Button import = new Button { AutoSize = true };
        internal readonly Label result = new Label { AutoSize = true };

        public RENBELIXImportUtilityWizard()
        {
            Button browse = new Button { AutoSize = true, Text = LanguageController.GetTranslatedPhrase(Phrase.Browse) };
            import.Text = LanguageController.GetTranslatedPhrase(Phrase.Import2002Database);
            FlowLayoutPanel panel = new FlowLayoutPanel { Dock = DockStyle.Fill };
            panel.Controls.AddRange(new Control[] { fileName, browse, import, result });
            // The path box and Browse share the first row; Import and the result label wrap to the
            // next.
            panel.SetFlowBreak(browse, true);
            Controls.Add(panel);
            browse.Click += new EventHandler(browse_Click);
            import.Click += new EventHandler(import_Click);
        }

        private void browse_Click(object sender, EventArgs e)
        {
            using (OpenFileDialog dialog = new OpenFileDialog())
            {
                // A cancelled dialog leaves the typed path unchanged.
                if (dialog.ShowDialog(this) == DialogResult.OK)
                {
                    fileName.Text = dialog.FileName;
                }
            }
        }

        private void import_Click(object sender, EventArgs e)
        {
            int imported = 0, failed = 0;
            try
            {
                // The whole file is read before the loop, so an empty path or a missing file
                // throws here. The outer catch handles it, and the counts stay 0 and 0.
                foreach (string line in File.ReadAllLines(fileName.Text))
                {
                    // "  Smith  " becomes "Smith"; a line of only spaces becomes empty and is
                    // skipped.
                    string name = line.Trim();
                    if (name.Length == 0)
                    {
                        continue;
                    }
                    // A per-line catch lets the import go on: with five names where one fails, the
                    // label reports 4 imported and 1 failed.
                    try
                    {
                        ViewAccount account = new ViewAccount { AccountName = name };
                        account.Contacts.Add(new Contactor { CustomerAccountName = name });
                        ViewAccountManager.GetInstance().AddAccount(account);
                        imported++;
                    }
                    catch (Exception ex)
                    {
                        Log.Error("Importing the DLS 2002 account " + name, ex);
                        failed++;
                    }
                }
            }
            catch (Exception ex)
            {
                Log.Error("Reading the DLS 2002 account file", ex);
                RENBELIXMessageBox.Show(ex.Message, -1, DialogResult.OK);
            }
            // Runs after a read error too, so the label always shows the last attempt.
            result.Text = LanguageController.GetTranslatedPhrase(Phrase.ImportedAccountsFormat, imported.ToString(), failed.ToString());
        }
    }
}
