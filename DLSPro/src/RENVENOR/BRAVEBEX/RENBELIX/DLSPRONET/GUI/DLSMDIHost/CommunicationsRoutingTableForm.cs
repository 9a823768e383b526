/*
 * Loads every account not marked deleted, together with its routed device, into one table and
 * binds it to a two-column grid. The device column is a combo box of the MCPH communication
 * devices. After loading, AcceptChanges marks every row unchanged, so on OK only rows the operator
 * edited are written back, each as a delete or an insert-or-replace.
 */
using System;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using Renvenor.BRAVEBEX.Common.GUI;
using Renvenor.BRAVEBEX.Common.MCPHServiceConfiguration;
using Renvenor.BRAVEBEX.Communications.MCPH;
using Renvenor.BRAVEBEX.RENBELIX.DLSPRONET.DAL;
using Renvenor.BRAVEBEX.Translations;
using static Renvenor.BRAVEBEX.Translations.GPL;

namespace RENVENOR.BRAVEBEX.RENBELIX.DLSPRONET.GUI.DLSMDIHost
{
    /// <summary>
    /// The communications routing table: for each account, the communication device of the MCPH
    /// service that serves it (none: any device). OK stores the changes in the database.
    /// </summary>
    public class CommunicationsRoutingTableForm : RENBELIXBaseForm
    {
        /// <summary>
        /// The left join keeps accounts that have no route, and IFNULL turns their missing device
        /// into '', which matches the combo box's blank entry.
        /// </summary>
        private readonly DataTable routes = DLSProDatabase.Query("SELECT a.AccountID, a.Name, IFNULL(r.CommDevice, '') AS CommDevice FROM Accounts a " +
            "LEFT JOIN CommunicationRouting r ON r.AccountID = a.AccountID WHERE a.Deleted = 0 ORDER BY a.Name");
        private readonly DataGridView grid;

        public CommunicationsRoutingTableForm()
        {
            Text = LanguageController.GetTranslatedPhrase(Phrase.MDI_ConfigManagerRouting);
            Size = new Size(520, 420);
            StartPosition = FormStartPosition.CenterParent;
            MinimizeBox = MaximizeBox = ShowInTaskbar = false;
            // From here on, a row the operator changes counts as modified.
            routes.AcceptChanges();

            DataGridViewComboBoxColumn device = new DataGridViewComboBoxColumn
            {
                HeaderText = LanguageController.GetTranslatedPhrase(Phrase.CommunicationDevice),
                DataPropertyName = "CommDevice",
                Name = "CommDevice",
                AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill
            };
            // The blank first entry stands for no device.
            device.Items.Add("");
            try
            {
                // The ROOT wrapper is stripped from the settings XML before it is deserialized.
                CMCPHService service = MCPHConfig.DeserializeFromString(MCPHController.GetInstance().ReadSettings().Replace("<ROOT>", "").Replace("</ROOT>", ""));
                foreach (MCPHComm comm in service.m_mcphCommList.AllTypes)
                {
                    device.Items.Add(comm.m_strCommDeviceName);
                }
            }
            catch (Exception ex)
            {
                GUIHelpers.LogException(ex, "Reading the MCPH settings for the communications routing table");
                // After a failure the combo box still holds the blank entry and the stored
                // devices, so the form stays usable.
                RENBELIXMessageBox.Show(LanguageController.GetTranslatedPhrase(Phrase.UnableToReadMCPHSettings), -1, DialogResult.OK);
            }
            // A device no longer in the MCPH settings still shows where it is stored.
            foreach (DataRow row in routes.Rows)
            {
                // A combo cell whose value is not among its items makes the grid raise a
                // DataError, so every stored device is added if missing.
                if (!device.Items.Contains(row["CommDevice"]))
                {
                    device.Items.Add(row["CommDevice"]);
                }
            }

            // AutoGenerateColumns is off, so AccountID is never shown and only the two columns
            // below appear.
            grid = new DataGridView
            {
                Dock = DockStyle.Fill,
                AutoGenerateColumns = false,
                AllowUserToAddRows = false,
                AllowUserToDeleteRows = false,
                RowHeadersVisible = false
            };
            grid.Columns.Add(new DataGridViewTextBoxColumn { HeaderText = LanguageController.GetTranslatedPhrase(Phrase.Accounts), DataPropertyName = "Name", ReadOnly = true, Width = 220 });
            grid.Columns.Add(device);
            grid.DataSource = routes;

            Button ok = new Button { Text = LanguageController.GetTranslatedPhrase(Phrase.OK) };
            ok.Click += ok_Click;
            Button cancel = new Button { Text = LanguageController.GetTranslatedPhrase(Phrase.Cancel), DialogResult = DialogResult.Cancel };
            FlowLayoutPanel buttons = new FlowLayoutPanel { Dock = DockStyle.Bottom, FlowDirection = FlowDirection.RightToLeft, AutoSize = true };
            buttons.Controls.Add(cancel);
            buttons.Controls.Add(ok);
            AcceptButton = ok;
            CancelButton = cancel;
            Controls.Add(grid);
            Controls.Add(buttons);
        }

        /// <summary>
        /// Stores each changed route; an account set to no device loses its route.
        /// </summary>
        private void ok_Click(object sender, EventArgs e)
        {
            // These two calls commit the cell being edited into its DataRow; without them, that
            // last change would not be marked Modified.
            grid.EndEdit();
            BindingContext[routes].EndCurrentEdit();
            foreach (DataRow row in routes.Rows)
            {
                if (row.RowState != DataRowState.Modified)
                {
                    continue;
                }
                // A DBNull value becomes null through as string and counts as no device.
                string device = row["CommDevice"] as string;
                if (string.IsNullOrEmpty(device))
                {
                    DLSProDatabase.Execute("DELETE FROM CommunicationRouting WHERE AccountID = @p0", row["AccountID"]);
                }
                else
                {
                    // Stores the chosen device against the account's ID.
                    DLSProDatabase.Execute("INSERT OR REPLACE INTO CommunicationRouting (AccountID, CommDevice) VALUES (@p0, @p1)", row["AccountID"], device);
                }
            }
            DialogResult = DialogResult.OK;
        }
    }
}
