/*
 * Runs the main window's startup and handles USB serial port arrival. On load, an optional beta
 * expiry check and EULA come first, then a login dialog; only after login does it build the MDI
 * workspace, load the user's language, set menus from app settings and role, hook session events,
 * and start the backup check, backup timer and port watching. When a port appears, two independent
 * paths may run: one moves every PCLINK entry of the MCPH service to the new port, the other
 * offers to open a temporary auto-detect account. The MCPH path reads the service settings into
 * two shared fields and writes them back, so a read must come before each write.
 */
using System;
using System.IO;
using System.Threading;
using System.Reflection;
using System.Windows.Forms;
using System.Collections.Generic;
using System.Configuration;
using System.Linq;
using System.Text;
using System.Data;
using System.Net.Sockets;
using System.ComponentModel;
using Renvenor.BRAVEBEX.Common;
using Renvenor.BRAVEBEX.Common.GUI;
using Renvenor.BRAVEBEX.Common.GUI.UserControls;
using Renvenor.BRAVEBEX.Common.GUI.UserControls.Communications;
using Renvenor.BRAVEBEX.Communications.MCPH;
using Renvenor.BRAVEBEX.Translations;
using static Renvenor.BRAVEBEX.Translations.GPL;
using Renvenor.BRAVEBEX.AppSecurity.Auth;
using Renvenor.BRAVEBEX.RENBELIX.DLSPRONET;
using Renvenor.BRAVEBEX.RENBELIX.DLSPRONET.GUI;
using Renvenor.BRAVEBEX.RENBELIX.DLSPRONET.GUI.UserControls;
using Renvenor.BRAVEBEX.RENBELIX.DLSPRONET.GUI.UserControls.Windows7Integration;
using UMI = Renvenor.BRAVEBEX.UserManagerInterface;
using Microsoft.Win32;
using Renvenor.BRAVEBEX.Options.Accounts;
using Renvenor.BRAVEBEX.RENBELIX.DLSPRONET.OpsLog;
using Renvenor.BRAVEBEX.DeviceOptions;
using Renvenor.BRAVEBEX.AppSecurity.SecurityEntities;
using Renvenor.BRAVEBEX.Flash.FlashWizard;
using Renvenor.BRAVEBEX.RENBELIX.DLSPRONET.DAL.DLSPRODataFactory.StrongTypedDataSet;
using Renvenor.BRAVEBEX.RENBELIX.DLSPRONET.GUI.Controllers.WizardController;
using Renvenor.BRAVEBEX.RENBELIX.DLSPRONET.GUI.BatchProgramming;
using Renvenor.BRAVEBEX.Devices;



using Renvenor.BRAVEBEX.Common.MCPHServiceConfiguration;
using Renvenor.BRAVEBEX.ViewOptions.ViewAccounts;
using Renvenor.BRAVEBEX.ViewOptions;

using Renvenor.BRAVEBEX.RENBELIX.DLSPRONET.GUI.StartPage.startPageController;


