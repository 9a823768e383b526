using System;
using System.Configuration;
using System.Data;
using System.Linq;
using System.Threading;
using Renvenor.BRAVEBEX.AppSecurity.SecurityEntities;
using Renvenor.BRAVEBEX.Common;
using Renvenor.BRAVEBEX.RENBELIX.DLSPRONET.DAL;
using Renvenor.BRAVEBEX.ViewOptions;
using RENVENOR.BRAVEBEX.RENBELIX.DLSPRONET.GUI.DLSMDIHost;

namespace Renvenor.BRAVEBEX.AppSecurity.Auth
{
    public enum AuthenMode
    {
        Server
    }

    public enum AuthenticationType
    {
        Application,
        Windows
    }

    /// <summary>
    /// Authentication of operators. In the stand-alone, single-process installation the
    /// authentication service runs inside the program, over the operators and sessions tables of
    /// the database. A session lapses unless it is kept alive: OnSessionIsAboutTimeOut is raised
    /// when nine tenths of SessionTimeout have passed, OnSessionTimeOut when all of it has. While
    /// an operator is logged in the database is checked again every ServerCheckInterval:
    /// OnASServerOffline is raised when it stops answering, OnASServerOfflineRestore when it answers again.
    /// </summary>
    public class Authen
    {
        private static readonly Authen instance = new Authen();
        private readonly object sessionLock = new object();
        private Timer sessionTimer;
        private Timer serverCheckTimer;
        private bool aboutToTimeOut;

        /// <summary>
        /// Milliseconds between two checks of the database while an operator is logged in.
        /// </summary>
        internal const int ServerCheckInterval = 3000;

        /// <summary>
        /// How long a session lasts without KeepSessionAlive.
        /// </summary>
        internal static TimeSpan SessionTimeout = TimeSpan.FromMinutes(20);

        public static Authen GetInstance
        {
            get { return instance; }
        }

        public event EventHandler OnSessionIsAboutTimeOut;
        public event EventHandler OnSessionTimeOut;
        public event EventHandler OnASServerOffline;
        public event EventHandler OnASServerOfflineRestore;
        public event EventHandler OnUserLogin;
        public event EventHandler OnUserLogout;

        /// <summary>
        /// True when the database behind the service cannot be opened.
        /// </summary>
        public bool ASServerOffline { get; private set; }

        public bool IsAuthenticated { get; private set; }

        public string LocalUserIdentity { get; private set; }

        public string SessionID { get; private set; }

        public int UserLanguageID { get; private set; }

        /// <summary>
        /// Time left until the logged-in operator's password expires; TimeSpan.MaxValue when it never does.
        /// </summary>
        public TimeSpan UserPasswordExpirySpan { get; private set; }

        public AuthenticationType GetAuthenticationType
        {
            get { return AuthenticationType.Application; }
        }

        public void Initialize(AuthenMode mode)
        {
            ASServerOffline = !ServerAnswers();
        }

        /// <summary>
        /// True when the database behind the service can be opened and read.
        /// </summary>
        private static bool ServerAnswers()
        {
            try
            {
                DLSProDatabase.Scalar("SELECT COUNT(*) FROM Operators");
                return true;
            }
            catch (Exception ex)
            {
                Log.Error("msg='authentication database cannot be opened'", ex);
                return false;
            }
        }

        /// <summary>
        /// Checks the database again and raises OnASServerOffline or OnASServerOfflineRestore once
        /// when its state changes; the next check is armed when this one has finished.
        /// </summary>
        private void ServerCheckTick(object state)
        {
            bool offline = !ServerAnswers();
            EventHandler changed = null;
            lock (sessionLock)
            {
                if (SessionID == null)
                {
                    return;
                }
                if (offline != ASServerOffline)
                {
                    ASServerOffline = offline;
                    changed = offline ? OnASServerOffline : OnASServerOfflineRestore;
                }
                serverCheckTimer.Change(ServerCheckInterval, Timeout.Infinite);
            }
            changed?.Invoke(this, EventArgs.Empty);
        }

        public string GetAuthServerName()
        {
            return Environment.MachineName;
        }

        #region Login and logout

        /// <summary>
        /// Checks the installation's hardware key, the operator's password, lock and password
        /// expiry, and on success opens a session.
        /// </summary>
        public AuthenticationResult Login(string userName, string password)
        {
            if (!HardwareKeyMatches())
            {
                return AuthenticationResult.HashNotOK;
            }
            DataRow op = FindOperator(userName);
            AuthenticationResult result = Check(op, password);
            if (result == AuthenticationResult.Success && PasswordExpiry(op) <= TimeSpan.Zero)
            {
                result = AuthenticationResult.Expired;
            }
            if (result == AuthenticationResult.Success)
            {
                OpenSession(op);
            }
            return result;
        }

