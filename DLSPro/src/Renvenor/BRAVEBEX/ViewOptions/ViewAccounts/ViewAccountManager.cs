using System;
using System.Collections.Generic;
using System.Data;
using Mono.Data.Sqlite;
using Renvenor.BRAVEBEX.AppSecurity.Auth;
using Renvenor.BRAVEBEX.Common;
using Renvenor.BRAVEBEX.Devices;
using Renvenor.BRAVEBEX.Options.Accounts;
using Renvenor.BRAVEBEX.RENBELIX.DLSPRONET.DAL;
using Renvenor.BRAVEBEX.ViewOptions.ViewCommunicationsStatus;

namespace Renvenor.BRAVEBEX.ViewOptions.ViewAccounts
{
    /// <summary>
    /// The accounts in the database: adding, reading, opening and closing, the recycle bin, and
    /// the lookup data shared by every operator.
    /// </summary>
    public class ViewAccountManager
    {
        private const string AccountColumns = "SELECT AccountID, Name, GroupID, Created, Modified, CreatedBy, ModifiedBy, Revision, OpenedBy FROM Accounts ";
        private static readonly ViewAccountManager instance = new ViewAccountManager();

        /// <summary>
        /// Raised when an account is added, opened, closed, deleted, restored or purged.
        /// </summary>
        public event EventHandler AccountsChanged;

        public static ViewAccountManager GetInstance()
        {
            return instance;
        }

        private static string CurrentUser
        {
            get { return Authen.GetInstance.LocalUserIdentity; }
        }

        #region Accounts

        /// <summary>
        /// Stores a new account with its contacts and panels, gives it its AccountID and returns it.
        /// </summary>
        public int AddAccount(ViewAccount account)
        {
            using (SqliteConnection connection = DLSProDatabase.Open())
            using (SqliteTransaction transaction = connection.BeginTransaction())
            {
                account.AccountID = Convert.ToInt32(DLSProDatabase.Command(connection, "INSERT INTO Accounts (Name, GroupID, Created, Modified, CreatedBy, ModifiedBy) VALUES (@p0, @p1, @p2, @p2, @p3, @p3); SELECT last_insert_rowid()",
                    account.AccountName, account.GroupID, DateTime.Now, CurrentUser).ExecuteScalar());
                foreach (Contactor contact in account.Contacts)
                {
                    DLSProDatabase.Command(connection, "INSERT INTO AccountContacts (AccountID, CustomerAccountName) VALUES (@p0, @p1)", account.AccountID, contact.CustomerAccountName).ExecuteNonQuery();
                }
                foreach (ViewAccountDevice device in account.AccountDevices)
                {
                    DLSProDatabase.Command(connection, "INSERT INTO AccountDevices (AccountID, DeviceType, DeviceVersion, DeviceVariant) VALUES (@p0, @p1, @p2, @p3)",
                        account.AccountID, device.Device.DeviceType, device.Device.DeviceVersion, device.Device.DeviceVariant).ExecuteNonQuery();
                }
                transaction.Commit();
            }
            OnAccountsChanged();
            return account.AccountID;
        }

        /// <summary>
        /// The account with its contacts and panels; throws AccountDoesNotExistException when there
        /// is none outside the recycle bin.
        /// </summary>
        public ViewAccount GetAccount(int accountID)
        {
            return ReadAccount(GetAccountRow("AccountID", accountID));
        }

        public ViewAccount GetAccount(string accountName)
        {
            return ReadAccount(GetAccountRow("Name", accountName));
        }

        /// <summary>
        /// What the recent lists show of an account. The account is active unless another
        /// operator has it open, in which case it is locked; no backup of a single account is kept.
        /// </summary>
        public void GetAccountInformation(int accountID, out string name, out int deviceTypeID, out DateTime created, out DateTime lastSave,
            out string createdBy, out string modifiedBy, out bool isActive, out bool isLocked, out DateTime backUpDate, out byte revision)
        {
            DataRow row = GetAccountRow("AccountID", accountID);
            ViewAccount account = ReadAccount(row);
            name = account.AccountName;
            deviceTypeID = account.AccountDevices.Count == 0 ? 0 : account.AccountDevices[0].ViewDevice.DeviceTypeID;
            created = (DateTime)row["Created"];
            lastSave = (DateTime)row["Modified"];
            createdBy = row["CreatedBy"] as string;
            modifiedBy = row["ModifiedBy"] as string;
            string openedBy = row["OpenedBy"] as string;
            isLocked = openedBy != null && openedBy != CurrentUser;
            isActive = !isLocked;
            backUpDate = DateTime.MinValue;
            revision = Convert.ToByte(row["Revision"]);
        }

        /// <summary>
        /// The accounts outside the recycle bin (AccountID, Name, GroupID, ... OpenedBy).
        /// </summary>
        public DataTable GetAccountsList()
        {
            return DLSProDatabase.Query(AccountColumns + "WHERE Deleted = 0 ORDER BY Name");
        }

        /// <summary>
        /// The accounts open now, with the operator who opened each.
        /// </summary>
        public DataTable GetOpenAccountsList()
        {
            return DLSProDatabase.Query(AccountColumns + "WHERE Deleted = 0 AND OpenedBy IS NOT NULL ORDER BY Name");
        }

        /// <summary>
        /// Marks the account open by the current operator, or closed.
        /// </summary>
        public void SetAccountOpen(int accountID, bool open)
        {
            DLSProDatabase.Execute("UPDATE Accounts SET OpenedBy = @p1 WHERE AccountID = @p0", accountID, open ? CurrentUser ?? "" : null);
            OnAccountsChanged();
        }