namespace RENVENOR.BRAVEBEX.RENBELIX.DLSPRONET.GUI.DLSMDIHost
{
    public partial class frmMain : RENBELIXBaseForm
    {
        /// <summary>
        /// Any early exit here closes the form before the MDI workspace is built. Message boxes and
        /// the please-wait panel get their parent first, so the beta, EULA and login dialogs that
        /// follow can use them.
        /// </summary>
        private void frmMain_Load(object sender, EventArgs e)
        {
            GUIHelpers.FeatureUsageLog("Main form loaded");
            ShowOrHideOverrideEditorOperations();

            RENBELIXPleaseWaitController.SetPleaseWaitPanel(this.scrollArea);
            RENBELIXPleaseWaitController.InitializeParent(this);

            RENBELIXMessageBox.InitializeParent(this);
            Renvenor.BRAVEBEX.RENBELIX.DLSPRONET.accountController.CreateMDIController(this.mdiManager);
            this.dls2002ImportToolstripMenuItem.Text = LanguageController.GetTranslatedPhrase(Phrase.DLS2002DLSImport);
            this. recycleBinToolstripMenuItem.Text = LanguageController.GetTranslatedPhrase(Phrase.RecycleBin);

            // Kept hidden while the tool windows and toolbar are built, and shown again once menus
            // and toolbar are in place.
            pnlControlBar.Visible = false;


            bool beta;
            // A missing or non-boolean "beta" value leaves the beta checks off.
            if (!bool.TryParse(ConfigurationManager.AppSettings["beta"], out beta))
            {
                beta = false;
            }

            if (beta)
            {
                DateTime expireDate = GetExpireDate();
                // Strict less-than, so software whose expiry date is today still starts, and it
                // stops from the next day.
                if (expireDate < DateTime.Today)
                {
                    RENBELIXMessageBox.Show("This beta software has expired, please contact RENBELIX for the latest update",
                        -1, DialogResult.OK);
                    Close();
                    return;
                }
                else
                {
                    // The EULA shows the expiry date, and Cancel stops startup just as expiry
                    // does.
                    Login.frmEULA frm = new Login.frmEULA(expireDate);
                    if (DialogResult.Cancel == frm.ShowDialog())
                    {
                        Close();
                        return;
                    }
                }
            }

            Login.LoginForm login = new Login.LoginForm();
            // Any result other than OK, including closing the dialog, ends the application without
            // building the rest of the window.
            if (login.ShowDialog(this) != DialogResult.OK)
            {
                this.userLoggedIn = false;
                Application.Exit();
                Close();
                return;
            }

            this.userLoggedIn = true;
            // The auth instance is only taken after a successful login; everything below reads the
            // user's identity, language and server state from it.
            this.auth = Authen.GetInstance;

            if (ConfigurationHelper.StandAlone)
            {
                this.Text = ConfigurationHelper.MarketingName;
            }
            else
            {
                // For example, a marketing name "X" and server "S1" give the title "X - [S1]";
                // stand-alone installs show just the name.
                this.Text = string.Format("{0} - [{1}]", ConfigurationHelper.MarketingName, auth.GetAuthServerName());
            }

            serverOnline = !this.auth.ASServerOffline;
            mdiManager.Size = this.Size;
            this.Controls.Add(mdiManager);
            mdiManager.Visible = true;
            mdiManager.Dock = DockStyle.Fill;
            // Child index 0 makes the filled MDI area dock last, so it takes only the space left
            // by the other docked bars.
            this.Controls.SetChildIndex(mdiManager, 0);

            RestoreWindowPositions();
            displayServerStatus();
            this.currentLanguageManager = new LanguageManager();
            try
            {
                // The user's language ID picks the language; either kind of failure shows a
                // message and stops startup, and the two catches differ only in the caption.
                LanguageController.currentLanguage = new Language(auth.UserLanguageID);
            }
            catch (TypeInitializationException init)
            {
                GUIHelpers.LogException(init, "loading language files");

                RENBELIXMessageBox.Show("Cannot Load Language Files, DLSPro cannot be started." + "\r\n\r\n" + init.Message, "TypeInitializationException", -1, DialogResult.OK);

                Close();
                return;
            }
            catch (Exception x)
            {
                GUIHelpers.LogException(x, "loading language files");

                RENBELIXMessageBox.Show("Cannot Load Language Files, DLSPro cannot be started." + "\r\n\r\n" + x.Message, "Exception", -1, DialogResult.OK);
                Close();
                return;
            }

            // Only whether the key exists matters; any value, even empty, shows the item.
            if (System.Configuration.ConfigurationManager.AppSettings["OnlineHelpURL"] == null)
            {
                onlineHelpToolStripMenuItem.Visible = false;
            }
            else
            {
                onlineHelpToolStripMenuItem.Visible = true;
            }

            if (System.Configuration.ConfigurationManager.AppSettings["OnlineSurveyURL"] == null)
            {
                onlineSurveyToolStripMenuItem.Visible = false;
            }
            else
            {
                onlineSurveyToolStripMenuItem.Visible = true;
            }

            // The EULA item appears only when eula.txt sits in the application's startup folder.
            eulaToolStripMenuItem.Visible = File.Exists(Path.Combine(System.Windows.Forms.Application.StartupPath, "eula.txt"));

            // Passed by ref, so Load may replace the current language object before it is saved as
            // the last used one.
            currentLanguageManager.Load(ref LanguageController.currentLanguage, true);
            LanguageController.currentLanguage.SaveLastUsedLanguage();

            // Toolbars are translated before the tool windows and toolbar are built from them, and
            // the control bar is shown only after all four steps.
            this.translateToolBars();

            this.LoadToolWindows();

            this.SetupToolbar();

            SetupToolsMenu();

            pnlControlBar.Visible = true;

            // Session timeout and server offline and online events are only hooked for a user who
            // got past the login above.
            auth.OnSessionTimeOut += new EventHandler(auth_OnSessionTimeOut);
            auth.OnSessionIsAboutTimeOut += new EventHandler(auth_OnSessionIsAboutTimeOut);
            auth.OnASServerOffline += new EventHandler(auth_OnASServerOffline);
            auth.OnASServerOfflineRestore += new EventHandler(auth_OnASServerOfflineRestore);

            this.Visible = true;

            ShowOrHideQuickLaunch();
            ShowOrHideToolbar();
            ShowOrHideSectionNumbers();
            // Opens the start page by calling its menu handler with null sender and arguments.
            itmViewStartPage_Click(null, null);
            CommunicationsStatusNotificationManager.Start();

            // Convert.ToBoolean turns a missing key (null) into false, keeping bulk programming; a
            // value that is not a boolean string throws here.
            if (Convert.ToBoolean(System.Configuration.ConfigurationManager.AppSettings["HideBatchProgramming"]))
            {
                toolsToolStripMenuItem.DropDownItems.Remove(bulkProgramming);
            }

            //Param: Show/Hde Settings Sub Menu
            if (System.Configuration.ConfigurationManager.AppSettings["ToolsSettingsVisible"] == null || System.Configuration.ConfigurationManager.AppSettings["ToolsSettingsVisible"] == "false")
            {
                // Hidden only when the key is missing or exactly "false" (case-sensitive); any
                // other value, such as "False", shows Settings.
                this.settingsToolStripMenuItem.Visible = false;
            }
            else
            {
                this.settingsToolStripMenuItem.Visible = true;


                // With Settings shown, the toolbar and quick-launch toggles are taken out of the
                // View menu.
                this.viewToolStripMenuItem.DropDownItems.Remove(this.toolbarVisible);
                this.viewToolStripMenuItem.DropDownItems.Remove(this.quickLaunchWindowToolStripMenuItem);
            }

            // Taskbar progress starts only for the exact value "true".
            if (System.Configuration.ConfigurationManager.AppSettings["Windows7IntegrationFeatures"] != null &&
                System.Configuration.ConfigurationManager.AppSettings["Windows7IntegrationFeatures"] == "true")
            {
                Window7Integration.StartTaskbarProgress();
            }

            if (System.Configuration.ConfigurationManager.AppSettings["MarketDefaultsCompareVisible"] != null)
            {
                bool visible = false;
                // A value that does not parse leaves the menu item as the designer set it.
                if (bool.TryParse(System.Configuration.ConfigurationManager.AppSettings["MarketDefaultsCompareVisible"], out visible))
                {
                    this.compareMarketDefaultsToolStripMenuItem.Visible = visible;
                }
            }
            this.sendFeedbackToolStripMenuItem.Visible = false;
            // A missing key counts as "true"; even then the item appears only if
            // DLSFeedbackStandalone.exe sits next to the application.
            if (System.Configuration.ConfigurationManager.AppSettings["ShowSubmitFeedback"] == null ||
                System.Configuration.ConfigurationManager.AppSettings["ShowSubmitFeedback"] == "true")
            {
                this.sendFeedbackToolStripMenuItem.Visible = File.Exists(Path.Combine(System.Windows.Forms.Application.StartupPath, "DLSFeedbackStandalone.exe"));
            }


            // A static delegate, so every job grid opens accounts through the account controller.
            CommunicationJobGridControl.openAccountDelegate = new CommunicationJobGridControl.OpenAccount(Renvenor.BRAVEBEX.RENBELIX.DLSPRONET.accountController.OpenAccountForm);

            ShowSQLiteBackupRestoreMenuItem();

            ShowConfigurationManagerRoutingEditor();
            // Update checks, the backup check and the daily backup timer are set up only for
            // operators with read-write system maintenance.
            if (OperatorRoleHelper.SystemMaintenance == Renvenor.BRAVEBEX.ViewOptions.OperatorRoleStates.ReadWrite)
            {
                if (!AppSettingsForm.IsLocalUpdatesEnabled)
                {
                    updatesToolStripMenuItem.Visible = false;
                }
                else
                {
                    updatesToolStripMenuItem.Visible = true;
                    CheckForUpdate();
                }

                //check for backup (throw on new thread so the logon goes faster)
                Thread backupCheckThread = new Thread(CheckForBackup);
                // Runs the backup check on its own thread so the rest of the load does not wait
                // for it.
                backupCheckThread.Start();

                //setup Daily Backup timer (optional)
                try
                {
                    //Last Backup Timer
                    dailyBackupTimer = new System.Windows.Forms.Timer();
                    // 24 × 1000 × 60 × 60 = 86,400,000 ms, which fits in an int; the first tick
                    // comes only after a full day of running, not at startup.
                    dailyBackupTimer.Interval = 24 * 1000 * 60 * 60; //24 hours
                    dailyBackupTimer.Tick += new EventHandler(dailyBackupTimer_Tick);
                    dailyBackupTimer.Start();
                }
                catch { }
            }

            //AutoDetect MiMic PCLINK
            bool pclinkAutoDetectEnabled = false;
            // A missing or non-boolean setting leaves the PCLINK auto-detect menu item hidden.
            bool.TryParse(ConfigurationManager.AppSettings["AutoDetectPCLinkSupported"], out pclinkAutoDetectEnabled);
            this.pCLINKAutoDetectPanelToolStripMenuItem.Visible = pclinkAutoDetectEnabled;


            bool comportDetectSupported = false;
            bool.TryParse(ConfigurationManager.AppSettings["ComportDetectSupported"], out comportDetectSupported);

            bool comportFilterFlag = true;
            // The per-user "filterSerialPortByManufacturer" preference is true when never stored,
            // and is passed on to port monitoring.
            Object obj = Preference.Get("filterSerialPortByManufacturer", typeof(bool), Authen.GetInstance.LocalUserIdentity);
            if (obj != null)
            {
                comportFilterFlag = (bool)obj;
            }

            if (comportDetectSupported)
            {
                // Port monitoring starts only when ComportDetectSupported is true; the handlers
                // are attached before monitoring begins, so no port reported is missed.
                SerialPortWatcher.comportAdded += new EventHandler(SerialPortWatcher_comportAdded);
                SerialPortWatcher.comportRemoved += new EventHandler(SerialPortWatcher_comportRemoved);
                SerialPortWatcher.MonitorForNewPorts(comportFilterFlag);
                
            }

            // Menu captions are set again here, after the user's language has been loaded above.
            fileToolStripMenuItem.Text = LanguageController.GetTranslatedPhrase(Phrase.File);
            newAccountToolStripMenuItem.Text = LanguageController.GetTranslatedPhrase(Phrase.NewAccountMenu);
            accountGroupMaintenanceToolStripMenuItem.Text = LanguageController.GetTranslatedPhrase(Phrase.AccountGroupMaintenanceMenu);
            recentFilesToolStripMenuItem.Text = LanguageController.GetTranslatedPhrase(Phrase.RecentFiles);
            exitToolStripMenuItem.Text = LanguageController.GetTranslatedPhrase(Phrase.Exit);
            viewToolStripMenuItem.Text = LanguageController.GetTranslatedPhrase(Phrase.View);
            startPageToolStripMenuItem.Text = LanguageController.GetTranslatedPhrase(Phrase.StartPage);
            quickLaunchWindowToolStripMenuItem.Text = LanguageController.GetTranslatedPhrase(Phrase.QuickLaunchWindow);
            toolbarVisible.Text = LanguageController.GetTranslatedPhrase(Phrase.ToolBarVisible);
            showLastMessageToolStripMenuItem.Text = LanguageController.GetTranslatedPhrase(Phrase.Out_lookBar);
            usersOnlineToolstripMenuItem.Text = LanguageController.GetTranslatedPhrase(Phrase.UsersOnline);
            openAccountsToolstripMenuItem.Text = LanguageController.GetTranslatedPhrase(Phrase.OpenAccounts);
            activeCommunicationsToolStripMenuItem.Text = LanguageController.GetTranslatedPhrase(Phrase.ActiveCommunications);
            communicationsRoutingTableToolStripMenuItem.Text = LanguageController.GetTranslatedPhrase(Phrase.CommunicationsRoutingTableMenu);

            activeCommunicationsToolStripMenuItem.Text = LanguageController.GetTranslatedPhrase(Phrase.ActiveCommunications);
            recentActivityToolStripMenuItem.Text = LanguageController.GetTranslatedPhrase(Phrase.RecentAccounts);

            toolsToolStripMenuItem.Text = LanguageController.GetTranslatedPhrase(Phrase.Tools);
            languageManagerToolStripMenuItem.Text = LanguageController.GetTranslatedPhrase(Phrase.Language);

            dLSOperatorMaintenanceToolStripMenuItem.Text = LanguageController.GetTranslatedPhrase(Phrase.OperatorMaintenanceMenu);
            userManagerToolStripMenuItem.Text = LanguageController.GetTranslatedPhrase(Phrase.UserManagerMenu);
            permissionManagerToolStripMenuItem.Text = LanguageController.GetTranslatedPhrase(Phrase.PermissionMaintenanceMenu);
            editCurrentUserToolStripMenuItem.Text = LanguageController.GetTranslatedPhrase(Phrase.ChangePasswordMenu);

            templateMaintenanceToolStripMenuItem.Text = LanguageController.GetTranslatedPhrase(Phrase.TemplateMaintenance);
            flashWizardToolStripMenuItem.Text = LanguageController.GetTranslatedPhrase(Phrase.FlashWizard);
            settingsToolStripMenuItem.Text = LanguageController.GetTranslatedPhrase(Phrase.Settings);

            bulkProgramming.Text = LanguageController.GetTranslatedPhrase(Phrase.BulkProgramming);
            statisticsViewToolStripMenuItem.Text = LanguageController.GetTranslatedPhrase(Phrase.StatisticsViewer);
            backupDatabaseToolStripMenuItem.Text = LanguageController.GetTranslatedPhrase(Phrase.BackupDatabaseMenu);
            recycleBinToolstripMenuItem.Text = LanguageController.GetTranslatedPhrase(Phrase.RecycleBin);

            windowMenuItem.Text = LanguageController.GetTranslatedPhrase(Phrase.Window);
            closeAllTabsMenuItem.Text = LanguageController.GetTranslatedPhrase(Phrase.CloseAllTabsMenuItem);

            helpToolStripMenuItem.Text = LanguageController.GetTranslatedPhrase(Phrase.Help);
            dls2002ImportToolstripMenuItem.Text = LanguageController.GetTranslatedPhrase(Phrase.DLS2002DLSImport);

            copyLogFilesToServerToolStripMenuItem.Text = LanguageController.GetTranslatedPhrase(Phrase.CopyLogFilesToServer);
            aboutDLSProToolStripMenuItem.Text = LanguageController.GetTranslatedPhrase(Phrase.About);

            onlineHelpToolStripMenuItem.Text = LanguageController.GetTranslatedPhrase(Phrase.OnlineHelp);
            eulaToolStripMenuItem.Text = LanguageController.GetTranslatedPhrase(Phrase.EULA);
            updatesToolStripMenuItem.Text = LanguageController.GetTranslatedPhrase(Phrase.Updates);
            showInstalledUpdatesToolStripMenuItem.Text = LanguageController.GetTranslatedPhrase(Phrase.ShowInstalledUpdatesMenu);
            manuallyInstallUpdateToolStripMenuItem.Text = LanguageController.GetTranslatedPhrase(Phrase.OpenUpdateFileMenu);
            checkForUpdatesToolStripMenuItem.Text = LanguageController.GetTranslatedPhrase(Phrase.CheckForUpdatesMenu);
            sendFeedbackToolStripMenuItem.Text = LanguageController.GetTranslatedPhrase(Phrase.SubmitFeedback);


            // The translated caption is a format string that takes the marketing name.
            this.dLSOperatorMaintenanceToolStripMenuItem.Text = string.Format(LanguageController.GetTranslatedPhrase(Phrase.DLSOperatorMaintenance), ConfigurationHelper.MarketingName);
            this.wizardgo_toolStripButton1.Text = LanguageController.GetTranslatedPhrase(Phrase.Wizard);

            variantEditor.Text = LanguageController.GetTranslatedPhrase(Phrase.VariantEditor);

            remoteInspectionToolStripMenuItem.Text = LanguageController.GetTranslatedPhrase(Phrase.RemoteInspection);

            // Two translated phrases joined by one space character.
            this.pCLINKAutoDetectPanelToolStripMenuItem.Text = LanguageController.GetTranslatedPhrase(Phrase.AutoDetect) + ' ' + LanguageController.GetTranslatedPhrase(Phrase.MimicPCLink);

            // Both prompts come last, when the main window is already visible.
            CheckForAvailableLanguagePrompt();
            CheckForAvailableSurveyPrompt();

        }
        #region AutoDetect USB Com Port

