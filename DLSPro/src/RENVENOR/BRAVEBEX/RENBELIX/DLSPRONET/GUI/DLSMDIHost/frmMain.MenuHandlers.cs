/*
 * Event handlers and helpers for the main MDI window. They restore the window's saved size and
 * position for the local user and answer session timeout events. They also decide which Tools
 * items show, based on role, licence and installed files, and open the child windows, dialogs,
 * wizards and external tools behind each menu or toolbar item. Child windows go through
 * mdiManager, which also supplies the tab pages listed in the Window menu. The recent-files
 * submenu is rebuilt from RecentFilesManager each time the File menu opens. Window geometry and
 * the quick launch and toolbar choices are stored with Preference under the local user identity,
 * and many handlers log failures through GUIHelpers.LogException instead of letting them escape.
 */
using System;
using System.Configuration;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using System.Xml.Linq;
using accountController;
using Renvenor.BRAVEBEX.RENBELIX.DLSPRONET;
using Renvenor.BRAVEBEX.RENBELIX.DLSPRONET.GUI;
using Renvenor.BRAVEBEX.RENBELIX.DLSPRONET.GUI.WizardController;
using Renvenor.BRAVEBEX.RENBELIX.DLSPRONET.GUI.UserControls.ErrorCheck;
using Renvenor.BRAVEBEX.RENBELIX.DLSPRONET.GUI.UserControls.CommunicationsControls;
using Renvenor.BRAVEBEX.AppSecurity.Auth;
using Renvenor.BRAVEBEX.Common;
using Renvenor.BRAVEBEX.Common.GUI;
using Renvenor.BRAVEBEX.DeviceOptions.Accounts;
using Renvenor.BRAVEBEX.Flash.FlashWizard;
using Renvenor.BRAVEBEX.Options.Accounts;
using Renvenor.BRAVEBEX.ViewOptions;
using Renvenor.BRAVEBEX.ViewOptions.ViewAccounts;
using Renvenor.BRAVEBEX.Translations;
using static Renvenor.BRAVEBEX.Translations.GPL;
using NotificationWindowController = Renvenor.BRAVEBEX.RENBELIX.DLSPRONET.GUI.NotificationWindowController;

namespace RENVENOR.BRAVEBEX.RENBELIX.DLSPRONET.GUI.DLSMDIHost
{
    public partial class frmMain : RENBELIXBaseForm
    {
        #region Window Position and Size

        /// <summary>
        /// Restores the main form's geometry from per-user preferences, and does nothing at all
        /// when the AS server is offline. Each value starts from the form's current size and
        /// position and is replaced only when a stored preference exists. The maximized flag
        /// defaults to true, so a user with no stored settings gets a maximized window.
        /// sizeInitFromDB is set in the finally block, so it becomes true even when restoring
        /// throws.
        /// </summary>
        private void RestoreWindowPositions()
        {
            if (!Authen.GetInstance.ASServerOffline)
            {
                // Layout is suspended while several size and position properties change in turn.
                // It is resumed in the finally block, so an exception cannot leave it suspended.
                this.SuspendLayout();
                try
                {
                    // The current values act as fallbacks for any preference that Preference.Get
                    // returns as null.
                    int width = this.Width;
                    int height = this.Height;
                    int top = this.Top;
                    int left = this.Left;

                    //Retrieve the stored window configuration
                    Boolean mainFormMaximized = true;
                    // temp is reused for each lookup. A non-null result is unboxed to the
                    // requested type, so a stored value of another type throws and lands in the
                    // empty catch below.
                    object temp = null;

                    temp = Preference.Get("mainFormMaximized", typeof(Boolean), Authen.GetInstance.LocalUserIdentity);
                    if (temp != null)
                    {
                        mainFormMaximized = (Boolean)temp;
                    }

                    temp = Preference.Get("mainFormWidth", typeof(Int32), Authen.GetInstance.LocalUserIdentity);
                    if (temp != null)
                    {
                        width = (int)temp;
                    }
                    temp = Preference.Get("mainFormHeight", typeof(Int32), Authen.GetInstance.LocalUserIdentity);
                    if (temp != null)
                    {
                        height = (int)temp;
                    }
                    temp = Preference.Get("mainFormTop", typeof(Int32), Authen.GetInstance.LocalUserIdentity);
                    if (temp != null)
                    {
                        top = (Int32)temp;
                    }
                    temp = Preference.Get("mainFormLeft", typeof(Int32), Authen.GetInstance.LocalUserIdentity);
                    if (temp != null)
                    {
                        left = (Int32)temp;
                    }

                    // When maximized, only the stored top-left corner is applied; width and height
                    // keep their current values before the maximized state is set.
                    if (mainFormMaximized)
                    {
                        this.Left = left;
                        this.Top = top;
                        this.WindowState = FormWindowState.Maximized;
                    }
                    else
                    {
                        this.Width = width;
                        this.Height = height;
                        this.Left = left;
                        this.Top = top;
                        this.WindowState = FormWindowState.Normal;
                    }

                    //Let the screen layout know the new size of the window
                    GUIHelpers.MainFormLocation = this.Location;
                    GUIHelpers.MainFormSize = this.Size;

                    //check if the screen dimensions are valid
                    bool isWindowVisibleOnAnyScreen = false;
                    // Only the top-left corner is tested against each screen's bounds. Example:
                    // with one 1920x1080 monitor at (0,0), a stored location of (2500,100) lies on
                    // no screen, so the window is moved to the primary screen's working-area
                    // origin. A window whose corner is on screen but whose body hangs off it is
                    // left where it is.
                    foreach (Screen scr in Screen.AllScreens)
                    {
                        Rectangle screenDimensions = scr.Bounds;
                        if (screenDimensions.Contains(this.Location))
                        {
                            isWindowVisibleOnAnyScreen = true;
                            break;
                        }
                    }
                    // Setting Location here raises LocationChanged, whose handler refreshes the
                    // GUIHelpers location and size copied just above.
                    if (!isWindowVisibleOnAnyScreen)
                    {
                        //Invalid dimensions so brought the main window back to a viewable coordinates
                        this.Location = new Point(Screen.PrimaryScreen.WorkingArea.X, Screen.PrimaryScreen.WorkingArea.Y);
                    }
                    // Update repaints any invalidated areas straight away, before layout resumes.
                    this.Update();
                }
                catch {
						// Restoring may fail, e.g. when the stored location lies on a monitor that is no longer attached.
						// A failure here is ignored so the stored settings cannot block the application.
                } 
                finally
                {
                    sizeInitFromDB = true;
                    this.ResumeLayout();
                }
                // DoEvents lets pending window messages, such as repaints after the move, be
                // handled before the caller continues.
                Application.DoEvents();
            }
        }

