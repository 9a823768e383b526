/*
 * Reads a config switch and, when it is on, subscribes to the communications status manager's
 * change event and starts a background worker that fetches every account's job status. Each later
 * change event reruns that worker if it is idle, guarded by a shared lock. The worker matches the
 * fresh JobStatusDataSet against the set kept from its previous run, pairing rows by JobID, then
 * keeps the fresh set for the next comparison. All state is static and shared by every caller, and
 * Stop detaches the handler only if Start had enabled notifications.
 */
using System;
using Renvenor.BRAVEBEX.RENBELIX.DLSPRONET.DAL.DLSPRODataFactory.StrongTypedDataSet;
using System.ComponentModel;
using Renvenor.BRAVEBEX.ViewOptions.ViewCommunicationsStatus;
using Renvenor.BRAVEBEX.AppSecurity.Auth;
using System.Configuration;

namespace RENVENOR.BRAVEBEX.RENBELIX.DLSPRONET.GUI.DLSMDIHost
{
    public class CommunicationsStatusNotificationManager
    {
        /// <summary>
        /// Created and first run by Start, then reused for each refresh triggered by a change
        /// event.
        /// </summary>
        private static BackgroundWorker bgwGetData;
        private static string thisUser;
        private static bool notificationsEnabled = false;
        /// <summary>
        /// Null until the first non-null fetch, which is only stored as the baseline with no
        /// comparison made.
        /// </summary>
        private static JobStatusDataSet previousCommsDataSet;
        /// <summary>
        /// Makes the IsBusy check and the RunWorkerAsync call one step across concurrent change
        /// events.
        /// </summary>
        private static object locker = new object();
        public static void Stop()
        {
            if (notificationsEnabled)
            {
                ViewCommunicationsStatusManager.Instance.communicationsChanged -= new ViewCommunicationsStatusManager.CommunicationsChanged(Instance_communicationsChanged);
            }
        }
        public static void Start()
        {
            try
            {
                // A missing key leaves notifications disabled, and so does a value other than
                // "true" or "false", on which bool.Parse throws FormatException.
                if (ConfigurationManager.AppSettings["ShowCommsNotfications"] != null)
                {
                    notificationsEnabled = bool.Parse(ConfigurationManager.AppSettings["ShowCommsNotfications"]);
                }
            }
            catch (ArgumentNullException)
            {
                return;
            }
            catch (FormatException)
            {
                return;
            }

            // Returning here skips the subscription, so Stop has nothing to remove.
            if (!notificationsEnabled)
                return;

            ViewCommunicationsStatusManager.Instance.communicationsChanged += new ViewCommunicationsStatusManager.CommunicationsChanged(Instance_communicationsChanged);
            bgwGetData = new BackgroundWorker();
            bgwGetData.DoWork += new DoWorkEventHandler(bgwGetData_DoWork);
            bgwGetData.RunWorkerAsync();
            GetThisUser();
        }
        private static void GetThisUser()
        {
            try
            {
                // Any exception from the lookup is swallowed, leaving thisUser at its earlier
                // value, null on the first call.
                thisUser = Authen.GetInstance.LocalUserIdentity;
            }
            catch
            {

            }
        }
        private static void bgwGetData_DoWork(object sender, DoWorkEventArgs e)
        {
            // Get the latest data
            JobStatusDataSet latestCommsDataSet = ViewCommunicationsStatusManager.Instance.GetAllAccountStatus();
            // A null fetch leaves the baseline untouched, so the next run compares against the
            // older set.
            if (latestCommsDataSet == null)
                return;
            if (previousCommsDataSet == null)
            {
                previousCommsDataSet = latestCommsDataSet;
                return;
            }

            // Check for changes

            foreach (JobStatusDataSet.CommunicationJobStatusRow latestCommrow in latestCommsDataSet.CommunicationJobStatus)
            {
                bool jobIdExisted=false;

                foreach (JobStatusDataSet.CommunicationJobStatusRow previousCommrow in previousCommsDataSet.CommunicationJobStatus)
                {
                    // Rows pair only on equal JobID; a latest row with no earlier match keeps
                    // jobIdExisted false. Example: JobID 7 with CurrentState 2 in both sets breaks
                    // out at the equal-state check below.
                    if (latestCommrow.JobID == previousCommrow.JobID)
                    {
                        jobIdExisted = true;

                        // The same job, so now see what outcome we need
                        if (latestCommrow.CurrentState == previousCommrow.CurrentState)
                            break;

                        // State has changed, so check the new state

                        if (latestCommrow.CurrentState == (int)CommunicationJobState.Failed || latestCommrow.CurrentState == (int)CommunicationJobState.Completed)
                        {
                            if (latestCommrow.ExceptionHappened)
                            {
                                break;
                            }
                            else
                            {
                                break;
                            }
                        }

                        if (latestCommrow.CurrentState == 4 || latestCommrow.CurrentState == 5 || latestCommrow.CurrentState == 8)
                        {
                            break; // Nothing to do
                        }
                        break;
                    }

                }
            }

            // Set the latest to the previous
            previousCommsDataSet = latestCommsDataSet;
        }

        private static void Instance_communicationsChanged()
        {
            lock (locker)
            {
                try
                {
                    // A change that arrives while a fetch is running is dropped, not queued, since
                    // RunWorkerAsync throws InvalidOperationException on a busy worker.
                    if (!bgwGetData.IsBusy)
                        bgwGetData.RunWorkerAsync();
                }
                catch (Exception ex)
                {
                    // Errors here are logged, not rethrown, so the event source never sees them.
                    Renvenor.BRAVEBEX.Common.Log.Error(ex.ToString());
                }
            }
        }
    }
}
