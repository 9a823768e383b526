/*
 * Handles the main window's menus, its reaction to the authentication server, and its shutdown. It
 * fills menu and toolbar items with translated text and images, and copies debug toolbar buttons
 * into a menu. It opens child windows through mdiManager and persists the window's size and
 * position. Authentication-server events are marshalled onto the UI thread, set the shared
 * serverOnline flag, and drive SetServerStatus. When the server is offline, SetServerStatus
 * schedules a modal offline dialog through a timer; cancelling that dialog force-exits the app.
 * The fields serverOnline, offlineForm, quickController, frmClosing and userLoggedIn carry this
 * state between the event handlers.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Configuration;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Reflection;
using System.Runtime.Remoting;
using System.Runtime.Serialization.Formatters.Soap;
using System.Windows.Forms;

using Renvenor.BRAVEBEX.ViewOptions;
using Renvenor.BRAVEBEX.ViewOptions.ViewAccounts;
using Renvenor.BRAVEBEX.ViewOptions.ViewCommunicationsStatus;
using Renvenor.BRAVEBEX.Translations;
using static Renvenor.BRAVEBEX.Translations.GPL;
using Renvenor.BRAVEBEX.AppSecurity.Auth;
using Renvenor.BRAVEBEX.Common;
using Renvenor.BRAVEBEX.Common.GUI;
using Renvenor.BRAVEBEX.RENBELIX.DLSPRONET.GUI;
using Renvenor.BRAVEBEX.RENBELIX.DLSPRONET.GUI.NotificationWindowController;
using Renvenor.BRAVEBEX.RENBELIX.DLSPRONET.GUI.QuickLaunchController;
using Renvenor.BRAVEBEX.RENBELIX.DLSPRONET.GUI.StartPage;
using Renvenor.BRAVEBEX.RENBELIX.DLSPRONET.GUI.UserControls.Windows7Integration;
using Renvenor.BRAVEBEX.RENBELIX.DLSPRONET.OpsLog;

using DevComponents.DotNetBar;
using Renvenor.BRAVEBEX.UserManagerInterface;

namespace RENVENOR.BRAVEBEX.RENBELIX.DLSPRONET.GUI.DLSMDIHost
{
	public partial class frmMain : RENBELIXBaseForm, Renvenor.BRAVEBEX.Common.GUI.IBaseForm
	{
        /// <summary>
        /// Sets translated captions and images on the menu and toolbar items, adds the wizards,
        /// then decides which optional menus are visible. Every caption is read from
        /// LanguageController, so this needs the current language already loaded. Order matters
        /// only where one item copies another item's value.
        /// </summary>
        private void SetupToolbar()
        {
            tbStartPage.Image = ImageFactory.getImage("MainForm.StartPage.png");
            tbStartPage.Text = LanguageController.GetTranslatedPhrase(Phrase.StartPageDescription);
            // The tooltip copies the already translated Text, so it must stay after the Text
            // assignment.
            tbStartPage.ToolTipText = tbStartPage.Text;

            recentFilesToolStripMenuItem.Text = LanguageController.GetTranslatedPhrase(Phrase.Recent);

            windowMenuItem.Text = LanguageController.GetTranslatedPhrase(Phrase.WindowMenu);

            quickLaunchWindowToolStripMenuItem.Text = LanguageController.GetTranslatedPhrase(Phrase.QuickLaunchItem);

            wizardgo_toolStripButton1.Text = LanguageController.GetTranslatedPhrase(Phrase.WizardsWord);
            wizardgo_toolStripButton1.ToolTipText = wizardgo_toolStripButton1.Text;
            toolbarVisible.Text = LanguageController.GetTranslatedPhrase(Phrase.ShowToolBar);

            aboutDLSProToolStripMenuItem.Image = ImageFactory.getImage("MainForm.helpAbout.png");
            // Reuses the image loaded into tbStartPage above. Moving this line before that
            // assignment would copy whatever image the button held earlier.
            startPageToolStripMenuItem.Image = tbStartPage.Image;
            exitToolStripMenuItem.Image = ImageFactory.getImage("Generic.close.png");
            permissionManagerToolStripMenuItem.Image = ImageFactory.getImage("UserManager.users.png");
            userManagerToolStripMenuItem.Image = ImageFactory.getImage("UserManager.users.png");
            languageManagerToolStripMenuItem.Image = ImageFactory.getImage("Translation.ToolbarImages.NewTranslation.png");

            configurePCLinkToolStripMenuItem.Text = LanguageController.GetTranslatedPhrase(Phrase.ConfigurePCLink);
            configurePCLinkToolStripMenuItem.Image = ImageFactory.getImage("Comms.db9_small.png");

            wizardgo_toolStripButton1.Image = ImageFactory.getImage("Generic.Tool.png");
            newAccountToolStripMenuItem.Text = LanguageController.GetTranslatedPhrase(Phrase.NewWord);
            newAccountToolStripMenuItem.Image = ImageFactory.getImage("SearchResult.NewDocument.png");
            accountGroupMaintenanceToolStripMenuItem.Text = LanguageController.GetTranslatedPhrase(Phrase.BatchMaintenance);
            accountGroupMaintenanceToolStripMenuItem.Image = ImageFactory.getImage("Generic.folder.png");
            templateMaintenanceToolStripMenuItem.Text = LanguageController.GetTranslatedPhrase(Phrase.TemplateMaintenance);
            flashWizardToolStripMenuItem.Text = LanguageController.GetTranslatedPhrase(Phrase.DLSProFlashDeviceWizard);

            statisticsViewToolStripMenuItem.Text = LanguageController.GetTranslatedPhrase(Phrase.StatisticsView);

            editCurrentUserToolStripMenuItem.Text = LanguageController.GetTranslatedPhrase(Phrase.EditCurrentUser);
            settingsToolStripMenuItem.Text = LanguageController.GetTranslatedPhrase(Phrase.SettingsView);
            backupDatabaseToolStripMenuItem.Text = LanguageController.GetTranslatedPhrase(Phrase.BackupDb);
            BatchProgrammingMenuItem.Text= LanguageController.GetTranslatedPhrase(Phrase.BatchProgramming);
            updatesToolStripMenuItem.Text = LanguageController.GetTranslatedPhrase(Phrase.DLSProUpdatesGroupTitle);
            manuallyInstallUpdateToolStripMenuItem.Text = LanguageController.GetTranslatedPhrase(Phrase.ManuallyInstallAnUpdate);
            checkForUpdatesToolStripMenuItem.Text = LanguageController.GetTranslatedPhrase(Phrase.CheckForUpdates);
            sendFeedbackToolStripMenuItem.Text = LanguageController.GetTranslatedPhrase(Phrase.SendFeedBack);
            showInstalledUpdatesToolStripMenuItem.Text = LanguageController.GetTranslatedPhrase(Phrase.DisplayInstalledUpdates);

            // Install and manage RSM updates
            remoteInspectionToolStripMenuItem.Image = ImageFactory.getImage("RSM.RSM.png", 16, 16);
            //DI708630: Set DLS 2002 import text
            dls2002ImportToolstripMenuItem.Text = LanguageController.GetTranslatedPhrase(Phrase.Import2002Database);

            AddWizards();

            // How InstallationType is read: a missing key gives false, and "standalone" in any
            // letter case gives false. Any other value, including an empty string, gives true. For
            // example "Server" gives true and "StandAlone" gives false.
            bool isDistributedClientServer = false;
            if (ConfigurationManager.AppSettings["InstallationType"] != null)
            {
                if (ConfigurationManager.AppSettings["InstallationType"].ToLower() == "standalone")
                {
                    isDistributedClientServer = false;
                }
                else
                {
                    isDistributedClientServer = true;
                }
            }
            // The export-to-server item gets its caption only in the distributed case; in a
            // standalone install it is just hidden.
            if (isDistributedClientServer)
            {
                copyLogFilesToServerToolStripMenuItem.Text = LanguageController.GetTranslatedPhrase(Phrase.ExportFilesToServer);
                copyLogFilesToServerToolStripMenuItem.Visible = true;
            }
            else
            {
                copyLogFilesToServerToolStripMenuItem.Visible = false;
            }
            activeCommunicationsToolStripMenuItem.Text = LanguageController.GetTranslatedPhrase(Phrase.ActiveCommunications);

            recentActivityToolStripMenuItem.Text = LanguageController.GetTranslatedPhrase(Phrase.RecentAc);
            usersOnlineToolstripMenuItem.Image = ImageFactory.getImage("UserManager.user.png");
            activeCommunicationsToolStripMenuItem.Image = ImageFactory.getImage("Generic.Devices.png");
            recentActivityToolStripMenuItem.Image = ImageFactory.getImage("Generic.OperationsLog.png");
            openAccountsToolstripMenuItem.Image = ImageFactory.getImage("SearchResult.OpenAccount.png");
            dls2002ImportToolstripMenuItem.Image = ImageFactory.getImage("Generic.Import.png");
            recycleBinToolstripMenuItem.Image = ImageFactory.getImage("Generic.Delete.png");
            statisticsViewToolStripMenuItem.Image = ImageFactory.getImage("MainForm.graph.png");
            //users/operators menus configuration
            dLSOperatorMaintenanceToolStripMenuItem.Visible = true;
            userManagerToolStripMenuItem.Visible = false;
            permissionManagerToolStripMenuItem.Visible = false;
        }

        /// <summary>
        /// Shows the debug menu and adds one menu entry for each ToolStripButton on debugToolStrip,
        /// then one for variantEditor. Items of other types, such as separators, are skipped.
        /// Nothing clears debugMenuItem.DropDownItems first, so a second call would add every entry
        /// again.
        /// </summary>
        private void AddDebugMenuOptions()
        {
            debugMenuItem.Visible = true;
            foreach (var item in debugToolStrip.Items)
            {
                if (item is ToolStripButton)
                {
                    AddDebugMenuItem(item as ToolStripButton);
                }
            }

            AddDebugMenuItem(variantEditor);
        }

         /// <summary>
         /// Builds a menu entry from the button's current text and image and keeps the button
         /// itself in Tag for debugItem_Click. The text is read once here, so later changes to the
         /// button's text do not reach the menu.
         /// </summary>
         private void AddDebugMenuItem(ToolStripButton toolStripButton)
        {
            ToolStripMenuItem newItem = new ToolStripMenuItem();
            newItem.Text = toolStripButton.Text;
            newItem.Image = toolStripButton.Image;
            newItem.Click += new EventHandler(debugItem_Click);
            newItem.Tag = toolStripButton;
            debugMenuItem.DropDownItems.Add(newItem);
        }

        /// <summary>
        /// Forwards the menu click to the button stored in Tag, so the button's own Click handlers
        /// do the work. An entry whose Tag is not a ToolStripButton would throw a
        /// NullReferenceException here.
        /// </summary>
        private void debugItem_Click(object sender, EventArgs e)
        {
            ((sender as ToolStripMenuItem).Tag as ToolStripButton).PerformClick();
        }

		/// <summary>
		/// Runs SetServerStatus synchronously on the UI thread. Its callers, serverIsOffline and
		/// serverIsOnline, already run through Invoke.
		/// </summary>
		private void displayServerStatus()
		{
			this.Invoke(new MethodInvoker(this.SetServerStatus));
		}

		/// <summary>
		/// Shuts the client down after the server session is lost. The steps run in order: stop
		/// notifications, stop communication-status updates, abort the logging thread, then exit.
		/// Any exception is swallowed, so a throw in an early step also skips the later ones,
		/// including Application.Exit.
		/// </summary>
		private void ServerOfflineForcedClose()
		{
		    GUIHelpers.LogException("closing client. Servers session has timed out.");
			try
			{
				CommunicationsStatusNotificationManager.Stop();
                NotificationWindow.UninitializeNotificationWindow();
				ViewAccountManager.StopAllCommunicationStatusNotify();
				Log.AbortLoggingThread();
				Application.Exit();
			}
			catch
			{
			}
		}
		/// <summary>
		/// Acts on serverOnline. When the server is back, it tells an open offline dialog, shows
		/// the main form again, and force-closes if the auth session is no longer valid. When the
		/// server is down, it updates the quick launch panel and schedules the offline dialog. Both
		/// branches touch quick launch and the main form only after quickController exists, which
		/// happens the first time the start page opens.
		/// </summary>
		private void SetServerStatus()
		{
		    if (serverOnline)
			{
			    //close the form if its open
			    if (offlineForm != null)
			    {
			        offlineForm.ServerRestored();
			    }
                
				if (quickController != null)
				{
					// The main form was hidden by offlineFormTimer_Tick. DoEvents lets it repaint
					// before the modal message box below.
					this.Show();
					Application.DoEvents();

					if (!this.auth.IsAuthenticated)
					{
						RENBELIXMessageBox.Show(LanguageController.GetTranslatedPhrase(Phrase.ConnectionRestartMessage, ConfigurationHelper.MarketingName), LanguageController.GetTranslatedPhrase(Phrase.UpgradeDLSPro), -1, DialogResult.OK);
						// Application.Exit does not end this method, so execution still reaches
						// the next line and updates quick launch.
						this.ServerOfflineForcedClose();
					}
					quickController.SetServerStatus(true);
				}
			}
			else 
			{
				if (quickController != null)
				{
					quickController.SetServerStatus(false);
					// ShowOfflineForm only starts a timer, so the blocking dialog opens on a later
					// tick rather than inside this call chain.
					this.Invoke(new MethodInvoker(this.ShowOfflineForm));
				}
			}
		}

	    private void ShowOfflineForm()
	    {
            // Deferring the dialog lets the current event handler and the Invoke caller return
            // before ShowDialog runs its nested message loop.
            offlineFormTimer.Start();
	    }

        /// <summary>
        /// Stopping the timer first makes each Start produce one tick. The dialog is created only
        /// when none is open. offlineForm stays set while ShowDialog blocks, so SetServerStatus can
        /// call ServerRestored on it, and it is cleared afterwards. A Cancel result force-closes
        /// the client. Any other result leaves the main form hidden until SetServerStatus shows it
        /// again.
        /// </summary>
        private void offlineFormTimer_Tick(object sender, EventArgs e)
        {
            offlineFormTimer.Stop();
            if (this.offlineForm == null)
            {
                offlineForm = new DLSProServerOfflineForm();
                this.offlineForm.FormIcon = this.Icon;
                this.offlineForm.FormText = this.Text;
                this.Hide();
                DialogResult result = this.offlineForm.ShowDialog();
                this.offlineForm = null;
                if (result == DialogResult.Cancel)
                {
                    ServerOfflineForcedClose();
                }
            }
        }

		/// <summary>
		/// Loads the current language, then sets the captions. Captions are collected in lists and
		/// passed through GUIHelpers.CreateHotkeys, then read back by position, so each Add must
		/// keep the position its read expects. On any failure, an error message is shown and the
		/// form closes.
		/// </summary>
		private void translateToolBars()
		{
			try
			{
				currentLanguageManager.Load(ref LanguageController.currentLanguage, true);

				// First, get the hotkey resolved versions of these strings

                ArrayList strings = new ArrayList();
				
				strings.Add(LanguageController.GetTranslatedPhrase(Phrase.FileMenu));
				strings.Add(LanguageController.GetTranslatedPhrase(Phrase.ViewMenu));
				strings.Add(LanguageController.GetTranslatedPhrase(Phrase.ToolsMenu));
				// Position 3 is added but never read back. Removing it would move the Help text
				// from position 4 to position 3.
				strings.Add(LanguageController.GetTranslatedPhrase(Phrase.WindowMenu));
				strings.Add(LanguageController.GetTranslatedPhrase(Phrase.HelpMenu));

				strings = GUIHelpers.CreateHotkeys(strings);

				fileToolStripMenuItem.Text = strings[0].ToString();
				viewToolStripMenuItem.Text = strings[1].ToString();
				toolsToolStripMenuItem.Text = strings[2].ToString();
				helpToolStripMenuItem.Text = strings[4].ToString();
                closeAllTabsMenuItem.Text = LanguageController.GetTranslatedPhrase(Phrase.CloseAllOpenTabs);

				// In this second list, positions 4, 5, 6, 9 and 10 are added but not read.
				// Removing or reordering any earlier Add shifts the positions read below, for
				// example FileExit at 7 and PermissionManagement at 8.
				strings.Clear();
				strings.Add(LanguageController.GetTranslatedPhrase(Phrase.StartPageDescription));
				strings.Add(LanguageController.GetTranslatedPhrase(Phrase.ToolsUserManager));
				strings.Add(LanguageController.GetTranslatedPhrase(Phrase.ToolsLanguage));
				strings.Add(LanguageController.GetTranslatedPhrase(Phrase.ViewShowLastMessage));
				strings.Add(LanguageController.GetTranslatedPhrase(Phrase.ViewConfigureDevice));
				strings.Add(LanguageController.GetTranslatedPhrase(Phrase.OpenOperations));
				strings.Add(LanguageController.GetTranslatedPhrase(Phrase.OpenComConfiguration));
				strings.Add(LanguageController.GetTranslatedPhrase(Phrase.FileExit));
				strings.Add(LanguageController.GetTranslatedPhrase(Phrase.PermissionManagement));
                strings.Add(LanguageController.GetTranslatedPhrase(Phrase.FileEditCurrentUserProfile));
                strings.Add(LanguageController.GetTranslatedPhrase(Phrase.ViewSettings));
				strings = GUIHelpers.CreateHotkeys(strings);
				
				startPageToolStripMenuItem.Text = strings[0].ToString();
				showLastMessageToolStripMenuItem.Text = strings[3].ToString();
				exitToolStripMenuItem.Text = strings[7].ToString();
				permissionManagerToolStripMenuItem.Text = strings[8].ToString();
				userManagerToolStripMenuItem.Text = strings[1].ToString();
				languageManagerToolStripMenuItem.Text = strings[2].ToString();

                strings.Clear();
                strings.Add(LanguageController.GetTranslatedPhrase(Phrase.AboutDLSPro, ConfigurationHelper.MarketingName));
                strings = GUIHelpers.CreateHotkeys(strings);
                aboutDLSProToolStripMenuItem.Text = strings[0].ToString();
                onlineHelpToolStripMenuItem.Text = LanguageController.GetTranslatedPhrase(Phrase.OnlineHelp);
                onlineSurveyToolStripMenuItem.Text = LanguageController.GetTranslatedPhrase(Phrase.OnlineSurveyTitle);
                eulaToolStripMenuItem.Text = LanguageController.GetTranslatedPhrase(Phrase.EndUserLicenceAgreementTitle);

                //users/operators menus configuration
                dLSOperatorMaintenanceToolStripMenuItem.Text = string.Format(LanguageController.GetTranslatedPhrase(Phrase.DLSOperatorAuthenticationConfiguration), ConfigurationHelper.MarketingName);
                dLSOperatorMaintenanceToolStripMenuItem.Image = ImageFactory.getImage("UserManager.users.png");
			}
			catch (Exception e)
			{
			    // First tries to show the error in the previously used language. If that throws as
			    // well, it falls back to fixed English text plus the original exception's message.
			    // The finally block closes the form even when both message boxes fail.
			    try
			    {
			        try
				    {
                        Language currentLanguage = LanguageManager.LoadPreviouslyUsedLanguage();
                        RENBELIXMessageBox.Show(currentLanguage.GetTranslatedPhrase(Phrase.ErrorLoadingLanguage), -1, DialogResult.OK);
				    }
				    catch
				    {
					    RENBELIXMessageBox.Show("Error loading language! \r\n" + e.Message, -1, DialogResult.OK);
				    }
			    }
			    finally
			    {
				    this.Close();
			    }
			}
		}

        private void frmMain_Resize(object sender, EventArgs e)
        {
            this.Invalidate();
        }

		private void itmViewStartPage_Click(object sender, EventArgs e)
		{
		    // The elapsed time is logged in the finally block, so it is recorded even when opening
		    // the start page throws.
		    DateTime start = DateTime.Now;
            GUIHelpers.FeatureUsageLog();
			try
			{
				RENBELIXPleaseWaitController.ShowPleaseWait(2, LanguageController.GetTranslatedPhrase(Phrase.LoadingGUI));

                // A missing or empty DisableQuickLaunch leaves quick launch on. Any other value
                // goes through bool.Parse, so "true" and "False" are accepted, while other text
                // throws. That throw skips the start page, and the finally block still closes the
                // wait dialog.
                bool quickLaunchDisabled = false;
                if (!String.IsNullOrEmpty(ConfigurationManager.AppSettings["DisableQuickLaunch"]))
                {
                    quickLaunchDisabled = bool.Parse(ConfigurationManager.AppSettings["DisableQuickLaunch"]);
                }

                if (quickLaunchDisabled)
                {
                    this.quickLaunchWindowToolStripMenuItem.Visible = false;
                    this.ShowQuickLaunch(false);
                }
                else
                {
                    // The quick launch panel is built only on the first click and reused after
                    // that. A non-null quickController is also the condition SetServerStatus
                    // checks before it acts.
                    if (quickController == null)
                    {
                        RENBELIXPleaseWaitController.UpdateText(LanguageController.GetTranslatedPhrase(Phrase.LoadingQuickLaunch));
                        quickController = new Renvenor.BRAVEBEX.RENBELIX.DLSPRONET.GUI.QuickLaunchController.QuickLaunchPanel();
                        Panel quickLaunchPanel = quickController.getQuickLaunchPanel();
                        this.pnlControlBar.Controls.Add(quickLaunchPanel);
                        quickLaunchPanel.Dock = DockStyle.Fill;
                        RENBELIXPleaseWaitController.IncrementBar(1);
                        RENBELIXPleaseWaitController.UpdateText(LanguageController.GetTranslatedPhrase(Phrase.LoadingGUI));
                    }
                }

                // The start page form is fetched on every click, and a new icon is made from the
                // bitmap's handle each time before the form is activated.
                startPageForm = StartPageController.GetStartPageAsForm();
				
                startPageForm.Text = LanguageController.GetTranslatedPhrase(Phrase.StartPageDescription);
				startPageForm.Icon = Icon.FromHandle(((Bitmap)ImageFactory.getImage("MainForm.StartPage.png")).GetHicon());
                mdiManager.ActivateMdiChild(startPageForm, true);
			}
			finally
			{
				RENBELIXPleaseWaitController.ClosePleaseWait();
                Log.Info("time to open start page: " + (DateTime.Now - start));
			}
		}

		/// <summary>
		/// The wait dialog is closed both after a successful open and in the permission-denied
		/// path.
		/// </summary>
		private void itmViewUserManager_Click(object sender, EventArgs e)
		{
			try
			{
				RENBELIXPleaseWaitController.ShowPleaseWait(100, LanguageController.GetTranslatedPhrase(Phrase.LoadingUserManager));
				mdiManager.ActivateMdiChild(frmUserManagerGUI.getChildInstance(), true);
				RENBELIXPleaseWaitController.UpdateText(LanguageController.GetTranslatedPhrase(Phrase.Complete));
				RENBELIXPleaseWaitController.ClosePleaseWait();
			}
			catch(PermissionDeniedException)
			{
				RENBELIXPleaseWaitController.ClosePleaseWait();
				RENBELIXMessageBox.Show(LanguageController.GetTranslatedPhrase(Phrase.ErrorMissingUserManagerPermission), LanguageController.GetTranslatedPhrase(Phrase.UpgradeDLSPro), System.Windows.Forms.MessageBoxButtons.OK, -1, DialogResult.OK);
			}
		}

		/// <summary>
		/// The finally block closes the wait dialog on every outcome, including exceptions other
		/// than PermissionDeniedException.
		/// </summary>
		private void itmViewTranslations_Click(object sender, EventArgs e)
		{	
			try
			{
				RENBELIXPleaseWaitController.ShowPleaseWait(100, LanguageController.GetTranslatedPhrase(Phrase.LoadingLanguageManager));
				mdiManager.ActivateMdiChild(frmTranslationsGUI.getChildInstance(), true);
				RENBELIXPleaseWaitController.UpdateText(LanguageController.GetTranslatedPhrase(Phrase.Complete));
			}
			catch(PermissionDeniedException)
			{
				RENBELIXMessageBox.Show(LanguageController.GetTranslatedPhrase(Phrase.ErrorMissingUserManagerPermission), LanguageController.GetTranslatedPhrase(Phrase.UpgradeDLSPro), System.Windows.Forms.MessageBoxButtons.OK, -1, DialogResult.OK);
			}
			finally
			{
				RENBELIXPleaseWaitController.ClosePleaseWait();
			}
		}

		private void itmHelpAbout_Click(object sender, EventArgs e)
		{
            GUIHelpers.FeatureUsageLog();

            AppSettingsForm formAbout = new AppSettingsForm();
            formAbout.ShowDialog();

        }

		/// <summary>
		/// The timer switches itself off on its first tick, so each Enable gives exactly one tick.
		/// </summary>
		private void notification_Tick(object sender, EventArgs e)
		{
            this.notificationTimer.Enabled = false;
		}

        private void itmFileExit_Click(object sender, EventArgs e)
        {
            GUIHelpers.FeatureUsageLog();
            this.Close();
        }

        private void itmViewShowLastMessage_Click(object sender, EventArgs e)
        {
            GUIHelpers.FeatureUsageLog();
            NotificationWindow.ShowMostRecentItem();
        }

        private void itmShowPluginManager_Click(object sender, EventArgs e)
        {
            StartPageController.ShowPluginManager();
        }

        private void itmShowThemeManager_Click(object sender, EventArgs e)
        {
            ThemeManager.showEditor();
        }

		/// <summary>
		/// Lets other code bring an existing child form to the front through mdiManager.
		/// </summary>
		public void SetActive(Form formToActivate)
		{
            this.mdiManager.ActivateMdiChild(formToActivate);
		}

        /// <summary>
        /// Failures to write the event log are ignored, so the state change still happens. The flag
        /// must be set before displayServerStatus because SetServerStatus reads it.
        /// </summary>
        private void serverIsOffline()
        {
	        try
	        {
				EventLog.WriteEntry("DLSPRO Enterprise Client", "The Authentication Server has gone offline.", EventLogEntryType.Warning);
	        }
	        catch
	        {
	        }
            serverOnline = false;
            displayServerStatus();

        }

        /// <summary>
        /// Mirror of serverIsOffline: it logs the restore, sets serverOnline to true, then
        /// refreshes the status on the UI thread.
        /// </summary>
        private void serverIsOnline()
        {
			try
			{
				EventLog.WriteEntry("DLSPRO Enterprise Client", "The Authentication Server has been restored.", EventLogEntryType.SuccessAudit);
			}
			catch
			{
			}
            serverOnline = true;
            displayServerStatus();
        }

        /// <summary>
        /// Moves the handler onto the UI thread. Invoke blocks the raising thread until
        /// serverIsOffline returns.
        /// </summary>
        private void auth_OnASServerOffline(object sender, EventArgs e)
        {
            this.Invoke(new guiChange(this.serverIsOffline ));
        }

        private void auth_OnASServerOfflineRestore(object sender, EventArgs e)
        {
			this.Invoke(new guiChange(this.serverIsOnline ));
        }

        /// <summary>
        /// mdiManager sees each key first; the key is marked handled only when it reports that it
        /// used it.
        /// </summary>
        private void frmMain_KeyDown(object sender, KeyEventArgs e)
        {
            if (mdiManager.KeyHandler(e))
            {
                e.Handled = true;
            }
        }

		/// <summary>
		/// Clears the icon list, loads the application icon, and publishes it through
		/// ImageFactory.MainFormIcon for use elsewhere.
		/// </summary>
		private void setupImages()
		{
			this.ilIcons = null;
			this.Icon = ImageFactory.GetImageAsIcon("Generic.application.ico");
			ImageFactory.MainFormIcon = this.Icon;
		}

		private void itmViewConfigureSearch_Click(object sender, EventArgs e)
		{
			Renvenor.BRAVEBEX.RENBELIX.DLSPRONET.AccountSearchConfig.ShowConfigForm();
		}

		/// <summary>
		/// Closing runs in this order. First, analytics are posted if opted in; TryParse treats a
		/// missing or invalid setting as false. Then the close is refused in single-process mode
		/// while any communication is active. Then notifications are torn down. For a logged-in
		/// user it also saves positions, closes the child forms, logs out and stops taskbar
		/// progress. The analytics post and the notification teardown both come before the later
		/// cancel check, so they run on every close attempt.
		/// </summary>
		private void frmMain_Closing(object sender, CancelEventArgs e)
		{
			bool optedForUsageCollection = false;
			bool.TryParse(ConfigurationManager.AppSettings["OptInForUsageDataCollection"], out optedForUsageCollection);
			if (optedForUsageCollection) 
			{
				CheckIfAnalyticsDataPostRequired();
			}

			if (ConfigurationHelper.SingleProcess && ViewCommunicationsStatusManager.IsAnyCommActive)
			{
                RENBELIXMessageBox.Show(LanguageController.GetTranslatedPhrase(Phrase.ClientAlreadyRunningCommCheck), 30000, DialogResult.OK);
				e.Cancel = true;
				return;
			}

            NotificationWindow.UninitializeNotificationWindow();
            if (this.userLoggedIn)
			{
				try
				{
					if (this.userLoggedIn)
					{
						ViewAccountManager.GetInstance().UnregisterEvents();
						ViewAccountManager.StopAllCommunicationStatusNotify();

					}
				}
				catch
				{
				}
				// Must run before frmClosing is set to true, because SaveWindowPositions does
				// nothing once frmClosing is true.
				this.SaveWindowPositions();
				// A true result cancels the close and returns before frmClosing is set or Logout
				// is called.
				if (mdiManager.CloseAllForms())
				{
					e.Cancel = true;
					return;
				}
				frmClosing = true;
				if (this.auth != null)
				{
                    try
					{
						this.auth.Logout();
					}
					catch(Exception Ex)
					{
                        GUIHelpers.LogException(Ex, "logout performed during application close. Client closing anyway");
					}
				}
			    try
			    {
                    Window7Integration.StopTaskbarProgress();
			    }
			    catch
			    {
			        //system not using windows 7
			    }
			}
		}

		/// <summary>
		/// Looks for DLSAnalytics.dll in the parent of ArchivesPath; for example, C:\App\Archives
		/// gives C:\App\DLSAnalytics.dll. It loads that assembly by reflection, collects the
		/// analytics data, and passes it to the static PostDataToAnalyticsApi. Every exception is
		/// logged and swallowed, so closing carries on.
		/// </summary>
		private void CheckIfAnalyticsDataPostRequired()
		{
			try
			{
				string analyticsDllPath = Path.Combine(Directory.GetParent(ConfigurationHelper.ArchivesPath).FullName, "DLSAnalytics.dll");
				if (!File.Exists(analyticsDllPath))
				{
					return;
				}

				var analyticsAssembly = Assembly.LoadFrom(analyticsDllPath);
				if (analyticsAssembly == null)
				{
					Log.Info("DLSAnalytics assembly could not be loaded");
					return;
				}

				var analyticsData = ViewAccountManager.GetInstance().RetrieveAnalyticsData();

				// With throwOnError set to false, a missing type returns null. The GetMethod call
				// then throws, and the catch below logs it.
				var apiGatewayType = analyticsAssembly.GetType("DLSAnalytics.ApiGateway", throwOnError: false, ignoreCase: true);
				var methodPostDataToAnalyticsApi = apiGatewayType.GetMethod("PostDataToAnalyticsApi", (BindingFlags.Static | BindingFlags.Public));
				var analyticsResult = methodPostDataToAnalyticsApi.Invoke(null, new object[] { analyticsData });
				Log.Info(string.Format("DLSAnalytics data posted successfully. Result - {0}", analyticsResult));
			}
			catch (Exception ex)
			{
				Log.Info("Error occurred while posting Analytics data", ex);
			}
		}

		/// <summary>
		/// Publishes the current location and size through GUIHelpers on every size change.
		/// </summary>
		private void frmMain_SizeChanged(object sender, EventArgs e)
		{
            GUIHelpers.MainFormLocation = this.Location;
            GUIHelpers.MainFormSize = this.Size;
		}

        /// <summary>
        /// Saves the maximized flag and the window bounds for the local user. It does this only
        /// while the server is online, the size was first loaded from the database, the form is not
        /// closing, and the window is not minimized. Each value is a separate Preference.Set, so an
        /// exception part way through leaves the earlier values saved, and the error is swallowed.
        /// </summary>
        private void SaveWindowPositions()
        {
        	if (Authen.GetInstance.ASServerOffline)
				return;
            try
            {
                if (this.sizeInitFromDB)
                {
                    if (!this.frmClosing)
                    {
                        if (this.WindowState != FormWindowState.Minimized)
                        {
                            Preference.Set("mainFormMaximized", this.WindowState == FormWindowState.Maximized, Authen.GetInstance.LocalUserIdentity);
                            Preference.Set("mainFormWidth", this.Width, Authen.GetInstance.LocalUserIdentity);
                            Preference.Set("mainFormHeight", this.Height, Authen.GetInstance.LocalUserIdentity);
                            Preference.Set("mainFormLeft", this.Left, Authen.GetInstance.LocalUserIdentity);
                            Preference.Set("mainFormTop", this.Top, Authen.GetInstance.LocalUserIdentity);
                        }
                    }
                }

            }
            catch
            {
            }
        }


    }
}