        #endregion

        #region Recycle bin

        /// <summary>
        /// The accounts in the recycle bin.
        /// </summary>
        public DataTable GetDeletedAccountsList()
        {
            return DLSProDatabase.Query(AccountColumns + "WHERE Deleted = 1 ORDER BY Name");
        }

        /// <summary>
        /// Moves the account to the recycle bin.
        /// </summary>
        public void DeleteAccount(int accountID)
        {
            ChangeDeleted(accountID, 0, 1);
        }

        /// <summary>
        /// Takes the account back out of the recycle bin.
        /// </summary>
        public void RestoreAccount(int accountID)
        {
            ChangeDeleted(accountID, 1, 0);
        }

        /// <summary>
        /// Removes an account in the recycle bin for good, with everything kept about it.
        /// </summary>
        public void PurgeAccount(int accountID)
        {
            if (Convert.ToInt32(DLSProDatabase.Scalar("SELECT COUNT(*) FROM Accounts WHERE AccountID = @p0 AND Deleted = 1", accountID)) == 0)
            {
                throw new AccountDoesNotExistException(accountID.ToString());
            }
            DLSProDatabase.Execute("DELETE FROM RecentAccounts WHERE AccountID = @p0; DELETE FROM AccountContacts WHERE AccountID = @p0; DELETE FROM AccountDevices WHERE AccountID = @p0; " +
                "DELETE FROM CommunicationJobs WHERE AccountID = @p0; DELETE FROM Accounts WHERE AccountID = @p0", accountID);
            OnAccountsChanged();
        }

        private void ChangeDeleted(int accountID, int from, int to)
        {
            if (DLSProDatabase.Execute("UPDATE Accounts SET Deleted = @p2, OpenedBy = NULL WHERE AccountID = @p0 AND Deleted = @p1", accountID, from, to) == 0)
            {
                throw new AccountDoesNotExistException(accountID.ToString());
            }
            OnAccountsChanged();
        }

        #endregion

        #region Lookup data

        /// <summary>
        /// The value stored under the name; isEmpty is true when none or an empty one is stored
        /// (an options page saves "" for "no value").
        /// </summary>
        public void RetrieveLookupData(string name, out string value, out bool isEmpty)
        {
            DataTable rows = DLSProDatabase.Query("SELECT Value FROM LookupData WHERE Name = @p0", name);
            value = rows.Rows.Count == 0 ? null : rows.Rows[0][0] as string;
            isEmpty = string.IsNullOrEmpty(value);
        }

        public void InsertUpdateLookupData(string name, string value)
        {
            DLSProDatabase.Execute("INSERT OR REPLACE INTO LookupData (Name, Value) VALUES (@p0, @p1)", name, value);
        }

        #endregion

        /// <summary>
        /// Usage figures for the analytics add-on: the number of accounts, groups and
        /// communication jobs.
        /// </summary>
        public Dictionary<string, int> RetrieveAnalyticsData()
        {
            Dictionary<string, int> data = new Dictionary<string, int>();
            foreach (string table in new string[] { "Accounts", "AccountGroups", "CommunicationJobs" })
            {
                data[table] = Convert.ToInt32(DLSProDatabase.Scalar("SELECT COUNT(*) FROM " + table));
            }
            return data;
        }

        /// <summary>
        /// Drops every AccountsChanged subscriber (the program is closing).
        /// </summary>
        public void UnregisterEvents()
        {
            AccountsChanged = null;
        }

        /// <summary>
        /// Stops the communication status notifications.
        /// </summary>
        public static void StopAllCommunicationStatusNotify()
        {
            ViewCommunicationsStatusManager.Instance.StopNotify();
        }

        private static DataRow GetAccountRow(string column, object value)
        {
            DataTable rows = DLSProDatabase.Query(AccountColumns + "WHERE Deleted = 0 AND " + column + " = @p0", value);
            if (rows.Rows.Count == 0)
            {
                throw new AccountDoesNotExistException(value.ToString());
            }
            return rows.Rows[0];
        }

        private static ViewAccount ReadAccount(DataRow row)
        {
            ViewAccount account = new ViewAccount { AccountID = Convert.ToInt32(row["AccountID"]), AccountName = (string)row["Name"], GroupID = Convert.ToInt32(row["GroupID"]) };
            foreach (DataRow contact in DLSProDatabase.Query("SELECT CustomerAccountName FROM AccountContacts WHERE AccountID = @p0", account.AccountID).Rows)
            {
                account.Contacts.Add(new Contactor { CustomerAccountName = contact[0] as string });
            }
            List<Device> supported = new DeviceManager().GetSupportedDevices();
            foreach (DataRow deviceRow in DLSProDatabase.Query("SELECT DeviceType, DeviceVersion, DeviceVariant FROM AccountDevices WHERE AccountID = @p0 ORDER BY DeviceID", account.AccountID).Rows)
            {
                Device device = supported.Find(s => s.DeviceType == (string)deviceRow[0] && s.DeviceVersion == (string)deviceRow[1] && s.DeviceVariant == (string)deviceRow[2]);
                if (device != null)
                {
                    account.AccountDevices.Add(new ViewAccountDevice(device, account));
                }
            }
            return account;
        }

        private void OnAccountsChanged()
        {
            EventHandler handler = AccountsChanged;
            if (handler != null)
            {
                handler(this, EventArgs.Empty);
            }
        }
    }
}
