/*
 * Builds by hand a typed DataSet of communication jobs. It has one table with fixed columns keyed
 * on JobID, whose rows are created as CommunicationJobStatusRow. The table can therefore be
 * enumerated as typed rows, and each column read through a typed property.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;

namespace Renvenor.BRAVEBEX.RENBELIX.DLSPRONET.DAL.DLSPRODataFactory.StrongTypedDataSet
{
    /// <summary>
    /// Typed DataSet of the communication jobs: one CommunicationJobStatus row per job.
    /// </summary>
    public class JobStatusDataSet : DataSet
    {
        public JobStatusDataSet()
        {
            DataSetName = "JobStatusDataSet";
            Tables.Add(new CommunicationJobStatusDataTable());
        }

        public CommunicationJobStatusDataTable CommunicationJobStatus
        {
            // Found by the name the table passes to its base constructor.
            get { return (CommunicationJobStatusDataTable)Tables["CommunicationJobStatus"]; }
        }

        /// <summary>
        /// The jobs table; enumerating it gives its rows.
        /// </summary>
        public class CommunicationJobStatusDataTable : DataTable, IEnumerable<CommunicationJobStatusRow>
        {
            public CommunicationJobStatusDataTable() : base("CommunicationJobStatus")
            {
                Columns.Add("JobID", typeof(int));
                Columns.Add("AccountID", typeof(int));
                Columns.Add("AccountName", typeof(string));
                Columns.Add("UserName", typeof(string));
                Columns.Add("JobType", typeof(string));
                Columns.Add("CurrentState", typeof(int));
                Columns.Add("ExceptionHappened", typeof(bool));
                Columns.Add("Message", typeof(string));
                Columns.Add("Updated", typeof(DateTime));
                // JobID as the key makes each job a single row: a second row with the same JobID
                // is refused, and Rows.Find can look a job up by it.
                PrimaryKey = new DataColumn[] { Columns["JobID"] };
            }

            protected override Type GetRowType()
            {
                return typeof(CommunicationJobStatusRow);
            }

            /// <summary>
            /// Makes every row the table creates a CommunicationJobStatusRow; without it the cast
            /// in GetEnumerator would fail on plain DataRow objects.
            /// </summary>
            protected override DataRow NewRowFromBuilder(DataRowBuilder builder)
            {
                return new CommunicationJobStatusRow(builder);
            }

            public IEnumerator<CommunicationJobStatusRow> GetEnumerator()
            {
                // Rows come in the order of the Rows collection.
                foreach (DataRow row in Rows)
                {
                    yield return (CommunicationJobStatusRow)row;
                }
            }

            /// <summary>
            /// DataTable itself is not IEnumerable, so this plain form only hands on the typed
            /// enumerator.
            /// </summary>
            IEnumerator IEnumerable.GetEnumerator()
            {
                return GetEnumerator();
            }
        }

        /// <summary>
        /// One communication job: its account, operator, kind, state and outcome.
        /// </summary>
        public class CommunicationJobStatusRow : DataRow
        {
            internal CommunicationJobStatusRow(DataRowBuilder builder) : base(builder)
            {
            }

            /// <summary>
            /// Value-type columns are cast directly and throw on DBNull, while string columns use
            /// as and give null.
            /// </summary>
            public int JobID { get { return (int)this["JobID"]; } }
            public int AccountID { get { return (int)this["AccountID"]; } }
            public string AccountName { get { return this["AccountName"] as string; } }
            public string UserName { get { return this["UserName"] as string; } }
            public string JobType { get { return this["JobType"] as string; } }
            public int CurrentState { get { return (int)this["CurrentState"]; } }
            public bool ExceptionHappened { get { return (bool)this["ExceptionHappened"]; } }
            public string Message { get { return this["Message"] as string; } }
            public DateTime Updated { get { return (DateTime)this["Updated"]; } }
        }
    }
}
