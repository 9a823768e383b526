using System;
using Renvenor.BRAVEBEX.RENBELIX.DLSPRONET.GUI.OperatorPermissions;
using Renvenor.BRAVEBEX.Common.GUI;
using Renvenor.BRAVEBEX.ViewOptions.ViewCommunicationsStatus;

namespace RENVENOR.BRAVEBEX.RENBELIX.DLSPRONET.GUI.DLSMDIHost
{
    public partial class frmMain : RENBELIXBaseForm
    {
        /// <summary>
        /// Shows which communication device serves which account, and lets it be changed.
        /// </summary>
        private void communicationsRoutingTableToolStripMenuItem_Click(object sender, EventArgs e)
        {
            CommunicationsRoutingTableForm routingTable = new CommunicationsRoutingTableForm();
            routingTable.Icon = this.Icon;
            routingTable.ShowDialog(this);
        }

        /// <summary>
        /// Lets the operator who is logged in change their own password.
        /// </summary>
        private void editCurrentUserToolStripMenuItem_Click(object sender, EventArgs e)
        {
            ChangePasswordForm changePassword = new ChangePasswordForm();
            changePassword.Icon = this.Icon;
            changePassword.ShowDialog(this);
        }

        /// <summary>
        /// As the Help menu does for updates, the items whose work cannot start while a panel
        /// communication is active (the modem manager, backup and restore, PC-Link auto detect) are
        /// enabled only while none is.
        /// </summary>
        private void toolsToolStripMenuItem_DropDownOpening(object sender, EventArgs e)
        {
            bool communicating = ViewCommunicationsStatusManager.IsAnyCommActive;
            configurePCLinkToolStripMenuItem.Enabled = !communicating;
            backupDatabaseToolStripMenuItem.Enabled = !communicating;
            pCLINKAutoDetectPanelToolStripMenuItem.Enabled = !communicating;
        }

        /// <summary>
        /// The translation test button sits on the debug toolbar, which this window never shows.
        /// </summary>
        private void toolStripButton5_Click(object sender, EventArgs e)
        {
        }
    }
}
