/*
 * Fills a read-only grid from the status manager's job data set, one row per job, showing the
 * account name, job type, state (cast to CommunicationJobState) and message, with the account ID
 * kept in the row's Tag. The constructor subscribes to communicationsChanged, and Dispose removes
 * that subscription. Each event posts a reload to the control's thread. A double-click passes the
 * row's account ID to openAccountDelegate.
 */
using System;
using System.Windows.Forms;
using Renvenor.BRAVEBEX.Options.Accounts;
using Renvenor.BRAVEBEX.RENBELIX.DLSPRONET.DAL.DLSPRODataFactory.StrongTypedDataSet;
using Renvenor.BRAVEBEX.Translations;
using Renvenor.BRAVEBEX.ViewOptions;
using Renvenor.BRAVEBEX.ViewOptions.ViewAccounts;
using Renvenor.BRAVEBEX.ViewOptions.ViewCommunicationsStatus;
using static Renvenor.BRAVEBEX.Translations.GPL;

namespace Renvenor.BRAVEBEX.Common.GUI.UserControls.Communications
{
    /// <summary>
    /// The communication jobs, newest first, refreshed whenever one is queued or changes state.
    /// A double-click on a job opens its account through openAccountDelegate, unless the account
    /// has been deleted since.
    /// </summary>
    public class CommunicationJobGridControl : UserControl
    {
        /// <summary>
        /// The grid calls it with null for both device and option.
        /// </summary>
        public delegate void OpenAccount(int accountId, ViewAccountDevice device, ViewOption option);

        /// <summary>
        /// Opens an account; the main window sets it.
        /// </summary>
        public static OpenAccount openAccountDelegate;

        internal readonly DataGridView grid = new DataGridView();

        public CommunicationJobGridControl()
        {
            grid.Dock = DockStyle.Fill;
            grid.ReadOnly = true;
            grid.AllowUserToAddRows = grid.AllowUserToDeleteRows = grid.RowHeadersVisible = false;
            grid.SelectionMode = DataGridViewSelectionMode.FullRowSelect;
            grid.AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.Fill;
            foreach (Phrase column in new[] { Phrase.Accounts, Phrase.JobColumn, Phrase.StateColumn, Phrase.Details })
            {
                // Column names are the enum names; header texts are translated once, when the
                // control is made.
                grid.Columns.Add(column.ToString(), LanguageController.GetTranslatedPhrase(column));
            }
            grid.CellDoubleClick += grid_CellDoubleClick;
            Controls.Add(grid);
            // The manager's event holds this control until Dispose unsubscribes it.
            ViewCommunicationsStatusManager.Instance.communicationsChanged += communicationsChanged;
            ShowJobs();
        }

        private void communicationsChanged()
        {
            // BeginInvoke needs a window handle; it also returns without waiting, so the thread
            // raising the event is never held up by the reload.
            if (IsHandleCreated && !IsDisposed)
            {
                BeginInvoke(new MethodInvoker(ShowJobs));
            }
        }

        private void ShowJobs()
        {
            // Rows are cleared before the read, so a null data set leaves the grid empty.
            grid.Rows.Clear();
            JobStatusDataSet jobs = ViewCommunicationsStatusManager.Instance.GetAllAccountStatus();
            if (jobs == null)
            {
                return;
            }
            foreach (JobStatusDataSet.CommunicationJobStatusRow job in jobs.CommunicationJobStatus)
            {
                // Rows.Add returns the new row's index, which is used to set that row's Tag; the
                // double-click handler later unboxes this Tag with an int cast.
                grid.Rows[grid.Rows.Add(job.AccountName, job.JobType, (CommunicationJobState)job.CurrentState, job.Message)].Tag = job.AccountID;
            }
        }

        private void grid_CellDoubleClick(object sender, DataGridViewCellEventArgs e)
        {
            // RowIndex is -1 for a double-click on the column headers.
            if (e.RowIndex >= 0 && openAccountDelegate != null)
            {
                try
                {
                    openAccountDelegate((int)grid.Rows[e.RowIndex].Tag, null, null);
                }
                catch (AccountDoesNotExistException)
                {
                    RENBELIXMessageBox.Show(LanguageController.currentLanguage, Phrase.AccountDoesNotExist, -1, DialogResult.OK);
                }
            }
        }

        protected override void Dispose(bool disposing)
        {
            // Runs on both dispose paths, so the static event never keeps a disposed control.
            ViewCommunicationsStatusManager.Instance.communicationsChanged -= communicationsChanged;
            base.Dispose(disposing);
        }
    }
}