        /// <summary>
        /// Only logs the removed port name; no settings change on removal.
        /// </summary>
        void SerialPortWatcher_comportRemoved(object sender, EventArgs e)
        {
            Log.Info("Port Removed " + (e as SerialPortWatcher.PortChangedEventArgs).ComportName);
        }

        /// <summary>
        /// Settings default to off and per-user preferences to on, and both are read again on every
        /// event. The PCLINK port update needs ComportDetectSupported plus comportDetectEnabled,
        /// and the auto-detect prompt needs AutoDetectPCLinkSupported plus
        /// autoDetectPCLinkSupported; the two paths don't depend on each other.
        /// </summary>
        void SerialPortWatcher_comportAdded(object sender, EventArgs e)
        {
            Log.Info("New Port found " + (e as SerialPortWatcher.PortChangedEventArgs).ComportName);
            bool comportDetectEnabled = true;
            bool autoDetectEnabled = true;

            bool supportPCLINKAutoDetect = false;
            bool supportComportAutoDetect = false;

            bool.TryParse(ConfigurationManager.AppSettings["ComportDetectSupported"], out supportComportAutoDetect);
            Object obj = Preference.Get("comportDetectEnabled", typeof(bool), Authen.GetInstance.LocalUserIdentity);
            if (obj != null)
            {
                // A missing preference leaves detection on by default.
                comportDetectEnabled = (bool)obj;
            }

            bool.TryParse(ConfigurationManager.AppSettings["AutoDetectPCLinkSupported"], out supportPCLINKAutoDetect);
            // As above, a missing "autoDetectPCLinkSupported" preference leaves the prompt on.
            obj = Preference.Get("autoDetectPCLinkSupported", typeof(bool), Authen.GetInstance.LocalUserIdentity);
            if (obj != null)
            {
                autoDetectEnabled = (bool)obj;
            }

            SerialPortWatcher.PortChangedEventArgs arg = e as SerialPortWatcher.PortChangedEventArgs;

            // Both the per-user preference and the app setting must be true before the MCPH
            // service is touched.
            if (comportDetectEnabled)
            {
                if (supportComportAutoDetect)
                {
                    //Mimic PCLINK
                    UpdatePCLinkComport(arg.ComportName);
                }
            }

            if (autoDetectEnabled)
            {
                if (supportPCLINKAutoDetect)
                {
                    //Auto Detect Box
                    Invoke(new MethodInvoker(() =>
                    {
                        // Invoke runs the prompt on the form's thread and waits until it returns,
                        // so the raising thread is held while the question is open.
                        AutoDetectTempPanel(arg.ComportDescription, arg.Manufacturer);
                    }));
                }
            }
        }

