using System;
using System.Data;
using Renvenor.BRAVEBEX.AppSecurity.Auth;
using Renvenor.BRAVEBEX.Common;
using Renvenor.BRAVEBEX.RENBELIX.DLSPRONET.DAL;
using Renvenor.BRAVEBEX.RENBELIX.DLSPRONET.DAL.DLSPRODataFactory.StrongTypedDataSet;
using Renvenor.BRAVEBEX.Stubs.PanelStandIn;

namespace Renvenor.BRAVEBEX.ViewOptions.ViewCommunicationsStatus
{
    /// <summary>
    /// The states of a communication job (CommunicationJobStatus.CurrentState). Below Completed a
    /// job is still active.
    /// </summary>
    public enum CommunicationJobState
    {
        Queued = 1,
        Connecting = 2,
        Communicating = 3,
        Disconnecting = 4,
        Completed = 6,
        Failed = 7
    }

    /// <summary>
    /// The communication jobs kept in the database: queues a job for the panels' worker, records
    /// each change of state and raises communicationsChanged after each.
    /// </summary>
    public class ViewCommunicationsStatusManager
    {
        public delegate void CommunicationsChanged();

        private static readonly ViewCommunicationsStatusManager instance = new ViewCommunicationsStatusManager();

        /// <summary>
        /// Raised, on the worker's thread, when a job is queued or changes state.
        /// </summary>
        public event CommunicationsChanged communicationsChanged;

        private ViewCommunicationsStatusManager()
        {
            try
            {
                // The panels' worker runs inside the program, so no job left unfinished by an
                // earlier run is still being worked: each ends as failed.
                DLSProDatabase.Execute("UPDATE CommunicationJobs SET CurrentState = @p0, ExceptionHappened = 1, Message = @p1 WHERE CurrentState < @p2",
                    (int)CommunicationJobState.Failed, "Interrupted: the program closed", (int)CommunicationJobState.Completed);
            }
            catch (Exception ex)
            {
                Log.Error("Ending the communication jobs of an earlier run", ex);
            }
        }

        public static ViewCommunicationsStatusManager Instance
        {
            get { return instance; }
        }

        /// <summary>
        /// True while any job has not reached an end state.
        /// </summary>
        public static bool IsAnyCommActive
        {
            get { return Convert.ToInt32(DLSProDatabase.Scalar("SELECT COUNT(*) FROM CommunicationJobs WHERE CurrentState < @p0", (int)CommunicationJobState.Completed)) > 0; }
        }

        /// <summary>
        /// Every job with its account, newest first; null when the database cannot be read.
        /// </summary>
        public JobStatusDataSet GetAllAccountStatus()
        {
            try
            {
                JobStatusDataSet jobs = new JobStatusDataSet();
                foreach (DataRow row in DLSProDatabase.Query("SELECT j.JobID, j.AccountID, a.Name, j.UserName, j.JobType, j.CurrentState, j.ExceptionHappened, j.Message, j.Updated " +
                    "FROM CommunicationJobs j JOIN Accounts a ON a.AccountID = j.AccountID ORDER BY j.JobID DESC").Rows)
                {
                    jobs.CommunicationJobStatus.Rows.Add(Convert.ToInt32(row[0]), Convert.ToInt32(row[1]), row[2], row[3], row[4], Convert.ToInt32(row[5]), Convert.ToInt64(row[6]) != 0, row[7], row[8]);
                }
                return jobs;
            }
            catch (Exception ex)
            {
                Log.Error("Reading the communication jobs", ex);
                return null;
            }
        }

        /// <summary>
        /// Queues a job of the given kind (e.g. "Program") for the account, hands it to the panels'
        /// worker and returns its JobID.
        /// </summary>
        public int QueueCommunicationJob(int accountID, string jobType)
        {
            int jobID = Convert.ToInt32(DLSProDatabase.Scalar("INSERT INTO CommunicationJobs (AccountID, UserName, JobType, CurrentState, Created, Updated) VALUES (@p0, @p1, @p2, @p3, @p4, @p4); SELECT last_insert_rowid()",
                accountID, Authen.GetInstance.LocalUserIdentity, jobType, (int)CommunicationJobState.Queued, DateTime.Now));
            RaiseChanged();
            PanelWorker.Take(jobID, accountID);
            return jobID;
        }

        /// <summary>
        /// Records a job's new state (and, at the end, whether it failed and why).
        /// </summary>
        public void SetJobState(int jobID, CommunicationJobState state, bool exceptionHappened, string message)
        {
            DLSProDatabase.Execute("UPDATE CommunicationJobs SET CurrentState = @p1, ExceptionHappened = @p2, Message = @p3, Updated = @p4 WHERE JobID = @p0",
                jobID, (int)state, exceptionHappened, message, DateTime.Now);
            RaiseChanged();
        }

        /// <summary>
        /// Drops every communicationsChanged subscriber.
        /// </summary>
        public void StopNotify()
        {
            communicationsChanged = null;
        }

        private void RaiseChanged()
        {
            CommunicationsChanged handler = communicationsChanged;
            if (handler != null)
            {
                handler();
            }
        }
    }
}