        /// <summary>
        /// Keeps the shared GUIHelpers copy of the main form's location and size current whenever
        /// the form moves.
        /// </summary>
        private void frmMain_LocationChanged(object sender, EventArgs e)
        {
            GUIHelpers.MainFormLocation = this.Location;
            GUIHelpers.MainFormSize = this.Size;
        }
        #endregion


        /// <summary>
        /// Raised when the session has expired. It logs the event, stops all account communication
        /// status notifications, then exits the application without prompting the user.
        /// </summary>
        private void auth_OnSessionTimeOut(object sender, EventArgs e)
        {
            Log.Error("Received OnSession Timeout Message! Application Closing");
            // Stop all communications
            ViewAccountManager.StopAllCommunicationStatusNotify();
            Application.Exit();
        }

        /// <summary>
        /// Answers the expiry warning by asking the authentication object to keep the session
        /// alive, with no user interaction.
        /// </summary>
        private void auth_OnSessionIsAboutTimeOut(object sender, EventArgs e)
        {
            auth.KeepSessionAlive();
        }

        private void wizardgo_toolStripButton1_Click(object sender, EventArgs e)
        {
            GUIHelpers.FeatureUsageLog();
            // The wizard is chosen by the display text of the combo box's selected item.
            WizardController.StartWizard(wizards_toolStripComboBox.Items[wizards_toolStripComboBox.SelectedIndex].ToString());
        }