        /// <summary>
        /// Loads the MCPH settings into the shared fields, points each PCLINK entry not already on
        /// the new port at it, and sends the list back only if something changed. For example,
        /// PCLINK on COM3 and a new COM5 give COM5 in the entry, oldPort COM3, and a toast built
        /// from (COM5, COM3). With several PCLINK entries, oldPort keeps the last one changed. Any
        /// exception is ignored.
        /// </summary>
        private void UpdatePCLinkComport(string lastPortChanged)
        {
            
            try
            {
                bool portChanged = false;
                string oldPort = string.Empty;
                
                // The return value is not checked; the list below is whatever the fields hold
                // after the call.
                GetMCPHSettings();
                

                if (mCPHserviceCommList != null)
                {
                    foreach (Renvenor.BRAVEBEX.Common.MCPHServiceConfiguration.MCPHComm comm in mCPHserviceCommList)
                    {
                        // Entries already on the new port are left alone, so a port that PCLINK
                        // already uses sends nothing and shows no toast.
                        if (comm.m_strModemType == "PCLINK" && comm.m_strCommDeviceName != lastPortChanged)
                        {
                            oldPort = comm.m_strCommDeviceName;
                            comm.m_strCommDeviceName = lastPortChanged;
                            portChanged = true;
                        }
                    }

                    if (portChanged)
                    {
                        SetMCPHSettings(lastPortChanged);
                        // The translated phrase is looked up once and kept in a field for later
                        // port changes.
                        if (string.IsNullOrWhiteSpace(pclinkPortChangeNotificationPhrase))
                        {
                            pclinkPortChangeNotificationPhrase = LanguageController.GetTranslatedPhrase(Phrase.PCLINKPortChangeNotificationMessage);
                        }

                        string notificationMessage =
                            string.Format(pclinkPortChangeNotificationPhrase, lastPortChanged, oldPort);

                        // The message is wrapped in a div with padding markup before it is passed
                        // to the toast.
                        notificationMessage = "<div padding=\"10,10,10,10\">" + notificationMessage + "</div>";

                        // The toast appears at the top centre of this form with a blue glow; 10000
                        // is passed as its display time.
                        DevComponents.DotNetBar.ToastNotification.Show(this,
                            notificationMessage,
                            null,10000, DevComponents.DotNetBar.eToastGlowColor.Blue, DevComponents.DotNetBar.eToastPosition.TopCenter);
                    }
                }
            }
            catch{}
        }

