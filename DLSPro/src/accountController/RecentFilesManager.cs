using System;
using System.Collections.Generic;
using System.Data;
using Renvenor.BRAVEBEX.AppSecurity.Auth;
using Renvenor.BRAVEBEX.RENBELIX.DLSPRONET.DAL;

namespace accountController
{
    /// <summary>
    /// The accounts the current operator opened lately, most recent first, kept in the database.
    /// </summary>
    public class RecentFilesManager
    {
        /// <summary>
        /// How many accounts the list keeps.
        /// </summary>
        public const int MaxRecentAccounts = 10;

        private static readonly RecentFilesManager instance = new RecentFilesManager();

        private RecentFilesManager()
        {
            RecentAccounts = new List<int>();
        }

        public static RecentFilesManager GetInstance()
        {
            return instance;
        }

        /// <summary>
        /// The account ids as last read by UpdateRecentFiles, most recent first.
        /// </summary>
        public List<int> RecentAccounts { get; private set; }

        private static string UserName
        {
            get { return Authen.GetInstance.LocalUserIdentity ?? ""; }
        }

        /// <summary>
        /// Puts the account at the top of the operator's list.
        /// </summary>
        public void AddOpenedAccount(int accountID)
        {
            // REPLACE gives the row a new rowid, the highest, so the order follows the last opening.
            DLSProDatabase.Execute("INSERT OR REPLACE INTO RecentAccounts (UserName, AccountID, Opened) VALUES (@p0, @p1, @p2)", UserName, accountID, DateTime.Now);
            UpdateRecentFiles();
        }

        /// <summary>
        /// Re-reads the list from the database, leaving out accounts in the recycle bin.
        /// </summary>
        public void UpdateRecentFiles()
        {
            List<int> accounts = new List<int>();
            foreach (DataRow row in DLSProDatabase.Query("SELECT r.AccountID FROM RecentAccounts r JOIN Accounts a ON a.AccountID = r.AccountID " +
                "WHERE r.UserName = @p0 AND a.Deleted = 0 ORDER BY r.rowid DESC LIMIT @p1", UserName, MaxRecentAccounts).Rows)
            {
                accounts.Add(Convert.ToInt32(row[0]));
            }
            RecentAccounts = accounts;
        }
    }
}