        /// <summary>
        /// Sets menu visibility from three sources: whether optional assemblies or executables
        /// exist, licensing of the RRIBundle feature, and OperatorRoleHelper role flags, each
        /// compared with OperatorRoleStates.OperatorRole. It also shows RRIBundle licence notices,
        /// so a call can open a message box.
        /// </summary>
        private void SetupToolsMenu()
        {
            // The statistics item depends only on its DLL being present in the startup folder.
            statisticsViewToolStripMenuItem.Visible = File.Exists(Path.Combine(Application.StartupPath, "Renvenor.BRAVEBEX.RENBELIX.DLSPRONET.GUI.StatisticsUI.dll"));
            flashWizardToolStripMenuItem.Visible = File.Exists(Path.Combine(Application.StartupPath, "Renvenor.BRAVEBEX.Flash.FlashWizard.dll"));
            // Remote inspection needs both an RRIBundle licence and the RRI management role.
            remoteInspectionToolStripMenuItem.Visible = Renvenor.BRAVEBEX.AppSecurity.Auth.Authen.GetInstance.IsFeatureLicensed("RRIBundle", ConfigurationHelper.IsRRIManagementEnabled) &&
                                                        (Renvenor.BRAVEBEX.ViewOptions.OperatorRoleHelper.RRIManagement == Renvenor.BRAVEBEX.ViewOptions.OperatorRoleStates.OperatorRole);

            
            // A null expiry date means neither notice below is shown.
            DateTime? expiryDate =
                Renvenor.BRAVEBEX.AppSecurity.Auth.Authen.GetInstance.GetFeatureExpiryDate("RRIBundle",
                ConfigurationHelper.IsRRIManagementEnabled);
            if (null != expiryDate)
            {
                // TimeSpan.Days counts whole days and drops the rest. Example: an expiry 9 days 23
                // hours ago gives 9, so the limitation message appears; an expiry 12 days ago
                // gives 12, and nothing is shown. The message therefore repeats on each call
                // during the first ten days after expiry.
                if (DateTime.Now > expiryDate)
                {
                    DateTime currentDate = DateTime.Now;
                    TimeSpan timeLate = currentDate.Subtract((DateTime)expiryDate);
                    Int32 daysLate = timeLate.Days;
                    if (daysLate < 10)
                    {
                        RENBELIXMessageBox.Show(LanguageController.GetTranslatedPhrase(Phrase.LicenseSoftwareLimitationMessage, new string[] { expiryDate.ToString() }), LanguageController.GetTranslatedPhrase(Phrase.InformationWord), MessageBoxButtons.OK);
                    }
                }
            }
            // The trial notice covers an expiry later than now but less than 30 days away.
            // Example: expiry in 20 days shows it; expiry in 40 days, or one already past, does
            // not. Because the two checks exclude each other, a call shows at most one notice.
            if (null != expiryDate)
            {
                if (DateTime.Now.AddDays(30) > expiryDate && expiryDate > DateTime.Now )
                {
                    RENBELIXMessageBox.Show(LanguageController.GetTranslatedPhrase(Phrase.TrialVersionMessage, new string[] { expiryDate.ToString() }), "", MessageBoxButtons.OK);
                }
            }

            dLSOperatorMaintenanceToolStripMenuItem.Visible = Renvenor.BRAVEBEX.ViewOptions.OperatorRoleHelper.OperatorMaintenance == Renvenor.BRAVEBEX.ViewOptions.OperatorRoleStates.OperatorRole;
            editCurrentUserToolStripMenuItem.Visible = true; // This comes from the LOGIN groups
            languageManagerToolStripMenuItem.Visible = Renvenor.BRAVEBEX.ViewOptions.OperatorRoleHelper.AdminFunctions == Renvenor.BRAVEBEX.ViewOptions.OperatorRoleStates.OperatorRole;
            newAccountToolStripMenuItem.Visible = Renvenor.BRAVEBEX.ViewOptions.OperatorRoleHelper.ManageAccounts == Renvenor.BRAVEBEX.ViewOptions.OperatorRoleStates.OperatorRole;
            configurePCLinkToolStripMenuItem.Visible = Renvenor.BRAVEBEX.ViewOptions.OperatorRoleHelper.ModemManager == Renvenor.BRAVEBEX.ViewOptions.OperatorRoleStates.OperatorRole;

            // Only if the FlashWizard dll exists
            if (!File.Exists(Path.Combine(Application.StartupPath, "Renvenor.BRAVEBEX.Flash.FlashWizard.dll")))
            {
                flashWizardToolStripMenuItem.Visible = false;
            }
            else
            {
                flashWizardToolStripMenuItem.Visible = Renvenor.BRAVEBEX.ViewOptions.OperatorRoleHelper.Firmware == Renvenor.BRAVEBEX.ViewOptions.OperatorRoleStates.OperatorRole;
            }
            bulkProgramming.Visible = Renvenor.BRAVEBEX.ViewOptions.OperatorRoleHelper.BulkProgramming == Renvenor.BRAVEBEX.ViewOptions.OperatorRoleStates.OperatorRole;
            updatesToolStripMenuItem.Visible = Renvenor.BRAVEBEX.ViewOptions.OperatorRoleHelper.SystemMaintenance == Renvenor.BRAVEBEX.ViewOptions.OperatorRoleStates.OperatorRole;
            bool importExportToolsVisibility = false;

            // bool.TryParse leaves the flag false when the setting is missing or not a valid
            // boolean. The import item is then shown to anyone holding the ImportExport role; only
            // a value of true hides it.
            bool.TryParse(ConfigurationManager.AppSettings["HideDLS2002ImportAccountToolsMenu"], out importExportToolsVisibility);
            dls2002ImportToolstripMenuItem.Visible = !importExportToolsVisibility && Renvenor.BRAVEBEX.ViewOptions.OperatorRoleHelper.ImportExport == Renvenor.BRAVEBEX.ViewOptions.OperatorRoleStates.OperatorRole;
            accountGroupMaintenanceToolStripMenuItem.Visible = Renvenor.BRAVEBEX.ViewOptions.OperatorRoleHelper.AccountGroupMaintenance == Renvenor.BRAVEBEX.ViewOptions.OperatorRoleStates.OperatorRole;

            // The PC link tool is looked for in an MCPH folder beside the application's parent
            // folder. Without it the item is hidden whatever the role allows.
            string MCPHLocation = Path.Combine(Directory.GetParent(Application.StartupPath).FullName, @"MCPH\MCPH.exe");
            // Available returns the value assigned earlier from the ModemManager role even while
            // the menu is not on screen, where Visible could read false. The item shows only when
            // that role allows it and MCPH.exe exists.
            configurePCLinkToolStripMenuItem.Visible = configurePCLinkToolStripMenuItem.Available && File.Exists(MCPHLocation);
        }