        /// <summary>
        /// Fills mCPHcurrentService and mCPHserviceCommList from the MCPH controller and returns
        /// true. A socket error logs "Unable to connect" and any other error logs the exception;
        /// both return false and don't clear the fields.
        /// </summary>
        private bool GetMCPHSettings()
        {
            string mcphip = ConfigurationManager.AppSettings["LocalMCPHIPAddress"];

            try
            {
                string str = MCPHController.GetInstance().ReadSettings();

                // An empty reply becomes an exception that the general catch below logs, returning
                // false.
                if (string.IsNullOrEmpty(str))
                    throw new ApplicationException("No data was received from the MCPH service when requesting its settings");


                // Replace removes every <ROOT> and </ROOT> tag in the text before it is
                // deserialized, not only the outer pair.
                str = str.Replace("<ROOT>", "");
                str = str.Replace("</ROOT>", "");

                this.mCPHcurrentService = MCPHConfig.DeserializeFromString(str);

                this.mCPHserviceCommList = new List<MCPHComm>();

                // The field ends up as the deserialized config's AllTypes list; the empty list
                // made just above is discarded.
                this.mCPHserviceCommList = mCPHcurrentService.m_mcphCommList.AllTypes;

                return true;
            }
            catch (SocketException)
            {
                Log.Error("Unable to connect to MCPH");
                return false;
            }
            catch (Exception ex)
            {
                Log.Error("Unable to read MCPH settings", ex);
            }

            return false;
        }

