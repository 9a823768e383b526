/*
 * Exercises the shared Authen instance, covering login results, password changes, session timeout
 * and the events raised when the database goes offline, plus operator roles, preferences and the
 * setup installer. Each test points the database at a file inside a temp folder that does not
 * exist yet, so the first access has to create it along with the admin operator that the tests log
 * in as. The constructor writes this machine's hardware key into the test config through
 * SetAppSetting. Dispose logs out and blanks the key, so no session or key carries into later
 * tests. Tests that change static state, such as the timeout, event handlers or the database file,
 * put it back in finally.
 */
using System;
using System.Collections;
using System.Configuration.Install;
using System.IO;
using System.Reflection;
using System.Threading;
using System.Xml;
using Renvenor.BRAVEBEX.AppSecurity.Auth;
using Renvenor.BRAVEBEX.Common;
using Renvenor.BRAVEBEX.RENBELIX.DLSPRONET.DAL;
using Renvenor.BRAVEBEX.RENBELIX.DLSPRONET.GUI.DLSPronetStartup;
using Renvenor.BRAVEBEX.ViewOptions;
using RENVENOR.BRAVEBEX.RENBELIX.DLSPRONET.GUI.DLSMDIHost;
using Xunit;

namespace DLSPro.Tests
{
    /// <summary>
    /// Login and the rest of Authen as the login dialog and the main window call them, each test
    /// on a fresh database in a folder that does not exist yet, with this machine's key in the config.
    /// </summary>
    public class AuthTests : IDisposable
    {
        private readonly string folder = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString());
        /// <summary>
        /// GetInstance is a property giving one shared object to every test, which is why Dispose
        /// must log out.
        /// </summary>
        private readonly Authen auth = Authen.GetInstance;

        public AuthTests()
        {
            // Neither the folder nor its "SQLite" subfolder exists yet.
            DLSProDatabase.DatabasePath = Path.Combine(folder, "SQLite", "dlspronet.db");
            // OtherMachinesKeyIsHashNotOK changes this setting after construction and gets a
            // different result, so the key is read from the config when login happens.
            SetAppSetting("HardwareKey", HardwareKey.GetHardwareKey());
        }

        public void Dispose()
        {
            auth.Logout();
            SetAppSetting("HardwareKey", "");
            // A test that never opens the database, such as the installer test, leaves the folder
            // uncreated.
            if (Directory.Exists(folder))
            {
                Directory.Delete(folder, true);
            }
        }

        /// <summary>
        /// Changes a setting in the tests' config file.
        /// </summary>
        internal static void SetAppSetting(string key, string value)
        {
            // This is the config file of the running test domain, and the whole file is rewritten
            // on disk.
            string file = AppDomain.CurrentDomain.SetupInformation.ConfigurationFile;
            XmlDocument document = new XmlDocument();
            document.Load(file);
            ((XmlElement)document.SelectSingleNode("/configuration/appSettings/add[@key='" + key + "']")).SetAttribute("value", value);
            // The change stays in the file for later tests, which is why Dispose blanks the key
            // again.
            document.Save(file);
        }

        [Fact]
        public void DefaultAdminLogsInOnlineUntilLogout()
        {
            auth.Initialize(AuthenMode.Server);
            Assert.False(auth.ASServerOffline);
            // The name is typed "Admin", yet the identity comes back as "admin", so user names are
            // matched without case and reported in lower case.
            Assert.Equal(AuthenticationResult.Success, auth.Login("Admin", "1234"));
            Assert.Equal("admin", auth.LocalUserIdentity);
            // Password expiry has not been enabled in this test, so the span is unlimited.
            Assert.Equal(TimeSpan.MaxValue, auth.UserPasswordExpirySpan);
            Assert.Contains(auth.GetOnlineUsers(), u => u.SessionID == auth.SessionID && u.UserName == "admin");
            auth.Logout();
            // Logging out removes the session from the online users as well as clearing
            // IsAuthenticated.
            Assert.Empty(auth.GetOnlineUsers());
            Assert.False(auth.IsAuthenticated);
        }

        [Fact]
        public void WrongPasswordIsInvalid()
        {
            // A wrong password and an unknown user give the same Invalid result.
            Assert.Equal(AuthenticationResult.Invalid, auth.Login("admin", "4321"));
            Assert.Equal(AuthenticationResult.Invalid, auth.Login("nobody", "1234"));
        }

        [Fact]
        public void LockedOperatorIsRefused()
        {
            // The lock is set directly in the Operators table, with @p0 bound to the first extra
            // argument.
            DLSProDatabase.Execute("UPDATE Operators SET Locked = 1 WHERE UserName = @p0", "admin");
            Assert.Equal(AuthenticationResult.Locked, auth.Login("admin", "1234"));
        }

        [Fact]
        public void ExpiredPasswordIsRefused()
        {
            // Passwords expire after 90 days and were changed 91 days ago, so they are one day
            // past expiry.
            LoginTests.PasswordsChangedDaysAgo(91);
            Assert.Equal(AuthenticationResult.Expired, auth.Login("admin", "1234"));
        }

        [Fact]
        public void OtherMachinesKeyIsHashNotOK()
        {
            // Any key that differs from this machine's key fails the check.
            SetAppSetting("HardwareKey", "0123");
            Assert.Equal(AuthenticationResult.HashNotOK, auth.Login("admin", "1234"));
        }

