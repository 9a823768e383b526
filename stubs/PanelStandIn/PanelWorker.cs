// Stand-in for the alarm panels that communication jobs reach through the MCPH service. It is
// compiled into the program (DLSPro.csproj) and works each queued job in a thread of its own.
using System;
using System.Threading;
using Renvenor.BRAVEBEX.Common;
using Renvenor.BRAVEBEX.ViewOptions.ViewAccounts;
using Renvenor.BRAVEBEX.ViewOptions.ViewCommunicationsStatus;

namespace Renvenor.BRAVEBEX.Stubs.PanelStandIn
{
    /// <summary>
    /// Moves a queued job through Connecting, Communicating and Disconnecting to Completed, a step
    /// every StepMilliseconds. A job whose account has no panel (or no longer exists) ends Failed
    /// with ExceptionHappened.
    /// </summary>
    public static class PanelWorker
    {
        public const int StepMilliseconds = 300;

        public static void Take(int jobID, int accountID)
        {
            // A foreground thread, so a closing program lets the job reach its end state.
            new Thread(() => Run(jobID, accountID)).Start();
        }

        private static void Run(int jobID, int accountID)
        {
            ViewCommunicationsStatusManager jobs = ViewCommunicationsStatusManager.Instance;
            try
            {
                Step(jobs, jobID, CommunicationJobState.Connecting);
                if (ViewAccountManager.GetInstance().GetAccount(accountID).AccountDevices.Count == 0)
                {
                    throw new InvalidOperationException("No panel answered: the account has no panel");
                }
                Step(jobs, jobID, CommunicationJobState.Communicating);
                Step(jobs, jobID, CommunicationJobState.Disconnecting);
                Thread.Sleep(StepMilliseconds);
                jobs.SetJobState(jobID, CommunicationJobState.Completed, false, null);
            }
            catch (Exception ex)
            {
                Log.Error("Communication job " + jobID + " failed", ex);
                jobs.SetJobState(jobID, CommunicationJobState.Failed, true, ex.Message);
            }
        }

        private static void Step(ViewCommunicationsStatusManager jobs, int jobID, CommunicationJobState state)
        {
            Thread.Sleep(StepMilliseconds);
            jobs.SetJobState(jobID, state, false, null);
        }
    }
}