        /// <summary>
        /// Puts the edited comm list back into the config read by GetMCPHSettings, sends it to the
        /// service, and saves the PCLinkPort preference. The preference becomes "none" when the
        /// config has no PCLINK comm array or an empty one; otherwise it is the given port. Without
        /// an earlier successful read, mCPHcurrentService is null and this ends in the catch.
        /// </summary>
        private void SetMCPHSettings(string comport)
        {
            try
            {
                this.mCPHcurrentService.m_mcphCommList.AllTypes = this.mCPHserviceCommList;

                MCPHController.GetInstance().SendSettings(MCPHConfig.SerializeToString(this.mCPHcurrentService));



                if (this.mCPHcurrentService.m_mcphCommList.CMCPHPCLinkComm == null
                    || this.mCPHcurrentService.m_mcphCommList.CMCPHPCLinkComm.Length == 0)
                {
                    Preference.Set("PCLinkPort", "none");
                   
                }
                else
                {
                    Preference.Set("PCLinkPort", comport);
                }

                Log.Info("Configuration changes to the MCPH service have been saved");
            }
            catch (Exception ex)
            {
                Log.Error("Unable to save settings", ex);

                // Any failure in sending or saving is logged and shown to the user as a translated
                // "cannot save" message.
                RENBELIXMessageBox.Show(LanguageController.GetTranslatedPhrase(Phrase.CANNOTSAVEDATA), -1, DialogResult.OK);
            }

        }

        private void pCLINKAutoDetectPanelToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // The menu item skips the question and opens the auto-detect account at once.
            AutoDetectTempPanelDirect();
        }

        private void AutoDetectTempPanel(string description, string manufacturer)
        {
            // The device is named to the user as "manufacturer - description".
            string strMessage = string.Format(LanguageController.GetTranslatedPhrase(Phrase.PCLinkDevicePluggedMessage), manufacturer + " - " + description);
            // The temporary account is created only when the user answers Yes.
            if (DialogResult.Yes == RENBELIXMessageBox.Show(strMessage, MessageBoxButtons.YesNo, 60000, DialogResult.Yes))
            {
                AutoDetectTempPanelDirect();
            }
        }

        private void AutoDetectTempPanelDirect()
        {
            // Each call adds a new temporary account, then opens it for auto-detect by name and
            // ID.
            ViewAccount currentAccount = CreateTempAccount();
            Renvenor.BRAVEBEX.RENBELIX.DLSPRONET.accountController.OpenAccountForAutoDetect(currentAccount.AccountName, currentAccount.AccountID);
        }

        private ViewAccount CreateTempAccount()
        {
            DeviceManager dm = new DeviceManager();
            List<Device> supportedDevices = dm.GetSupportedDevices();
            // First throws if no supported device has base phrase 11580, so this needs that device
            // in the supported list.
            Device d = supportedDevices.Where(vd => vd.BasePhraseID == 11580).First();
            // GetTempFileName creates an empty file in the temp folder and returns its path; only
            // the file name part is used as a unique account name, and the file is then deleted.
            string tempFile = Path.GetTempFileName();
            string uniqueName = Path.GetFileNameWithoutExtension(tempFile);
            File.Delete(tempFile);
            // Sets the logged-in user's principal on the current thread before the group and
            // account managers below are used.
            Thread.CurrentPrincipal = Renvenor.BRAVEBEX.AppSecurity.Auth.Authen.GetInstance.GetRENBELIXPrincipal();

            string tempAccountGroupName = LanguageController.GetTranslatedPhrase(Phrase.TempAccountGroupName);

            ViewAccount account = new ViewAccount();

            ViewAccountDevice device = new ViewAccountDevice(d, account);
            // An existing group with the translated temp-group name is reused; otherwise one is
            // created under the root group. Because the name is translated, another language looks
            // for, and may create, another group.
            ViewAccountGroup group = ViewAccountGroupManager.FindGroupByName(tempAccountGroupName);
            if (group == null)
            {
                group = new ViewAccountGroup();
                group.ParentID = ViewAccountGroupManager.RootGroup.GroupID;
                group.GroupName = tempAccountGroupName;
                group.Description = tempAccountGroupName;
                ViewAccountGroupManager gm = new ViewAccountGroupManager();
                // The group is passed by ref, and its GroupID is read below when the account is
                // placed in it.
                gm.CreateGroup(ref group);
            }

            Contactor contact = new Contactor();
            contact.CustomerAccountName = uniqueName;
            account.AccountName = uniqueName;
            account.GroupID = group.GroupID;
            // The account gets one contact, whose customer name is the same unique name, and one
            // device built from the supported device chosen above.
            account.Contacts.Add(contact);
            account.AccountDevices.Add(device);
            
            ViewAccountManager am = ViewAccountManager.GetInstance();
            // The account is stored through the account manager instance before it is returned to
            // be opened.
            am.AddAccount(account);

            return account;
        }
        #endregion AutoDetect USB Com Port