        /// <summary>
        /// Opens the translations window as an MDI child behind a please-wait window. A
        /// PermissionDeniedException is logged and reported to the user; any other failure is only
        /// logged. The finally block closes the please-wait window and gives focus back to the main
        /// form in every case.
        /// </summary>
        private void languageManagerToolStripMenuItem_Click(object sender, EventArgs e)
        {
            GUIHelpers.FeatureUsageLog();
            try
            {
                // The 100 is the please-wait progress range; this handler only changes the text
                // afterwards, not the progress.
                RENBELIXPleaseWaitController.ShowPleaseWait(100, LanguageController.GetTranslatedPhrase(Phrase.PleaseWaitGeneric));
                mdiManager.ActivateMdiChild(frmTranslationsGUI.getChildInstance(), true);
                RENBELIXPleaseWaitController.UpdateText(LanguageController.GetTranslatedPhrase(Phrase.FinishedLoading));
            }
            catch (PermissionDeniedException ueSAccess)
            {
                GUIHelpers.LogException(ueSAccess, " Accessing langauge manager");
                RENBELIXMessageBox.Show(LanguageController.GetTranslatedPhrase(Phrase.PermissionDeniedException), LanguageController.GetTranslatedPhrase(Phrase.InformationWord), MessageBoxButtons.OK);
            }
            catch (Exception eSomethingElse)
            {
                GUIHelpers.LogException(eSomethingElse, " Accessing user manager");
            }
            finally
            {
                RENBELIXPleaseWaitController.ClosePleaseWait();
                this.Focus();
            }
         
        }

        /// <summary>
        /// Follows the same pattern for the user manager window: please-wait, activate the child
        /// instance, report permission errors and log others. Unlike the language manager, focus is
        /// not moved back to the main form.
        /// </summary>
        private void userManagerToolStripMenuItem_Click(object sender, EventArgs e)
        {
            GUIHelpers.FeatureUsageLog();
            try
            {
                RENBELIXPleaseWaitController.ShowPleaseWait(100, LanguageController.GetTranslatedPhrase(Phrase.PleaseReloadingUI));
                mdiManager.ActivateMdiChild(frmUserManagerGUI.getChildInstance(), true);
                RENBELIXPleaseWaitController.UpdateText(LanguageController.GetTranslatedPhrase(Phrase.FinishedLoading));
            }
            catch (PermissionDeniedException ueSAccess)
            {
                GUIHelpers.LogException(ueSAccess, " Accessing user manager");
                RENBELIXMessageBox.Show(LanguageController.GetTranslatedPhrase(Phrase.PermissionDeniedException), LanguageController.GetTranslatedPhrase(Phrase.InformationWord), MessageBoxButtons.OK);
            }
            catch (Exception eSomethingElse)
            {
                GUIHelpers.LogException(eSomethingElse, " Accessing user manager");
            }
            finally
            {
                RENBELIXPleaseWaitController.ClosePleaseWait();
            }
        }

        /// <summary>
        /// Activates the permission list window as an MDI child; permission errors are reported to
        /// the user and other errors are only logged.
        /// </summary>
        private void permissionManagerToolStripMenuItem_Click(object sender, EventArgs e)
        {
            GUIHelpers.FeatureUsageLog();
            try
            {
                mdiManager.ActivateMdiChild(Renvenor.BRAVEBEX.Common.GUI.PermissionListGUI.GetInstance(), true);

            }
            catch (PermissionDeniedException ueSAccess)
            {
                GUIHelpers.LogException(ueSAccess, " Accessing user manager");
                RENBELIXMessageBox.Show(LanguageController.GetTranslatedPhrase(Phrase.PermissionDeniedException), LanguageController.GetTranslatedPhrase(Phrase.InformationWord), MessageBoxButtons.OK);
            }
            catch (Exception eSomethingElse)
            {
                GUIHelpers.LogException(eSomethingElse, " Accessing user manager");
            }
            finally
            {
                RENBELIXPleaseWaitController.ClosePleaseWait();
            }
        }

        /// <summary>
        /// Forces a full garbage collection on demand.
        /// </summary>
        private void garbageCollect_Click(object sender, EventArgs e)
        {
            GC.Collect();
        }

        /// <summary>
        /// The state is set to Normal first, so that the new size applies to the visible window
        /// rather than to a maximized one; the form is then sized to 1024 by 768 and centred.
        /// </summary>
        private void force1024by768_Click(object sender, EventArgs e)
        {
            this.WindowState = FormWindowState.Normal;
            this.Width = 1024;
            this.Height = 768;
            this.CenterToParent();
        }


