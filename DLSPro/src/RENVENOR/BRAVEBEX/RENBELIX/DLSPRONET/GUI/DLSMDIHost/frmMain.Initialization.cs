/*
 * Runs the main window's startup and background housekeeping: a survey prompt controlled by app
 * settings and per-user preferences, a scheduled SQLite backup that runs SQLiteUtil.exe, and an
 * update check that downloads a file list over FTP and filters it by market. It also validates a
 * hardware key and an expiry date, and restores toolbar, quick-launch and section-number
 * visibility. CheckForUpdate sets fileListTemp and starts CheckForUpdateThread on a below-normal
 * worker thread, which fills the updates* and logFile fields that ShowAvailableUpdatesForm later
 * hands to AvailableUpdatesForm. The worker goes back to the UI thread through Invoke. Each
 * dailyBackupTimer tick runs a backup on its own thread, and GUIHelpers.StopEvent can cancel it
 * during a ten-second wait. Preferences are read for the local user identity, and a missing value
 * falls back to a default set in the code.
 */
using System;
using System.Linq;
using Renvenor.BRAVEBEX.Common;
using Renvenor.BRAVEBEX.Common.GUI;
using static Renvenor.BRAVEBEX.Translations.GPL;
namespace RENVENOR.BRAVEBEX.RENBELIX.DLSPRONET.GUI.DLSMDIHost
{
    partial class frmMain
    {
        #region Initialization and Configuration

        /// <summary>
        /// Shows the survey invitation only from the fifth qualifying call onward, and stops asking
        /// once the user answers Yes or No. Both the ShowSurvey and ShowInitialSurveyPrompt
        /// settings must parse as true. Trace with no stored count: calls one to four store counts
        /// 1 to 4 and return quietly, and call five stores 5 and shows the box. Cancel resets the
        /// count to 0, so the box returns after five more calls.
        /// </summary>
        private void CheckForAvailableSurveyPrompt()
        {
            bool showSurvey = false;
            bool showInitialSurveyPrompt = false;
            // For null, missing or unparseable text such as "yes", TryParse leaves the flag false,
            // so only "true" in any letter case turns the survey on.
            bool.TryParse(System.Configuration.ConfigurationManager.AppSettings["ShowSurvey"], out showSurvey);
            bool.TryParse(System.Configuration.ConfigurationManager.AppSettings["ShowInitialSurveyPrompt"], out showInitialSurveyPrompt);

            if (showSurvey)
            {
                if (showInitialSurveyPrompt)
                {
                    // The initialSurveyPrompt preference works as a done flag: true means the user
                    // already answered Yes or No, and the method returns before counting.
                    object o = Preference.Get("initialSurveyPrompt", typeof(bool),
                      Renvenor.BRAVEBEX.AppSecurity.Auth.Authen.GetInstance.LocalUserIdentity);
                    if (o == null)
                    {
                        // On first use the flag is seeded with false and execution falls through
                        // to the counter, so the first call is counted.
                        Preference.Set("initialSurveyPrompt", false);
                    }
                    else
                    {
                        if ((bool)o == true)
                        {
                            return;
                        }
                    }

                    o = Preference.Get("initialSurveyCount", typeof(int),
           Renvenor.BRAVEBEX.AppSecurity.Auth.Authen.GetInstance.LocalUserIdentity);
                    if (o == null)
                    {
                        o = 0;
                    }
                    // A missing count has already been replaced by 0, so this unboxing cast only
                    // sees a value that Preference.Get returned for typeof(int).
                    int surveyPromptCount = (int)o;
                    // Pre-increment means the stored value and the value compared below are both
                    // the new count: a stored 4 becomes 5 and triggers the prompt.
                    Preference.Set("initialSurveyCount", ++surveyPromptCount);

                    if (surveyPromptCount >= 5)
                    {
                        System.Text.StringBuilder sb = new System.Text.StringBuilder();
                        sb.AppendLine(Renvenor.BRAVEBEX.Translations.LanguageController.GetTranslatedPhrase(Renvenor.BRAVEBEX.Translations.GPL.Phrase.YourFeedbackIsVeryImportant));
                        // Yes opens the survey and marks the prompt done. No marks it done without
                        // opening anything. Cancel only resets the counter. Any other result
                        // changes neither preference.
                        System.Windows.Forms.DialogResult result = RENBELIXMessageBox.Show(sb.ToString(), "", RENBELIXMessageBoxButtons.YesNoCancel, -1,
                            System.Windows.Forms.DialogResult.No, "", false, false);
                        if (System.Windows.Forms.DialogResult.Yes == result)
                        {
                            // Calls the menu item's click handler with null sender and args, so
                            // the prompt opens the survey through the same code as the menu.
                            this.onlineSurveyToolStripMenuItem_Click(null, null);
                            Preference.Set("initialSurveyPrompt", true);
                        }
                        else if (System.Windows.Forms.DialogResult.No == result)
                        {
                            Preference.Set("initialSurveyPrompt", true);
                        }
                        else if (System.Windows.Forms.DialogResult.Cancel == result)
                        {
                            Preference.Set("initialSurveyCount", 0);
                        }
                    }
                }
            }
        }
        /// <summary>
        /// Throttles automatic checks by the age of the cached file list. If that file was written
        /// less than UpdateCheckInterval days ago (default 1), no thread is started. Example:
        /// interval 1 and a file written six hours ago gives 0.25 days, which is below 1, so the
        /// method returns. This method also sets fileListTemp, which the worker thread and
        /// ShowAvailableUpdatesForm read, so it must run before either.
        /// </summary>
        private void CheckForUpdate()
        {
            try
            {

                this.fileListTemp = AvailableUpdatesForm.GetTempFilePath();

                int updateCheckInterval = 1;
                if (!string.IsNullOrEmpty(System.Configuration.ConfigurationManager.AppSettings["UpdateCheckInterval"]))
                {
                    // When the setting is present but not an integer, TryParse sets
                    // updateCheckInterval to 0. The age test below then never returns early, and
                    // every call starts a check.
                    int.TryParse(System.Configuration.ConfigurationManager.AppSettings["UpdateCheckInterval"], out updateCheckInterval);
                }

                if (System.IO.File.Exists(fileListTemp))
                {
                    System.IO.FileInfo fi = new System.IO.FileInfo(fileListTemp);
                    DateTime lastModified = fi.LastWriteTime;
                    TimeSpan difference = System.DateTime.Now - lastModified;
                    // The age is measured in fractional days. An interval of 0 or less never
                    // throttles.
                    if (difference.TotalDays < updateCheckInterval)
                    {
                        return;
                    }
                }


                bool supportsInternalUpdater = false;
                bool.TryParse(System.Configuration.ConfigurationManager.AppSettings["SupportInternalUpdater"], out supportsInternalUpdater);
                // The worker is started only when SupportInternalUpdater is missing, unparseable
                // or false. When it is true, this method starts nothing.
                if (!supportsInternalUpdater)
                {
                    // The new thread has IsBackground at its default of false, so it keeps the
                    // process alive until the FTP work finishes. BelowNormal priority keeps it
                    // behind the UI thread.
                    new System.Threading.Thread(CheckForUpdateThread) { Priority = System.Threading.ThreadPriority.BelowNormal }.Start();
                }
            }
            catch (Exception ex)
            {
                // Errors from reading settings or the file's timestamp are only logged, and the
                // caller carries on.
                GUIHelpers.LogException(ex, "checking for updates");
            }
        }