        /// <summary>
        /// Asks at most once per user about downloading a translation: both settings must parse as
        /// true, the operator needs read-write admin functions, and the "initialLanguagePrompt"
        /// preference must be unset. The preference is saved after either answer, so later logins
        /// skip the question.
        /// </summary>
        void CheckForAvailableLanguagePrompt()
        {
            bool showDownloadTranslation = false;
            bool showInitialPrompt = false;

            if(!bool.TryParse(ConfigurationManager.AppSettings["ShowDownloadTranslation"], out showDownloadTranslation))
            {
                showDownloadTranslation = false;
            }
            if (!bool.TryParse(ConfigurationManager.AppSettings["ShowInitialTranslationPrompt"], out showInitialPrompt))
            {
                showInitialPrompt = false;
            }
            if (showDownloadTranslation)
            {
                if (showInitialPrompt && OperatorRoleHelper.AdminFunctions == OperatorRoleStates.ReadWrite)
                {
                    Object obj = Preference.Get("initialLanguagePrompt", typeof(bool), Authen.GetInstance.LocalUserIdentity);
                    if (obj == null)
                    {
                        var culture = System.Globalization.CultureInfo.CurrentCulture.Name;
                        StringBuilder str = new StringBuilder();
                        str.AppendLine(LanguageController.GetTranslatedPhrase(Phrase.DoYouWantToDownloadNewTranslationLanguageFile));

                        // The default answer is No.
                        if (DialogResult.Yes == RENBELIXMessageBox.Show(str.ToString(), System.Windows.Forms.MessageBoxButtons.YesNo, -1, DialogResult.No))
                        {
                            // Opens the language manager through its menu handler, then takes its
                            // open instance to show the download form.
                            languageManagerToolStripMenuItem_Click(null, null);
                            var currentActiveLanguageForm = frmTranslationsGUI.getChildInstance();
                            currentActiveLanguageForm.ShowFTPForm();
                        }

                        Preference.Set("initialLanguagePrompt", true);
                    }
                }
            }
        }
    }
}