        [Fact]
        public void NewPasswordMustDifferFromOldOnes()
        {
            Assert.Equal(AuthenticationResult.PasswordInUse, auth.LoginWithNewPassword("admin", "1234", "1234"));
            Assert.Equal(AuthenticationResult.SuccessFul, auth.LoginWithNewPassword("admin", "1234", "5678"));
            Assert.Equal(AuthenticationResult.Invalid, auth.Login("admin", "1234"));
            // 1234 is no longer the current password, yet it is still refused, so earlier
            // passwords are kept and compared too.
            Assert.Equal(AuthenticationResult.PasswordInUse, auth.LoginWithNewPassword("admin", "5678", "1234"));
        }

        [Fact]
        public void SessionNotKeptAliveTimesOut()
        {
            // The timeout is static, so it is saved here and restored in finally for the other
            // tests.
            TimeSpan timeout = Authen.SessionTimeout;
            // With a 400 ms timeout and a 1000 ms sleep, the warning and then the timeout both
            // fire with nothing keeping the session alive. Appending to one string records their
            // order.
            Authen.SessionTimeout = TimeSpan.FromMilliseconds(400);
            string events = "";
            EventHandler about = (s, e) => events += "about ";
            EventHandler lapsed = (s, e) => events += "lapsed";
            auth.OnSessionIsAboutTimeOut += about;
            auth.OnSessionTimeOut += lapsed;
            try
            {
                auth.Login("admin", "1234");
                Thread.Sleep(1000);
                Assert.Equal("about lapsed", events);
                // The timeout also ends the authentication, not only the events.
                Assert.False(auth.IsAuthenticated);
            }
            finally
            {
                auth.OnSessionIsAboutTimeOut -= about;
                auth.OnSessionTimeOut -= lapsed;
                Authen.SessionTimeout = timeout;
            }
        }

        [Fact]
        public void DatabaseGoingAwayAndComingBackIsToldOnceEach()
        {
            string events = "";
            EventHandler offline = (s, e) => events += "offline ";
            EventHandler restored = (s, e) => events += "restored";
            auth.OnASServerOffline += offline;
            auth.OnASServerOfflineRestore += restored;
            string db = DLSProDatabase.DatabasePath;
            try
            {
                auth.Login("admin", "1234");
                File.Move(db, db + ".away");
                // Moving the real file away and writing text at the same path makes opening fail
                // while the path still exists.
                File.WriteAllText(db, "not a database");
                // Waiting two and a half check intervals lets at least two checks run in each
                // phase. The expected "offline " shows the event is raised once, however many
                // checks fail.
                Thread.Sleep(Authen.ServerCheckInterval * 5 / 2);
                Assert.True(auth.ASServerOffline);
                Assert.Equal("offline ", events);
                File.Delete(db);
                File.Move(db + ".away", db);
                Thread.Sleep(Authen.ServerCheckInterval * 5 / 2);
                Assert.False(auth.ASServerOffline);
                Assert.Equal("offline restored", events);
            }
            finally
            {
                auth.OnASServerOffline -= offline;
                auth.OnASServerOfflineRestore -= restored;
                // If an assertion failed mid-test, the real database is put back here so Dispose
                // deletes the right files.
                if (File.Exists(db + ".away"))
                {
                    File.Delete(db);
                    File.Move(db + ".away", db);
                }
            }
        }

        [Fact]
        public void RolesGrantAdministratorsAllOthersTheirPermissions()
        {
            // The operator is inserted directly with RoleID 2 and a hash from PasswordHash.Create.
            DLSProDatabase.Execute("INSERT INTO Operators (UserName, PasswordHash, RoleID, PasswordChanged) VALUES (@p0, @p1, 2, @p2)",
                "op", PasswordHash.Create("x"), DateTime.Now);
            // InitByName loads the operator's role states into OperatorRoleHelper's static
            // properties, so each call replaces the previous operator's states.
            OperatorRoleHelper.InitByName("op");
            Assert.Equal(OperatorRoleStates.Enabled, OperatorRoleHelper.PackageDLS);
            Assert.Equal(OperatorRoleStates.Disabled, OperatorRoleHelper.AdminFunctions);
            OperatorRoleHelper.InitByName("admin");
            Assert.Equal(OperatorRoleStates.ADMINISTRATION, OperatorRoleHelper.AdminFunctions);
        }

        [Fact]
        public void PreferencesArePerOperatorOverMachineWide()
        {
            // A value set for "admin" and a machine-wide value (no operator given) are kept apart.
            // Admin reads its own value and "op" falls back to the machine-wide one.
            Preference.Set("mainFormWidth", 800, "admin");
            Preference.Set("mainFormWidth", 640);
            Assert.Equal(800, Preference.Get("mainFormWidth", typeof(int), "admin"));
            Assert.Equal(640, Preference.Get("mainFormWidth", typeof(int), "op"));
            Preference.ResetAll();
            // ResetAll clears the per-operator value too, so Get returns null.
            Assert.Null(Preference.Get("mainFormWidth", typeof(int), "admin"));
        }

        [Fact]
        public void InstallerWritesHardwareKeyAndNeedsConfig()
        {
            // The installer's config sits beside its assembly. Its text is kept here and written
            // back in finally whatever the test does.
            string config = typeof(DLSPronetSetupInstaller).Assembly.Location + ".config";
            string kept = File.ReadAllText(config);
            try
            {
                new DLSPronetSetupInstaller().Install(new Hashtable());
                XmlDocument document = new XmlDocument();
                document.Load(config);
                Assert.Equal(HardwareKey.GetHardwareKey(), document.SelectSingleNode("//add[@key='HardwareKey']/@value").Value);
                File.Delete(config);
                // With the config file gone, Install throws InstallException instead of writing
                // the key anywhere else.
                Assert.Throws<InstallException>(() => new DLSPronetSetupInstaller().Install(new Hashtable()));
            }
            finally
            {
                File.WriteAllText(config, kept);
            }
        }
    }
}