        /// <summary>
        /// True when the name and password belong to an operator who is not locked; opens no session.
        /// </summary>
        public bool Authenticate(string userName, string password)
        {
            return Check(FindOperator(userName), password) == AuthenticationResult.Success;
        }

        /// <summary>
        /// Logs in the operator named as the current system account, when there is one and it is not locked.
        /// </summary>
        public bool WindowsAuthenticate()
        {
            DataRow op = FindOperator(Environment.UserName);
            if (op == null || Convert.ToBoolean(op["Locked"]) || !HardwareKeyMatches())
            {
                return false;
            }
            OpenSession(op);
            return true;
        }

        /// <summary>
        /// Changes the operator's password and logs in with it. A new password that is empty, or
        /// that the operator has used before, is refused.
        /// </summary>
        public AuthenticationResult LoginWithNewPassword(string userName, string oldPassword, string newPassword)
        {
            DataRow op = FindOperator(userName);
            AuthenticationResult result = Check(op, oldPassword);
            if (result != AuthenticationResult.Success)
            {
                return result;
            }
            if (string.IsNullOrEmpty(newPassword))
            {
                return AuthenticationResult.passwordPolicyEnforced;
            }
            if (DLSProDatabase.Query("SELECT PasswordHash FROM PasswordHistory WHERE OperatorID = @p0", op["OperatorID"]).Rows
                .Cast<DataRow>().Select(r => (string)r[0]).Concat(new[] { (string)op["PasswordHash"] })
                .Any(hash => PasswordHash.Matches(newPassword, hash)))
            {
                return AuthenticationResult.PasswordInUse;
            }
            SetPassword((long)op["OperatorID"], newPassword);
            if (IsAuthenticated && string.Equals(LocalUserIdentity, (string)op["UserName"], StringComparison.OrdinalIgnoreCase))
            {
                UserPasswordExpirySpan = PasswordExpiry(FindOperator(userName));
                return AuthenticationResult.SuccessFul;
            }
            return Login(userName, newPassword);
        }

        /// <summary>
        /// Gives the operator a new password, keeping the old one in the history, and restarts its expiry.
        /// </summary>
        public static void SetPassword(long operatorID, string password)
        {
            DLSProDatabase.Execute("INSERT INTO PasswordHistory (OperatorID, PasswordHash) SELECT OperatorID, PasswordHash FROM Operators WHERE OperatorID = @p0; " +
                "UPDATE Operators SET PasswordHash = @p1, PasswordChanged = @p2 WHERE OperatorID = @p0", operatorID, PasswordHash.Create(password), DateTime.Now);
        }

        public void Logout()
        {
            if (EndSession())
            {
                OnUserLogout?.Invoke(this, EventArgs.Empty);
            }
        }

        private static DataRow FindOperator(string userName)
        {
            DataTable table = DLSProDatabase.Query("SELECT * FROM Operators WHERE UserName = @p0", userName ?? "");
            return table.Rows.Count == 0 ? null : table.Rows[0];
        }

        private static AuthenticationResult Check(DataRow op, string password)
        {
            if (op == null || !PasswordHash.Matches(password, (string)op["PasswordHash"]))
            {
                return AuthenticationResult.Invalid;
            }
            return Convert.ToBoolean(op["Locked"]) ? AuthenticationResult.Locked : AuthenticationResult.Success;
        }

        private static TimeSpan PasswordExpiry(DataRow op)
        {
            if (!Convert.ToBoolean(op["PasswordExpires"]))
            {
                return TimeSpan.MaxValue;
            }
            return Convert.ToDateTime(op["PasswordChanged"]).AddDays(Convert.ToInt32(op["PasswordExpiryDays"])) - DateTime.Now;
        }

        /// <summary>
        /// The config's HardwareKey must be this machine's key, except in an enterprise installation.
        /// The key is read from the config file as the installer left it, not from the settings
        /// loaded at start.
        /// </summary>
        private static bool HardwareKeyMatches()
        {
            if ("enterprise".Equals(ConfigurationManager.AppSettings["InstallationType"], StringComparison.OrdinalIgnoreCase))
            {
                return true;
            }
            ExeConfigurationFileMap map = new ExeConfigurationFileMap { ExeConfigFilename = AppDomain.CurrentDomain.SetupInformation.ConfigurationFile };
            KeyValueConfigurationElement configKey = ConfigurationManager.OpenMappedExeConfiguration(map, ConfigurationUserLevel.None).AppSettings.Settings["HardwareKey"];
            return configKey != null && !string.IsNullOrEmpty(configKey.Value) && configKey.Value == HardwareKey.GetHardwareKey();
        }

        #endregion

        #region Sessions