        /// <summary>
        /// Flips the checked state, shows or hides the quick launch panel to match, then stores the
        /// panel's visibility as the user's preference.
        /// </summary>
        private void quickLaunchWindowToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if (!quickLaunchWindowToolStripMenuItem.Checked)
            {
                quickLaunchWindowToolStripMenuItem.Checked = true;
            }
            else
            {
                quickLaunchWindowToolStripMenuItem.Checked = false;
            }
            ShowQuickLaunch(quickLaunchWindowToolStripMenuItem.Checked);

            //Save the User preference
            try
            {
                // Any failure while saving the preference is ignored; the panel keeps its new
                // state.
                Preference.Set("quickLaunchVisible", pnlControlBar.Visible, Authen.GetInstance.LocalUserIdentity);
            }
            catch { }
        }

        /// <summary>
        /// Works the same toggle for the wizard toolbar; the debug toolbar is hidden on every
        /// click, whichever way the toggle goes.
        /// </summary>
        private void toolbarToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if (!toolbarVisible.Checked)
            {
                toolbarVisible.Checked = true;
            }
            else
            {
                toolbarVisible.Checked = false;
            }
            wizardToolStrip.Visible = toolbarVisible.Checked;
            debugToolStrip.Visible = false;

            //Save the User preference
            try
            {
                Preference.Set("toolbarVisible", wizardToolStrip.Visible, Authen.GetInstance.LocalUserIdentity);
            }
            catch { }
        }

        /// <summary>
        /// The splitter is shown and hidden together with the panel, so no splitter is left beside
        /// a hidden panel.
        /// </summary>
        private void ShowQuickLaunch(bool visible)
        {
            if (visible)
            {
                pnlControlBar.Show();
                splitter1.Show();
            }
            else
            {
                pnlControlBar.Hide();
                splitter1.Hide();
            }
        }

        /// <summary>
        /// The submenu is cleared and rebuilt each time the File menu opens, so it follows the
        /// current database list.
        /// </summary>
        private void fileToolStripMenuItem_DropDownOpened(object sender, EventArgs e)
        {
            recentFilesToolStripMenuItem.DropDownItems.Clear();
            AddRecentFiles();
        }

        /// <summary>
        /// Adds one entry for each distinct account ID that RecentFilesManager returns. Each ID is
        /// compared with the Tag of the items already added, so a repeated ID yields one entry. The
        /// int cast relies on every item having been created by AddRecentFile after the submenu was
        /// cleared.
        /// </summary>
        private void AddRecentFiles()
        {
			// The recent list is loaded from the database rather than from the current
			// tab pages, as the user may have closed all of them.

			// Load/Re-load the list from the database.
            RecentFilesManager.GetInstance().UpdateRecentFiles();

            bool alreadyInRecentList;
			// Foreach recent file.
            foreach (int accountID in RecentFilesManager.GetInstance().RecentAccounts)
            {
				// Already in the visible recent list?  No point repeating the entry in the GUI then.
                alreadyInRecentList = false;
                foreach (ToolStripMenuItem menuitem in recentFilesToolStripMenuItem.DropDownItems)
                {
                    if ((int)menuitem.Tag == accountID)
                    {
                        alreadyInRecentList = true;
                        break;
                    }
                }
                if (!alreadyInRecentList)
                {
                    AddRecentFile(accountID);
                }
            }
        }

        /// <summary>
        /// Looks up the account and adds a submenu entry named after it; only the name is used from
        /// the returned details. An account that no longer exists is skipped silently, while other
        /// lookup exceptions reach the caller.
        /// </summary>
        private void AddRecentFile(int accountID)
        {
            string name; int deviceTypeID; DateTime createdDate; DateTime lastSave; string createdBy; string modifiedBy;
            Boolean isActive; Boolean isLocked; DateTime backUpDate; Byte revisionNumber;
            try
            {
                ViewAccountManager.GetInstance().GetAccountInformation(accountID, out name, out deviceTypeID, out createdDate, out lastSave, out createdBy, out modifiedBy, out isActive, out isLocked, out backUpDate, out revisionNumber);
            }
            catch (AccountDoesNotExistException)
            {
                return;
            }
            ToolStripMenuItem thisAccount = new ToolStripMenuItem(name);
            // The account icon is loaded once, cached in accountImage and shared by every recent
            // entry.
            if (accountImage == null) { accountImage = ImageFactory.getImage("Account.AccountForm.png", -1, -1); }
            recentFilesToolStripMenuItem.DropDownItems.Add(thisAccount);
            thisAccount.Click += new EventHandler(thisAccount_Click);
            // The Tag carries the account ID, which thisAccount_Click reads back and
            // AddRecentFiles compares when checking for duplicates.
            thisAccount.Tag = accountID;
            thisAccount.Image = accountImage;

        }

        /// <summary>
        /// Opens the account held in the clicked item's Tag, then records it as opened in
        /// RecentFilesManager. If opening throws, the error is logged and the account is not
        /// recorded.
        /// </summary>
        private void thisAccount_Click(object sender, EventArgs e)
        {
            try
            {
                Renvenor.BRAVEBEX.RENBELIX.DLSPRONET.accountController.OpenAccountForm((int)(sender as ToolStripMenuItem).Tag, null, null);
                RecentFilesManager.GetInstance().AddOpenedAccount((int)(sender as ToolStripMenuItem).Tag);
            }
            catch (Exception ex)
            {
                GUIHelpers.LogException(ex, "Opening account from recent files");
            }
        }

        /// <summary>
        /// Rebuilds the dynamic part of the Window menu each time it opens. Items are removed from
        /// the end until a separator is met, so the fixed items up to the last separator stay and
        /// all earlier tab entries go.
        /// </summary>
        private void windowMenuItem_DropDownOpening(object sender, EventArgs e)
        {
            //Remove all tabpage entries in the list
            ToolStripItem tsItem;
            while (true)
            {
                tsItem = windowMenuItem.DropDownItems[windowMenuItem.DropDownItems.Count - 1];
                if (tsItem is ToolStripSeparator)
                {
                    break;
                }
                else
                {
                    windowMenuItem.DropDownItems.Remove(tsItem);
                }
            }

            //Add the tab pages to the window menu
            ToolStripMenuItem menuitem;
            // Adds one entry per open tab page, with the tab's text, its image from the tab
            // control's image list, and the TabPage itself in Tag.
            foreach (TabPage page in mdiManager.TabControl.TabPages)
            {
                menuitem = new ToolStripMenuItem(page.Text);
                menuitem.Image = mdiManager.TabControl.ImageList.Images[page.ImageIndex];
                menuitem.Tag = page;
                menuitem.Click += new EventHandler(openWindow_Click);
                windowMenuItem.DropDownItems.Add(menuitem);
            }
        }

        /// <summary>
        /// Selects the tab page stored in the item's Tag; any failure is logged.
        /// </summary>
        private void openWindow_Click(object sender, EventArgs e)
        {
            try
            {
                mdiManager.TabControl.SelectedTab = (sender as ToolStripMenuItem).Tag as TabPage;
            }
            catch (Exception ex)
            {
                GUIHelpers.LogException(ex, "activating tab");
            }
        }

        /// <summary>
        /// Closes all MDI child forms through mdiManager.
        /// </summary>
        private void closeAllTabsMenuItem_Click(object sender, EventArgs e)
        {
            mdiManager.CloseAllForms();
        }

        /// <summary>
        /// Shows the PC link configuration dialog modally.
        /// </summary>
        private void configurePCLinkToolStripMenuItem_Click(object sender, EventArgs e)
        {
            frmMCPHConfig MCPHConfig = new frmMCPHConfig();
            MCPHConfig.ShowDialog();
        }

        private void closeAllTabsMenuItem_Click_1(object sender, EventArgs e)
        {
            mdiManager.CloseAllForms();
        }

        private void throwApplicationException_Click(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// GUIHelpers.StopEvent is shared with background work, and setting it is the only step
        /// taken here; closing is never cancelled.
        /// </summary>
        private void frmMain_FormClosing(object sender, FormClosingEventArgs e)
        {
            // let all threads abort nicely
            GUIHelpers.StopEvent.Set();
        }

        /// <summary>
        /// Shows a notification whose text is the current time.
        /// </summary>
        private void notificationWindowTest_Click(object sender, EventArgs e)
        {
            NotificationWindowController.NotificationWindow.Show(DateTime.Now.ToLongTimeString());
        }

        private void toolStripButton1_Click(object sender, System.EventArgs e)
        {
            new ErrorCheckEditor().ShowDialog();
        }

        /// <summary>
        /// Pairs with variantEditor_Click, which creates the editor by type name only when it is
        /// clicked.
        /// </summary>
        private void ShowOrHideOverrideEditorOperations()
        {
            // The editor is looked for in the startup folder, whatever the working directory.
            this.variantEditor.Visible = File.Exists(Path.Combine(Application.StartupPath, "VariantEditor.exe"));
        }

        /// <summary>
        /// Creates the editor form from its assembly-qualified type name at run time, with no
        /// direct type reference here. With throwOnError false, GetType returns null when the
        /// assembly or type cannot be found, and the click then does nothing. The form is shown
        /// modeless and owned by the main form.
        /// </summary>
        private void variantEditor_Click(object sender, EventArgs e)
        {
            Type type = Type.GetType("Renvenor.BRAVEBEX.RENBELIX.DLSPRONET.GUI.VariantEditor.VariantEditorForm,VariantEditor", false, false);
            if (type != null)
            {
                Form editor = Activator.CreateInstance(type) as Form;
                if (editor != null)
                {
                    editor.Show(this);
                }
            }
        }

        private void toolStripButton2_Click(object sender, EventArgs e)
        {
            new TestForm().ShowDialog();
        }

        private void toolStripButton3_Click(object sender, EventArgs e)
        {
            new ConnTypeTestForm().ShowDialog();
        }

        /// <summary>
        /// Opens the basic new-account form modally.
        /// </summary>
        private void newAccountToolStripMenuItem_Click_1(object sender, EventArgs e)
        {
            new CreateNewAccountBasicForm().ShowDialog();
        }


        /// <summary>
        /// Starts the wizard by its translated display name, the same kind of key that
        /// wizardgo_toolStripButton1_Click takes from the combo box.
        /// </summary>
        private void accountGroupMaintenanceToolStripMenuItem_Click(object sender, EventArgs e)
        {
            WizardController.StartWizard(LanguageController.GetTranslatedPhrase(Phrase.AccountGroupMaintenance));
        }

        private void templateMaintenanceToolStripMenuItem_Click(object sender, EventArgs e)
        {
            WizardController.StartWizard(LanguageController.GetTranslatedPhrase(Phrase.RENBELIXTemplateMaintenanceWizard));
        }

        /// <summary>
        /// Runs the flash wizard modally with the main form's icon; errors are logged.
        /// </summary>
        private void flashWizardToolStripMenuItem_Click(object sender, EventArgs e)
        {
            GUIHelpers.FeatureUsageLog();
            try
            {
                FlashWizardMainForm f = new FlashWizardMainForm
                {
                    Icon = this.Icon
                };
                f.ShowDialog();
            }
            catch (Exception ex)
            {
                GUIHelpers.LogException(ex, "Flash wizard");
            }
        }
    
        /// <summary>
        /// Broadcasts FeedbackMessageID to applications through BroadcastSystemMessage.
        /// BSF_IGNORECURRENTTASK keeps the message from reaching this application, and
        /// BSF_POSTMESSAGE posts it without waiting for receivers to handle it.
        /// </summary>
        private void feedbackFormToolStripMenuItem_Click(object sender, EventArgs e)
        {
            int recipients = BSM_APPLICATIONS; //Neither Company info, nor account info
            int flags = BSF_IGNORECURRENTTASK | BSF_POSTMESSAGE;
            BroadcastSystemMessage(flags, ref recipients, FeedbackMessageID, 0, 0);
        }

        private void toolStripButton4_Click(object sender, EventArgs e)
        {
            new SectionNumbersEditor().Show(this);
        }

        /// <summary>
        /// Passes false to CopyLogFileToServer; any exception is logged.
        /// </summary>
        private void copyLogFilesToServerToolStripMenuItem_Click(object sender, EventArgs e)
        {
            try
            {
                GUIHelpers.CopyLogFileToServer(false);
            }
            catch (Exception exc)
            {
                GUIHelpers.LogException(exc, "copying log files to server");
            }
        }

        /// <summary>
        /// Opens the URL stored under OnlineHelpURL in the application settings; any exception is
        /// logged.
        /// </summary>
        private void onlineHelpToolStripMenuItem_Click(object sender, EventArgs e)
        {
            try
            {
                GUIHelpers.OpenUrl(System.Configuration.ConfigurationManager.AppSettings["OnlineHelpURL"]);
            }
            catch (Exception exc)
            {
                GUIHelpers.LogException(exc, "Starting online help");
            }
        }

        /// <summary>
        /// Opens the URL stored under OnlineSurveyURL in the application settings; any exception is
        /// logged.
        /// </summary>
        private void onlineSurveyToolStripMenuItem_Click(object sender, EventArgs e)
        {
            try
            {
                GUIHelpers.OpenUrl(System.Configuration.ConfigurationManager.AppSettings["OnlineSurveyURL"]);
            }
            catch (Exception exc)
            {
                GUIHelpers.LogException(exc, "Starting online survey");
            }
        }

        /// <summary>
        /// Shows the licence agreement modally; errors are logged.
        /// </summary>
        private void eulaToolStripMenuItem_Click(object sender, EventArgs e)
        {
            try
            {
                Form eula = new EULA();
                eula.ShowDialog();
            }
            catch (Exception exc)
            {
                GUIHelpers.LogException(exc, "Opening eula");
            }
        }
        /// <summary>
        /// Exports each selected device file to two XML files, one from the view device's custom
        /// serialization and one from the communication device's. Each file takes three progress
        /// steps (loading, serializing, saving), so the please-wait range is the file count times
        /// three.
        /// </summary>
        private void serializeCustom_Click(object sender, EventArgs e)
        {
            string fname = "";
            string saveToName = "";
            try
            {
                OpenFileDialog DevicePartFile = new OpenFileDialog();
                DevicePartFile.RestoreDirectory = true;
                DevicePartFile.InitialDirectory = @"c:\renvenor\bravebex\renbelix\dlspronet\archives";
                DevicePartFile.Multiselect = true;
                DevicePartFile.Filter = "View Bin & Var Files|*_v*.bin;*_v*.var|All Files|*.*";
                DevicePartFile.DefaultExt = "*.bin;*.var";
                DevicePartFile.Title = "Select BIN or VAR file to serialize";
                if (DevicePartFile.ShowDialog() == DialogResult.Cancel) return;
                string DeviceFileNameOnly = Path.GetFileName(DevicePartFile.FileName);
                // The default output name comes from FileName, which is the first selected file.
                // Example: panel_v12.bin becomes panel_v12.xml. It is offered only when a single
                // file is selected.
                string saveToNameOnly = DeviceFileNameOnly.Substring(0, DeviceFileNameOnly.LastIndexOf("."));
                saveToNameOnly += ".xml";
                RENBELIXPleaseWaitController.ShowPleaseWait(DevicePartFile.FileNames.GetLength(0) * 3, "Exporting");
                int progressStep = 0;
                foreach(string filename in DevicePartFile.FileNames)
                {
                    try
                    {
                        fname = filename;
                        saveToName = filename;
                        // With one file the user picks the output path. With several, each output
                        // is written beside its source with the extension replaced by .xml,
                        // without asking.
                        if (DevicePartFile.FileNames.GetLength(0) == 1)
                        {
                            SaveFileDialog exportFile = new SaveFileDialog();
                            exportFile.InitialDirectory = DevicePartFile.InitialDirectory;
                            exportFile.Filter = "XML Files|*.xml|All Files|*.*";
                            exportFile.DefaultExt = "*.xml";
                            exportFile.FileName = saveToNameOnly;
                            exportFile.AddExtension = true;
                            // Cancelling here closes the please-wait window opened above and
                            // returns straight away.
                            if (exportFile.ShowDialog() == DialogResult.Cancel)
                            {
                                RENBELIXPleaseWaitController.ClosePleaseWait();
                                return;
                            }
                            saveToName = exportFile.FileName;
                        }
                        else
                        {
                            saveToName = saveToName.Substring(0, saveToName.LastIndexOf("."));
                            saveToName += ".xml";
                        }
                        RENBELIXPleaseWaitController.UpdateTextAndProgress("Loading " + fname, progressStep++);
                        ViewDevice viewDevice = ViewDeviceLoader.GetInstance().LoadDevice(fname);
                        // The communication device is loaded from the source file's folder, using
                        // the type, version and variant read from the view device.
                        CommunicationDevice communicationDevice = CommunicationDeviceLoader.Load(Path.GetDirectoryName(fname), viewDevice.DeviceTypeID, viewDevice.DeviceVersionID, viewDevice.DeviceVariant, false);
                        RENBELIXPleaseWaitController.UpdateTextAndProgress("Serializing " + fname, progressStep++);
                        XElement x = new XElement("root");
                        viewDevice.SerializeCustom(x);
                        XDocument xmlvd = new XDocument(new XDeclaration("1.0", "utf-8", "yes"), x);
                        XElement y = new XElement("root");
                        communicationDevice.SerializeCustom(y);
                        XDocument xmlcd = new XDocument(new XDeclaration("1.0", "utf-8", "yes"), y);
                        RENBELIXPleaseWaitController.UpdateTextAndProgress("Saving" + saveToName, progressStep++);
                        xmlvd.Save(saveToName);
                        // The second output name is the first name without its extension, then the
                        // type ID as four hex digits, the version as two, the variant, and
                        // .com.xml. Example: C:\a\panel_v12.xml with type 418, version 3 and
                        // variant B gives C:\a\panel_v12(01A2_03B).com.xml.
                        string secondSaveToName = Path.Combine(Path.GetDirectoryName(saveToName), string.Format("{0}({1}_{2}{3}).com.xml", 
                            Path.GetFileNameWithoutExtension(saveToName), communicationDevice.DeviceTypeID.ToString("X4"), communicationDevice.DeviceVersionID.ToString("X2"), communicationDevice.DeviceVariant));
                        xmlcd.Save(secondSaveToName);
                    }
                    catch (Exception ex)
                    {
                        // A failure for one file is shown with that file's name as the caption,
                        // and the loop goes on to the next file.
                        System.Windows.Forms.MessageBox.Show(ex.ToString(), fname);
                     }
                }
                RENBELIXPleaseWaitController.ClosePleaseWait();
            }
            catch (Exception ex)
            {
                // Errors outside the per-file loop, such as from the open dialog, are shown here.
                System.Windows.Forms.MessageBox.Show(ex.ToString(), fname);
            }

        }
    }
}