        /// <summary>
        /// Runs on the worker thread started by dailyBackupTimer_Tick and passes through a chain of
        /// gates. The gates are: the AllowAutoBackup setting, the AutobackupEnabled preference, an
        /// AutobackupInterval in days (default 30, -1 disables), an existing SQLite database, a
        /// found SQLiteUtil.exe, an existing backup folder, and a last backup older than the
        /// interval. It then waits up to ten seconds for StopEvent and runs the utility hidden.
        /// Success is judged by a change in the number of files in the backup folder.
        /// </summary>
        private void CheckForBackup()
        {

           
            bool allowAutoBackup = false;


            // When started from dailyBackupTimer_Tick, this lowers only the priority of that
            // worker thread.
            System.Threading.Thread.CurrentThread.Priority = System.Threading.ThreadPriority.BelowNormal;


            bool.TryParse(System.Configuration.ConfigurationManager.AppSettings["AllowAutoBackup"], out allowAutoBackup);
            if (!allowAutoBackup)
            {
                return;
            }


            object o = Preference.Get("AutobackupEnabled", typeof(bool),
                                       Renvenor.BRAVEBEX.AppSecurity.Auth.Authen.GetInstance.LocalUserIdentity);
            // A missing AutobackupEnabled preference skips the backup silently. An explicit false
            // is logged when verbose logging is on.
            if (o == null)
            {
                return;
            }
            if (!(bool)o)
            {
                if (Log.LogVerbose)
                {
                    Log.Info("Automatic SQLite database backup skipped.  backup disabled");
                }
                return;
            }


            // The interval is in days and is compared with TotalDays below. It is 30 when unset,
            // -1 means never, and 0 means a backup on every tick.
            int backupInterval = 30;
            o = Preference.Get("AutobackupInterval", typeof(int),
                                Renvenor.BRAVEBEX.AppSecurity.Auth.Authen.GetInstance.LocalUserIdentity);
            if (o != null)
            {
                backupInterval = (int)o;
            }


            if (backupInterval == -1)
            {
                if (Log.LogVerbose)
                {
                    Log.Info("Automatic SQLite database backup skipped.  Interval is -1");
                }
                return;
            }

            if (!SQLiteDbExists())
            {
                if (Log.LogVerbose)
                {
                    Log.Info("Automatic SQLite database backup skipped.  SQLite database not found");
                }
                return;
            }


            // Relative paths resolve against the process's current directory. The utility is
            // looked for there first, then in a sibling Database folder, and its full path is
            // kept.
            string executable = string.Empty;
            if (System.IO.File.Exists("SQLiteUtil.exe"))
            {
                executable = System.IO.Path.GetFullPath("SQLiteUtil.exe");
            }
            else if (System.IO.File.Exists(@"..\Database\SQLiteUtil.exe"))
            {
                executable = System.IO.Path.GetFullPath(@"..\Database\SQLiteUtil.exe");
            }
            else
            {
                if (Log.LogVerbose)
                {
                    Log.Info("Automatic SQLite database backup skipped.  SQLiteUtil.exe not found");
                }
                return;
            }
            // The database path found here is used only to build the default backup folder. The
            // utility is given the application name and target folder, not this file.
            string sqliteFilePath = "";
            if (System.IO.File.Exists(@"..\Database\SQLite\" + "dlspronet.db"))
            {
                sqliteFilePath = System.IO.Path.GetFullPath(@"..\Database\SQLite\" + "dlspronet.db");
            }
            else if (System.IO.File.Exists(@"..\..\..\..\..\Databases\DLSPRONET\" + "dlspronet.db"))
            {
                sqliteFilePath = System.IO.Path.GetFullPath(@"..\..\..\..\..\Databases\DLSPRONET\" + "dlspronet.db");
            }

            // By default backups go to a "backup" subfolder beside the database file. A non-null
            // AutobackupPath preference replaces that folder.
            string backupPath = System.IO.Path.Combine(System.IO.Path.GetDirectoryName(sqliteFilePath), @"backup");
            o = Preference.Get("AutobackupPath", typeof(string),
         Renvenor.BRAVEBEX.AppSecurity.Auth.Authen.GetInstance.LocalUserIdentity);
            if (o != null)
            {
                backupPath = o.ToString();
            }



            // Only an AutobackupContinual value of exactly 1 adds the -timestamp switch. Any other
            // value, or no value, leaves it off.
            bool addTimestamp = false;
            o = Preference.Get("AutobackupContinual", typeof(int),
                                Renvenor.BRAVEBEX.AppSecurity.Auth.Authen.GetInstance.LocalUserIdentity);
            if (o != null)
            {
                addTimestamp = (int)o == 1;
            }
            // This method never creates the backup folder. If the folder is missing, or checking
            // it throws, a high-level administrative OpsLog entry is written and the backup is
            // skipped.
            try
            {
                if (!System.IO.Directory.Exists(backupPath))
                {

                    Renvenor.BRAVEBEX.RENBELIX.DLSPRONET.OpsLog.OpsLog.Write(Phrase.NoBackupFolderConfigured, new string[] { "" }, OpslogCategory.Administrative, OpsLogObjectType.BackupSoftwareConfiguration, -1, OpsLogLevel.High);

                    return;
                }
            }
            catch
            {

                Renvenor.BRAVEBEX.RENBELIX.DLSPRONET.OpsLog.OpsLog.Write(Phrase.NoBackupFolderConfigured, new string[] { "" }, OpslogCategory.Administrative, OpsLogObjectType.BackupSoftwareConfiguration, -1, OpsLogLevel.High);
                return;
            }
            // The newest file in the backup folder stands for the last backup. An empty folder
            // yields DateTime.MinValue, so the gap is huge and a backup runs. Example: interval 30
            // and newest file 12.5 days old gives 12.5, which is below 30, so the backup is
            // skipped.
            DateTime lastBackupDate = GetLastBackupDate(backupPath);
            TimeSpan ts = DateTime.Now - lastBackupDate;
            if (ts.TotalDays < backupInterval)
            {
                if (Log.LogVerbose)
                {
                    Log.Info("Automatic SQLite database backup skipped.  interval is " + backupInterval.ToString() + ", days since is " + ts.TotalDays + ".   Last backup file is " + lastBackupDate);
                }
                return;
            }

            int locale = Renvenor.BRAVEBEX.AppSecurity.Auth.Authen.GetInstance.GetRENBELIXPrincipal().UserLanguageID;
            int processId = System.Diagnostics.Process.GetCurrentProcess().Id;

          

            // Selects the application name passed to the utility. "IV_BNTL" in any letter case
            // maps to "BOSS", and every other value, including a missing setting, maps to "DLS".
            string backupApplication = System.Configuration.ConfigurationManager.AppSettings["UpdatesMarket"] ?? "DLS";
            if (backupApplication.Equals("IV_BNTL", StringComparison.OrdinalIgnoreCase))
            {
                backupApplication = "BOSS";
            }
            else
            {
                backupApplication = "DLS";
            }

            // WaitAny returns 0 when StopEvent is signalled within ten seconds, and the backup is
            // then abandoned. Otherwise it returns WaitHandle.WaitTimeout and the process starts.
            if( System.Threading.WaitHandle.WaitAny(new System.Threading.WaitHandle[] { GUIHelpers.StopEvent }, 10000) == 0)
            {
                return;
            }

            System.Diagnostics.ProcessStartInfo procStartInfo = new System.Diagnostics.ProcessStartInfo(executable);
            procStartInfo.WorkingDirectory = System.IO.Path.GetDirectoryName(executable);
            // Example result for BOSS, continual on and target C:\bk: "/command:backup"
            // "/application:BOSS" -compress -timestamp "/target:C:\bk" with the switch left out
            // when addTimestamp is false.
            procStartInfo.Arguments = string.Format("\"/command:backup\"  \"/application:{0}\" -compress " + (addTimestamp ? "-timestamp" : "") + " \"/target:{1}\" ", backupApplication, backupPath);
            procStartInfo.WindowStyle = System.Diagnostics.ProcessWindowStyle.Hidden;
            // The file count is taken before the process starts, so the comparison after it exits
            // can see whether a file was added or removed.
            int fileCount = (System.IO.Directory.GetFiles(backupPath).GetLength(0));
            System.Diagnostics.Process backupProc = System.Diagnostics.Process.Start(procStartInfo);
            // WaitForExit has no timeout and blocks this worker thread until the utility ends. The
            // exit code is not read.
            backupProc.WaitForExit();
            backupProc.Dispose();

            // Only a change in the number of files counts as success. The result is written both
            // to OpsLog, at Low level for success and High for failure, and to the regular log.
            if (fileCount != (System.IO.Directory.GetFiles(backupPath).GetLength(0)))
            {
                Renvenor.BRAVEBEX.RENBELIX.DLSPRONET.OpsLog.OpsLog.Write(Phrase.OpslogAutomaticBackupSuccessfull, new string[] { "" }, OpslogCategory.Administrative, OpsLogObjectType.BackupSoftwareConfiguration, -1, OpsLogLevel.Low);
                Log.Info("Automatic SQLite database backup success");
            }
            else
            {
                Renvenor.BRAVEBEX.RENBELIX.DLSPRONET.OpsLog.OpsLog.Write(Phrase.OpslogAutomaticBackupFailedCheckLogs, new string[] { "" }, OpslogCategory.Administrative, OpsLogObjectType.BackupSoftwareConfiguration, -1, OpsLogLevel.High);
                Log.Info("Automatic SQLite database backup failed, file count is the same after the process finished");
            }
        }

        /// <summary>
        /// A separate thread per tick keeps the UI thread free of the ten-second wait and of the
        /// blocking backup process.
        /// </summary>
        private void dailyBackupTimer_Tick(object sender, EventArgs e)
        {
            new System.Threading.Thread(CheckForBackup).Start();
        }
        /// <summary>
        /// Returns the newest LastWriteTime among files directly in the folder; subfolders are not
        /// searched. Any IO error ends the scan, and the method returns what was found so far, or
        /// DateTime.MinValue if nothing was found.
        /// </summary>
        private DateTime GetLastBackupDate(string backupPath)
        {
            DateTime latest = DateTime.MinValue;
            try
            {
                string[] filesInBackupFolder = System.IO.Directory.GetFiles(backupPath);
                foreach (string file in filesInBackupFolder)
                {
                    DateTime lastWriteTime = new System.IO.FileInfo(file).LastWriteTime;
                    if (lastWriteTime > latest)
                    {
                        latest = lastWriteTime;
                    }
                }
            }
            catch { }
            return latest;
        }
        /// <summary>
        /// This overload matches ThreadStart so CheckForUpdate can run it on a thread, and it
        /// always runs as an automatic, non-manual check.
        /// </summary>
        private void CheckForUpdateThread()
        {
            CheckForUpdateThread(false);
        }
        /// <summary>
        /// Starts a fresh install log at Install.log under the common application data folder, or
        /// under LogFilePath when that is set. The old file is deleted so the log holds only this
        /// run after a "--start" marker. If deletion fails, the error is logged and new lines are
        /// appended to the old content.
        /// </summary>
        private void StartNewUpdateLogFile()
        {
            // logFile is shared state: UpdateLog appends to it, and ShowAvailableUpdatesForm hands
            // it to AvailableUpdatesForm.LogFilePath.
            this.logFile = System.Environment.GetFolderPath(System.Environment.SpecialFolder.CommonApplicationData) + @"\RENBELIX\DLS\LogFiles\Install.log";
            string configuredLogFilePath = System.Configuration.ConfigurationManager.AppSettings["LogFilePath"];
            if (!string.IsNullOrEmpty(configuredLogFilePath))
            {
                logFile = System.IO.Path.Combine(configuredLogFilePath, "Install.log");
            }

            if (System.IO.File.Exists(this.logFile))
            {
                try { System.IO.File.Delete(this.logFile); }
                catch (Exception ex) { GUIHelpers.LogException(ex, "updates logging"); }
            }
            // AppendText creates the file when it is missing. Unlike UpdateLog, a failure here is
            // not caught locally and reaches the outer catch of CheckForUpdateThread.
            System.IO.StreamWriter sw = System.IO.File.AppendText(this.logFile);
            sw.WriteLine("--start");
            sw.Flush();
            sw.Close();
        }
        /// <summary>
        /// Appends a line of the form "time] DLSMDIHost -  text" ending in CRLF. The file is opened
        /// and closed on each call so every line reaches disk at once, and write errors are logged
        /// rather than thrown.
        /// </summary>
        private void UpdateLog(string log)
        {
            try
            {
                using (System.IO.StreamWriter sw = System.IO.File.AppendText(this.logFile))
                {
                    sw.Write(DateTime.Now + "] DLSMDIHost -  " + log + "\r\n");
                }
            }
            catch (Exception ex)
            {
                GUIHelpers.LogException(ex, "updates logging");
            }
        }
        /// <summary>
        /// First copies the FTP settings from config into fields, keeping a field's earlier value
        /// when its setting is empty. It then resets the install log, downloads the file list to
        /// fileListTemp, and keeps Item elements whose first Market matches updatesMarket. After
        /// logging the ignored, installed and available names, it looks for a package that passes
        /// every filter. An automatic check stops at the first such package and shows the tray
        /// balloon. A manual check reports errors in message boxes and ends by opening
        /// AvailableUpdatesForm.
        /// </summary>
        private void CheckForUpdateThread(bool manualCheck)
        {
            try
            {
                if (!string.IsNullOrEmpty(System.Configuration.ConfigurationManager.AppSettings["UpdatesBaseUri"]))
                {
                    this.updatesBaseUri = System.Configuration.ConfigurationManager.AppSettings["UpdatesBaseUri"];
                }
                if (!string.IsNullOrEmpty(System.Configuration.ConfigurationManager.AppSettings["UpdatesUserName"]))
                {
                    this.updatesUserName = System.Configuration.ConfigurationManager.AppSettings["UpdatesUserName"];
                }
                if (!string.IsNullOrEmpty(System.Configuration.ConfigurationManager.AppSettings["UpdatesPassword"]))
                {
                    this.updatesPassword = System.Configuration.ConfigurationManager.AppSettings["UpdatesPassword"];
                }
                if (!string.IsNullOrEmpty(System.Configuration.ConfigurationManager.AppSettings["UpdatesFilename"]))
                {
                    this.updatesFilename = System.Configuration.ConfigurationManager.AppSettings["UpdatesFilename"];
                }
                if (!string.IsNullOrEmpty(System.Configuration.ConfigurationManager.AppSettings["UpdatesMarket"]))
                {
                    this.updatesMarket = System.Configuration.ConfigurationManager.AppSettings["UpdatesMarket"];
                }
                StartNewUpdateLogFile();
                this.UpdateLog("Start new");
                // The FTP password is not written to the install log, unlike the other FTP
                // settings.
                this.UpdateLog("updatesBaseUri :" + updatesBaseUri);
                this.UpdateLog("updatesUserName :" + updatesUserName);
                this.UpdateLog("updatesFilename :" + updatesFilename);
                this.UpdateLog("updatesMarket :" + updatesMarket);

                // Packages are tracked in an Updates folder under the executable's directory. A
                // <Name>.xml file there marks a package as already present, and such packages are
                // not reported again.
                this.updatesInstallPath = System.IO.Path.Combine(System.Windows.Forms.Application.StartupPath, "Updates");
                this.UpdateLog("updatesInstallPath :" + updatesInstallPath);
                System.IO.FileInfo fileInfoNewFile = new System.IO.FileInfo(this.fileListTemp);

                Renvenor.BRAVEBEX.Common.ConfigurationHelper.CreateCommonCachedFilesFolder();

                // Deleting and recreating fileListTemp also resets its last write time, which
                // CheckForUpdate uses to throttle the next automatic check.
                if (System.IO.File.Exists(this.fileListTemp))
                {
                    System.IO.File.Delete(this.fileListTemp);
                }
                System.IO.FileStream outStream = null;
                System.Net.FtpWebResponse response = null;
                try
                {
                    outStream = new System.IO.FileStream(this.fileListTemp, System.IO.FileMode.Create);
                    // The request URI is updatesBaseUri and updatesFilename joined with a single
                    // slash, so a base that already ends in a slash produces a double slash.
                    System.Net.FtpWebRequest request = (System.Net.FtpWebRequest)System.Net.WebRequest.Create(new Uri(updatesBaseUri + "/" + this.updatesFilename));
                    request.Method = System.Net.WebRequestMethods.Ftp.DownloadFile;
                    // Binary mode copies the file's bytes unchanged, keeping the encoding and line
                    // endings that the XML loader reads later.
                    request.UseBinary = true;
                    request.Credentials = new System.Net.NetworkCredential(this.updatesUserName, this.updatesPassword);
                    response = (System.Net.FtpWebResponse)request.GetResponse();
                    Log.Info("Opening FTP connection");
                    this.UpdateLog("Opening FTP connection");
                    System.IO.Stream stream = response.GetResponseStream();
                    long cl = response.ContentLength;
                    int bufferSize = 2048;
                    int readCount;
                    byte[] buffer = new byte[bufferSize];
                    Log.Info("Reading from FTP server");
                    this.UpdateLog("Reading from FTP server");

                    // Copies in 2048-byte chunks until Read returns 0 at end of stream.
                    // ContentLength is read into cl but does not limit the loop.
                    readCount = stream.Read(buffer, 0, bufferSize);
                    while (readCount > 0)
                    {
                        outStream.Write(buffer, 0, readCount);
                        readCount = stream.Read(buffer, 0, bufferSize);
                    }
                    stream.Close();
                    outStream.Close();
                    response.Close();
                    this.UpdateLog("Done Reading from FTP server");
                }
                catch (Exception ex)
                {
                    // Any download error ends the check here. It is written to both logs and shown
                    // to the user only on a manual check. Returning from inside the outer try
                    // skips the later block, so neither AvailableUpdatesForm nor the "DLSMDIHost
                    // end" line follows.
                    string log = "Exception thrown attempting to get filelist from FTP server.";
                    Log.Error(log, ex);
                    this.UpdateLog(log + ex.ToString());
                    if (manualCheck)
                    {
                        RENBELIXMessageBox.Show(Renvenor.BRAVEBEX.Translations.LanguageController.GetTranslatedPhrase(Renvenor.BRAVEBEX.Translations.GPL.Phrase.UpdateFailed) + "\n" + ex.Message, 30000, System.Windows.Forms.DialogResult.OK);
                    }
                    return;
                }
                finally
                {
                    // Releases the file stream and the FTP response on every path out of the try,
                    // including the early return from the catch.
                    if (outStream != null)
                    {
                        outStream.Close();
                        outStream.Dispose();
                        outStream = null;
                    }
                    if (response != null)
                    {
                        response.Close();
                    }
                }


                this.UpdateLog("Loading XDocument");
                System.Xml.Linq.XDocument loadedFileList = System.Xml.Linq.XDocument.Load(this.fileListTemp);
                // The query is lazy, so every Count() and foreach below runs it again over the
                // loaded document. An Item qualifies only if it has at least one Market descendant
                // and the first one equals updatesMarket ignoring case. Example: Market "DLS" with
                // setting "dls" matches.
                System.Collections.Generic.IEnumerable<System.Xml.Linq.XElement> updateXml =
                    from element in loadedFileList.Descendants("Item")
                    where
                    (from market in element.Descendants("Market") select market).Count() > 0 &&
                    (from market in element.Descendants("Market") select market).ToArray()[0].Value.ToLower() == this.updatesMarket.ToLower()
                    select element;
                if (updateXml.Count() == 0)
                {
                    if (manualCheck)
                    {
                        RENBELIXMessageBox.Show(Renvenor.BRAVEBEX.Translations.LanguageController.GetTranslatedPhrase(Renvenor.BRAVEBEX.Translations.GPL.Phrase.NoUpdateAvailable), 60000, System.Windows.Forms.DialogResult.OK);
                    }
                    this.UpdateLog("no updates found");
                    return;
                }
                // EngineVersionCheck compares each package against this product version of the
                // running executable.
                string productVersion = System.Diagnostics.FileVersionInfo.GetVersionInfo(System.Windows.Forms.Application.ExecutablePath).ProductVersion;
                System.Collections.Generic.List<string> IgnoredUpdates = AvailableUpdatesForm.GetIgnoredUpdates();
                System.Collections.Generic.List<string> InstalledUpdates = AvailableUpdatesForm.GetInstalledUpdates();
                this.UpdateLog("Ignored Updates:");
                // Writes "  none" only when the list exists and is empty; otherwise it writes each
                // entry indented.
                if (IgnoredUpdates != null && IgnoredUpdates.Count == 0)
                {
                    this.UpdateLog("  none");
                }
                else
                {
                    foreach (string ignoreUpdate in IgnoredUpdates)
                    {
                        this.UpdateLog("   " + ignoreUpdate);
                    }
                }
                this.UpdateLog("Installed Updates:");
                if (InstalledUpdates != null && InstalledUpdates.Count == 0)
                {
                    this.UpdateLog("  none");
                }
                else
                {
                    foreach (string installedUpdate in InstalledUpdates)
                    {
                        this.UpdateLog("   " + installedUpdate);
                    }
                }
                this.UpdateLog("Available Updates:");
                if (updateXml != null && updateXml.Count() == 0)
                {
                    this.UpdateLog("  none");
                }
                else
                {
                    foreach (System.Xml.Linq.XElement updatePackage in updateXml)
                    {
                        // Logs each available package by the text of its first Name descendant.
                        this.UpdateLog("   " + (from name in updatePackage.Descendants("Name") select name).ToArray()[0].Value);
                    }
                }

                // A package qualifies when it is in neither the ignored nor the installed list,
                // EngineVersionCheck accepts it, and Updates\<Name>.xml does not exist yet. Each
                // Item needs Name and Description descendants; if one is missing, ToArray()[0]
                // throws and the outer catch logs it.
                foreach (System.Xml.Linq.XElement currentPackage in updateXml)
                {
                    string packageName = (from name in currentPackage.Descendants("Name") select name).ToArray()[0].Value;
                    string description = (from d in currentPackage.Descendants("Description") select d).ToArray()[0].Value;
                    string updateXmlFilePath = System.IO.Path.Combine(this.updatesInstallPath, packageName + ".xml");

                    if (!IgnoredUpdates.Contains(packageName) &&
                        !InstalledUpdates.Contains(packageName))
                    {
                        if (AvailableUpdatesForm.EngineVersionCheck(productVersion, currentPackage) &&
                            !System.IO.File.Exists(updateXmlFilePath))
                        {
                            this.UpdateLog("An update found: " + updateXmlFilePath);
                            // On an automatic check, Invoke runs UpdateReady on the UI thread,
                            // where the tray icon is created. The return skips the later block. A
                            // manual check keeps looping and leaves the details to the form.
                            if (!manualCheck)
                            {
                                this.Invoke(new System.Windows.Forms.MethodInvoker(this.UpdateReady));
                                return;
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // Errors after the download, such as XML parsing or missing elements, are only
                // logged. Control then falls through, so a manual check still opens
                // AvailableUpdatesForm.
                Renvenor.BRAVEBEX.Common.GUI.GUIHelpers.LogException(ex, "Checking for updates ");
                this.UpdateLog("Exception: " + ex);
            }
            try
            {
                if (manualCheck)
                {
                    // Invoke blocks this worker thread until the modal form shown on the UI thread
                    // is closed.
                    this.Invoke(new System.Windows.Forms.MethodInvoker(this.ShowAvailableUpdatesForm));
                }
                else
                {
                    this.UpdateLog("No Updates Found");
                }

            }
            catch (Exception ex)
            {
                Renvenor.BRAVEBEX.Common.GUI.GUIHelpers.LogException(ex, "Checking for updates ");
                this.UpdateLog("Exception: " + ex);
                if (manualCheck)
                {
                    RENBELIXMessageBox.Show(ex.Message, 60000, System.Windows.Forms.DialogResult.OK);
                }
            }
            finally
            {
                this.UpdateLog("DLSMDIHost end");
            }
        }
        /// <summary>
        /// Shows the translated noUpdateFormat phrase with ConfigurationHelper.MarketingName put
        /// into its placeholder.
        /// </summary>
        private void NoUpdateAvailable()
        {
            RENBELIXMessageBox.Show(string.Format(Renvenor.BRAVEBEX.Translations.LanguageController.GetTranslatedPhrase(Renvenor.BRAVEBEX.Translations.GPL.Phrase.noUpdateFormat), ConfigurationHelper.MarketingName), 60000, System.Windows.Forms.DialogResult.OK);

        }
        /// <summary>
        /// Disposing the icon once its balloon closes removes it from the notification area.
        /// Setting the field to null makes UpdateReady build a new icon next time. Any error here
        /// is ignored.
        /// </summary>
        private void updateNotifyIcon_BalloonTipClosed(object sender, EventArgs e)
        {
            try
            {
                if (updateNotifyIcon != null)
                {
                    updateNotifyIcon.Dispose();
                }
                updateNotifyIcon = null;
            }
            catch { }
        }
        /// <summary>
        /// Must run on the UI thread. It builds a new AvailableUpdatesForm from fields filled by
        /// CheckForUpdate and CheckForUpdateThread, and passes the install log path through the
        /// static LogFilePath. The form is shown modally, owned by the main window, and disposed
        /// after it closes.
        /// </summary>
        private void ShowAvailableUpdatesForm()
        {
            this.availableUpdatesForm = new AvailableUpdatesForm(this, this.fileListTemp, this.updatesInstallPath, this.updatesMarket);
            AvailableUpdatesForm.LogFilePath = this.logFile;
            this.availableUpdatesForm.Icon = this.Icon;
            this.availableUpdatesForm.Text = this.Text;

            this.availableUpdatesForm.ShowDialog(this);
            this.availableUpdatesForm.Dispose();
        }
        /// <summary>
        /// Creates the tray icon only when none exists, inside the form's components container, so
        /// it is disposed with the form. The tooltip, icon and balloon text are refreshed on each
        /// call, and the balloon is requested for 5000 ms.
        /// </summary>
        private void UpdateReady()
        {
            try
            {
                if (updateNotifyIcon == null)
                {
                    updateNotifyIcon = new System.Windows.Forms.NotifyIcon(components);
                    // Handlers are attached only when the icon is created, so repeated calls do
                    // not stack them. A balloon click or a double-click on the icon both open
                    // AvailableUpdatesForm.
                    updateNotifyIcon.BalloonTipClicked += new EventHandler(updateNotifyIcon_BalloonTipClicked);
                    updateNotifyIcon.DoubleClick += new EventHandler(updateNotifyIcon_BalloonTipClicked);
                }

                this.updateNotifyIcon.Text = Renvenor.BRAVEBEX.Translations.LanguageController.GetTranslatedPhrase(Renvenor.BRAVEBEX.Translations.GPL.Phrase.UpdatesTrayIconMessage);
                this.updateNotifyIcon.Visible = true;
                this.updateNotifyIcon.Icon = this.Icon;
                this.updateNotifyIcon.BalloonTipText = string.Format(Renvenor.BRAVEBEX.Translations.LanguageController.GetTranslatedPhrase(Renvenor.BRAVEBEX.Translations.GPL.Phrase.UpdatesBalloonTipMessage), ConfigurationHelper.MarketingName);
                this.updateNotifyIcon.BalloonTipTitle = this.Text;
                this.updateNotifyIcon.ShowBalloonTip(5000);
            }
            catch (Exception ex)
            {
                GUIHelpers.LogException(ex, "showing updates form ");
            }
        }

        private void updateNotifyIcon_BalloonTipClicked(object sender, EventArgs e)
        {
            ShowAvailableUpdatesForm();
        }

        /// <summary>
        /// Returns true at once when InstallationType is "enterprise" in any letter case. Otherwise
        /// the HardwareKey setting must equal HardwareKey.GetHardwareKey() exactly, compared
        /// case-sensitively. A missing InstallationType makes ToLower throw, and that path, an
        /// empty config key or a mismatch each logs an error and returns false.
        /// </summary>
        private static bool CheckHardwareKeyIsValid()
        {
            string generatedKey = "";
            string configKey = "";
            try
            {
                string installationType = System.Configuration.ConfigurationManager.AppSettings["InstallationType"];
                if (installationType.ToLower().Equals("enterprise"))
                {
                    return true;
                }

                generatedKey = HardwareKey.GetHardwareKey();
                configKey = System.Configuration.ConfigurationManager.AppSettings["HardwareKey"];
                if (string.IsNullOrEmpty(configKey))
                {
                    Log.Error("msg='hardware key in config is null or empty'");
                    return false;
                }

                if (configKey.Equals(generatedKey))
                {
                    return true;
                }
            }
            catch (Exception ex)
            {
                Log.Error("msg='unable to validate hardware key, an exception occured'", ex);
                return false;
            }

            // Reached only after a failed comparison. The log names both keys when a key was
            // generated, or notes a null result otherwise.
            if (generatedKey == null)
            {
                Log.Error("msg='unable to validate hardware key, GetHardwareKey returned null'");
            }
            else
            {
                Log.Error(String.Format("msg='generated hardware key: {0} does not match config file hardware key: {1}'", generatedKey, configKey));
            }

            return false;
        }

        /// <summary>
        /// Parses the expireDate setting as month/day/year separated by '/', and adds 2000 to years
        /// below 2000. Example: "12/31/25" gives m=12, d=31, y=2025. A missing setting, fewer than
        /// three parts, or an unparseable part (which becomes 0 and is rejected by DateTime) throws
        /// inside the try and returns DateTime.Today.
        /// </summary>
        private DateTime GetExpireDate()
        {
            try
            {
                string expireDateVal = System.Configuration.ConfigurationManager.AppSettings["expireDate"];
                string[] splitStr = expireDateVal.Split(new char[] { '/' }, 100);
                int d, y;
                int m;
                int.TryParse(splitStr[0].Replace("/", ""), out m);
                int.TryParse(splitStr[1].Replace("/", ""), out d);
                int.TryParse(splitStr[2].Replace("/", ""), out y);
                if (y < 2000)
                {
                    y = 2000 + y;
                }
                return new DateTime(y, m, d);
            }
            catch
            {
                return DateTime.Today;
            }
        }

        /// <summary>
        /// The toolbar shows only when the per-user toolbarVisible preference is true. A missing
        /// preference or a failed read hides it, and the menu check mark follows the same value.
        /// The debug strip and the PCLINK auto-detect menu item are hidden whatever the preference
        /// says.
        /// </summary>
        private void ShowOrHideToolbar()
        {
            bool visible = false;
            try
            {


                object o = Preference.Get("toolbarVisible", typeof(bool),
                                           Renvenor.BRAVEBEX.AppSecurity.Auth.Authen.GetInstance.LocalUserIdentity);
                if (o != null)
                {
                    visible = (bool)o;
                }
            }
            catch
            {
                visible = false;
            }
            this.toolbarVisible.Checked = visible;
            this.wizardToolStrip.Visible = visible;

            this.debugToolStrip.Visible = false;
            this.pCLINKAutoDetectPanelToolStripMenuItem.Visible = false;
        }
        /// <summary>
        /// Same pattern as the toolbar: quick launch defaults to hidden. Update() repaints the main
        /// window at once after the panel changes.
        /// </summary>
        private void ShowOrHideQuickLaunch()
        {
            bool visible = false;
            try
            {


                object o = Preference.Get("quickLaunchVisible", typeof(bool),
                                           Renvenor.BRAVEBEX.AppSecurity.Auth.Authen.GetInstance.LocalUserIdentity);
                if (o != null)
                {
                    visible = (bool)o;
                }
            }
            catch
            {
                visible = false;
            }
            this.quickLaunchWindowToolStripMenuItem.Checked = visible;
            this.ShowQuickLaunch(visible);
            this.Update();

        }
        /// <summary>
        /// Unlike the toolbar and quick launch, section numbers default to visible: a missing
        /// preference or a failed read gives true.
        /// </summary>
        private void ShowOrHideSectionNumbers()
        {
            bool visible = true;
            try
            {


                object o = Preference.Get("sectionNumbersVisible", typeof(bool),
                                           Renvenor.BRAVEBEX.AppSecurity.Auth.Authen.GetInstance.LocalUserIdentity);
                if (o != null)
                {
                    visible = (bool)o;
                }
            }
            catch
            {
                visible = true;
            }
            this.ShowSectionNumbers(visible);
        }

        /// <summary>
        /// Pushes the setting to each Account window currently listed in mdiManager.Forms and skips
        /// other form types. Windows opened later are not touched here.
        /// </summary>
        private void ShowSectionNumbers(bool visible)
        {
            foreach (System.Windows.Forms.Form f in mdiManager.Forms)
            {
                if (f is Renvenor.BRAVEBEX.RENBELIX.DLSPRONET.Account)
                {
                    (f as Renvenor.BRAVEBEX.RENBELIX.DLSPRONET.Account).UpdateSectionNumbersVisible(visible);
                }
            }
        }
        #endregion
    }
}