        private void OpenSession(DataRow op)
        {
            EndSession();
            string id = Guid.NewGuid().ToString();
            DLSProDatabase.Execute("INSERT INTO Sessions (SessionID, OperatorID, MachineName, LoginTime, LastSeen) VALUES (@p0, @p1, @p2, @p3, @p3)",
                id, op["OperatorID"], Environment.MachineName, DateTime.Now);
            LocalUserIdentity = (string)op["UserName"];
            UserLanguageID = Convert.ToInt32(op["LanguageID"]);
            UserPasswordExpirySpan = PasswordExpiry(op);
            SessionID = id;
            IsAuthenticated = true;
            KeepSessionAlive();
            lock (sessionLock)
            {
                if (serverCheckTimer == null)
                {
                    serverCheckTimer = new Timer(ServerCheckTick);
                }
                serverCheckTimer.Change(ServerCheckInterval, Timeout.Infinite);
            }
            OnUserLogin?.Invoke(this, EventArgs.Empty);
        }

        /// <summary>
        /// Ends this process's session; false when there was none.
        /// </summary>
        private bool EndSession()
        {
            lock (sessionLock)
            {
                if (SessionID == null)
                {
                    return false;
                }
                sessionTimer?.Change(Timeout.Infinite, Timeout.Infinite);
                serverCheckTimer?.Change(Timeout.Infinite, Timeout.Infinite);
                DLSProDatabase.Execute("DELETE FROM Sessions WHERE SessionID = @p0", SessionID);
                SessionID = null;
                IsAuthenticated = false;
                return true;
            }
        }

        /// <summary>
        /// Starts the session's time again.
        /// </summary>
        public void KeepSessionAlive()
        {
            lock (sessionLock)
            {
                if (SessionID == null)
                {
                    return;
                }
                DLSProDatabase.Execute("UPDATE Sessions SET LastSeen = @p0 WHERE SessionID = @p1", DateTime.Now, SessionID);
                aboutToTimeOut = false;
                if (sessionTimer == null)
                {
                    sessionTimer = new Timer(SessionTimerTick);
                }
                sessionTimer.Change(TimeSpan.FromTicks(SessionTimeout.Ticks * 9 / 10), Timeout.InfiniteTimeSpan);
            }
        }

        private void SessionTimerTick(object state)
        {
            bool lapsed;
            lock (sessionLock)
            {
                if (SessionID == null)
                {
                    return;
                }
                lapsed = aboutToTimeOut;
                aboutToTimeOut = true;
                sessionTimer.Change(TimeSpan.FromTicks(SessionTimeout.Ticks / 10), Timeout.InfiniteTimeSpan);
            }
            if (lapsed)
            {
                Logout();
            }
            (lapsed ? OnSessionTimeOut : OnSessionIsAboutTimeOut)?.Invoke(this, EventArgs.Empty);
        }

        /// <summary>
        /// The open sessions of every operator; sessions not kept alive within SessionTimeout
        /// (a program that ended without logging out) are dropped first.
        /// </summary>
        public UserLoginInfo[] GetOnlineUsers()
        {
            DLSProDatabase.Execute("DELETE FROM Sessions WHERE LastSeen < @p0", DateTime.Now - SessionTimeout);
            return DLSProDatabase.Query("SELECT s.SessionID, o.UserName, s.MachineName, s.LoginTime, o.UserType FROM Sessions s " +
                "JOIN Operators o ON o.OperatorID = s.OperatorID ORDER BY s.LoginTime").Rows.Cast<DataRow>()
                .Select(r => new UserLoginInfo
                {
                    SessionID = (string)r[0],
                    UserName = (string)r[1],
                    MachineName = (string)r[2],
                    LoginTime = Convert.ToDateTime(r[3]),
                    UserCategory = (UserType)Convert.ToInt32(r[4])
                }).ToArray();
        }

        /// <summary>
        /// The logged-in operator as a principal; it also loads the operator's role into OperatorRoleHelper.
        /// </summary>
        public RENBELIXPrincipal GetRENBELIXPrincipal()
        {
            OperatorRoleHelper.InitByName(LocalUserIdentity);
            object role = DLSProDatabase.Scalar("SELECT r.Name FROM Operators o JOIN Roles r ON r.RoleID = o.RoleID WHERE o.UserName = @p0", LocalUserIdentity ?? "");
            return new RENBELIXPrincipal(LocalUserIdentity, role as string, UserLanguageID);
        }

        #endregion

        #region Licensed features

        /// <summary>
        /// Asks the licence server whether the feature is licensed; false when the feature is not enabled here.
        /// </summary>
        public bool IsFeatureLicensed(string feature, bool enabled)
        {
            return enabled && LicenseServerStub.LicenseServer.IsFeatureLicensed(feature);
        }

        /// <summary>
        /// The licence's expiry date from the licence server; null when there is none.
        /// </summary>
        public DateTime? GetFeatureExpiryDate(string feature, bool enabled)
        {
            return enabled ? LicenseServerStub.LicenseServer.GetFeatureExpiryDate(feature) : null;
        }

        #endregion
    }
}
