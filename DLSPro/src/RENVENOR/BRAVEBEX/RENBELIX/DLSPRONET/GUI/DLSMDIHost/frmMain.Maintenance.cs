/*
 * Handles the main form's maintenance menus. It opens modal dialogs for database backup, installed
 * updates, operator permissions and the RRI configuration, which is loaded by type name at
 * runtime. The RRI management screen is instead opened through the form's mdiManager. The help
 * menu enables or hides the update items based on the operator role and on whether any
 * communication is active. A helper checks for the SQLite utility and database files.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Renvenor.BRAVEBEX.Common.GUI;
using DevComponents.DotNetBar;
using System.Drawing;
using Renvenor.BRAVEBEX.RENBELIX.DLSPRONET.GUI.StartPage.startPageController;
using RENVENOR.BRAVEBEX.RENBELIX.DLSPRONET.GUI.DLSMDIHost;
using Renvenor.BRAVEBEX.RENBELIX.DLSProNet.Plugins.StartPagePanels;
using System.IO;
using Renvenor.BRAVEBEX.RENBELIX.DLSPRONET.GUI.Controllers.WizardController;
using Renvenor.BRAVEBEX.RENBELIX.DLSPRONET.GUI.UserControls;
using Renvenor.BRAVEBEX.Flash;
using Renvenor.BRAVEBEX.RENBELIX.DLSPRONET.DAL.DLSPRODataFactory.StrongTypedDataSet;
using static Renvenor.BRAVEBEX.Translations.GPL;

namespace RENVENOR.BRAVEBEX.RENBELIX.DLSPRONET.GUI.DLSMDIHost
{
    public partial class frmMain : RENBELIXBaseForm
    {
        // Method to check if SQLite Database is available in "Database" folder
        private bool SQLiteDbExists()
        {
            // True only when the utility exists in the working directory or ..\Database, and the
            // database exists in one of two locations. All paths are resolved against the current
            // working directory.
            return ((File.Exists("SQLiteUtil.exe") || File.Exists("..\\Database\\SQLiteUtil.exe")) &&
                    (File.Exists("..\\Database\\SQLite\\dlspronet.db") || File.Exists("..\\..\\..\\..\\..\\Databases\\DLSPRONET\\dlspronet.db")));
        }

        #region Salient
        private void backupDatabaseToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Shown modally, with the caption copied from the menu item's text.
            Form frmOps = new BackupOptions();
            frmOps.Text = backupDatabaseToolStripMenuItem.Text;
            frmOps.Icon = this.Icon;
            frmOps.ShowDialog();
        }

        private void helpToolStripMenuItem_DropDownOpening(object sender, EventArgs e)
        {
            // With maintenance enabled, the update items stay visible but are disabled while any
            // communication is active. Without it, they are hidden.
            if (Renvenor.BRAVEBEX.ViewOptions.OperatorRoleHelper.SystemMaintenance == Renvenor.BRAVEBEX.ViewOptions.OperatorRoleStates.ENABLED)
            {
                manuallyInstallUpdateToolStripMenuItem.Enabled = !Renvenor.BRAVEBEX.ViewOptions.ViewCommunicationsStatus.ViewCommunicationsStatusManager.IsAnyCommActive;
                checkForUpdatesToolStripMenuItem.Enabled = !Renvenor.BRAVEBEX.ViewOptions.ViewCommunicationsStatus.ViewCommunicationsStatusManager.IsAnyCommActive;
            }
            else
            {
                manuallyInstallUpdateToolStripMenuItem.Visible = false;
                checkForUpdatesToolStripMenuItem.Visible = false;
            }
        }

        private void showInstalledUpdatesToolStripMenuItem_Click(object sender, EventArgs e)
        {
            InstalledUpdatesForm frmInstalledUpdates = new InstalledUpdatesForm();
            frmInstalledUpdates.Icon = this.Icon;
            // Shown modally without an owner form, unlike the operator permissions dialog.
            frmInstalledUpdates.ShowDialog();
        }

        private void dLSOperatorMaintenanceToolStripMenuItem_Click(object sender, EventArgs e)
        {
            Renvenor.BRAVEBEX.RENBELIX.DLSPRONET.GUI.OperatorPermissions.OperatorPermissionForm frmOps = new Renvenor.BRAVEBEX.RENBELIX.DLSPRONET.GUI.OperatorPermissions.OperatorPermissionForm();
            frmOps.Icon = this.Icon;
            frmOps.Text = dLSOperatorMaintenanceToolStripMenuItem.Text;
            frmOps.ShowDialog(this);
        }

        private static bool IsAutoDetectPanel(Renvenor.BRAVEBEX.Common.Device vd)
		{
			return vd.BasePhraseID == 11580;
		}

        private void configurationToolStripMenuItem_Click(object sender, EventArgs e)
        {
            try
            {
                // Resolved by assembly-qualified name at runtime. If the type can't be found,
                // GetType returns null and CreateInstance throws, which the catch below reports.
                Type t = Type.GetType("Renvenor.BRAVEBEX.RENBELIX.DLSPRONET.GUI.RRIManagement.RRIConfig,Renvenor.BRAVEBEX.RENBELIX.DLSPRONET.GUI.RRIManagement");
                Form frmRRIManagement = (Form)Activator.CreateInstance(t);
                frmRRIManagement.ShowDialog(this);
            }
            catch (System.Exception ex)
            {
                // Any failure from loading, construction or the dialog itself is shown as a plain
                // message box.
                MessageBox.Show(ex.Message);
            }
        }


        private void remoteRoutineInspectionManagementToolStripMenuItem_Click(object sender, EventArgs e)
        {
            try
            {
                Form frmRRIManagement = new Renvenor.BRAVEBEX.RENBELIX.DLSPRONET.GUI.RRIManagement.RRIManagement();
                // A new instance is created on each click and handed to mdiManager rather than
                // shown as a dialog.
                this.mdiManager.ActivateMdiChild(frmRRIManagement, true);
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }

        }
        #endregion Salient

        /// <summary>
        /// Static, so its value is shared by every frmMain instance; it starts empty.
        /// </summary>
        private static string pclinkPortChangeNotificationPhrase = string.Empty;
        /// <summary>
        /// Static map from string keys to Phrase objects; it starts null.
        /// </summary>
        private static Dictionary<string, Phrase> _dotNetBarStringKeys = null;
        /// <summary>
        /// Signature for parameterless callbacks that return nothing.
        /// </summary>
        public delegate void guiChange();
    }
}
