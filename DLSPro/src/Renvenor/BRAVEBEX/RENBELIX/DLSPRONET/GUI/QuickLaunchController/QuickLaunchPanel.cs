/*
 * Builds and maintains a quick launch side panel, anchored to the right, made of captioned
 * gradient sub-panels: recently opened accounts, external tool shortcuts, a wizard picker, the
 * current user's login details and a strip of status icons. The first call to getQuickLaunchPanel
 * creates everything and subscribes to account-opened and login/logout events, so later changes
 * rebuild the recent list or refresh the icon strip. Sub-panels and links are stacked: each new
 * one is placed below the lowest existing control, and autoSizePanel fits a panel's height to its
 * content. Click handlers read back the payload stored in a link's Tag or Text to open an account,
 * start a tool process or launch a wizard. The icon strip shows the authentication service and
 * each system user as running or stopped, and finds each user's icon through the PictureBox Tag.
 */
using System;
using System.Collections;
using System.Drawing;
using System.Windows.Forms;
using System.Configuration;
using System.Collections.Generic;
using System.IO;
using System.Diagnostics;
using Renvenor.BRAVEBEX.Common.GUI;
using Renvenor.BRAVEBEX.AppSecurity.Auth;
using Renvenor.BRAVEBEX.Common;
using Renvenor.BRAVEBEX.Translations;
using static Renvenor.BRAVEBEX.Translations.GPL;
using Renvenor.BRAVEBEX.ViewOptions.ViewAccounts;
using Renvenor.BRAVEBEX.Options.Accounts;
using Renvenor.BRAVEBEX.UserManagerInterface;
using Renvenor.BRAVEBEX.RENBELIX.DLSPRONET.GUI.UserControls;
using Renvenor.BRAVEBEX.RENBELIX.DLSPRONET.GUI.WizardController;
using Renvenor.BRAVEBEX.RENBELIX.DLSPRONET.GUI.NotificationWindowController;


namespace Renvenor.BRAVEBEX.RENBELIX.DLSPRONET.GUI.QuickLaunchController
{
    /// <summary>
    /// Builds the quick launch side panel.
    /// </summary>
    public class QuickLaunchPanel : UserControl
    {
        /// <summary>
        /// Shared by every icon and link that gets a tooltip; it is created at the start of
        /// createQuickLaunchPanel, before any icon is added.
        /// </summary>
        ToolTip toolTipService;
        RENBELIXGradientPanelWithCaption quickLaunchPanel;
        RENBELIXGradientPanelWithCaption recentPanel;
        RENBELIXGradientPanelWithCaption toolsPanel;
        RENBELIXGradientPanelWithCaption wizardsPanel;
        /// <summary>
        /// Strip of PictureBox status icons at the bottom of the panel, created lazily by
        /// createIconsPanel. Its children come only from AddIcon, each tagged with a UserLoginInfo
        /// or, for the authentication service icon, with null.
        /// </summary>
        RENBELIXGradientPanel iconsPanel;
        RENBELIXGradientPanelWithCaption userinfoPanel;
        /// <summary>
        /// Lists the detected wizard names; startWizard_Click reads its selection.
        /// </summary>
        ImageComboBox wizardsCombo;
        /// <summary>
        /// Read from the HideTemplateProgramming app setting; when true, addWizards leaves the
        /// template programming wizard out of the combo.
        /// </summary>
        bool hideTemplateProgramming;

        /// <summary>
        /// Lazy accessor: the first call builds the whole panel tree and wires the event
        /// subscriptions, and later calls return the same instance, so each QuickLaunchPanel
        /// subscribes only once.
        /// </summary>
        public RENBELIXGradientPanel getQuickLaunchPanel()
        {
            if (quickLaunchPanel == null)
            {
                createQuickLaunchPanel();
            }
            return quickLaunchPanel;
        }

        /// <summary>
        /// Builds the sub-panels in an order the other methods depend on. quickLaunchPanel must
        /// exist before createDefaultGradPanel reads its width, and the tooltip service must exist
        /// before any icon is added. The icon strip, created inside UpdateServerUsers, must exist
        /// before its child index is set at the end. The tools and wizards panels pass a top of 0,
        /// so createNewPanel stacks them below whatever was added before them.
        /// </summary>
        private void createQuickLaunchPanel()
        {
            //Check whether template programming should be hidden
            if (!Boolean.TryParse(ConfigurationManager.AppSettings["HideTemplateProgramming"], out this.hideTemplateProgramming))
                this.hideTemplateProgramming = false;
            /* Create a new tooltip service. */
            this.toolTipService = new ToolTip();

            /* Config stuff. */
            toolTipService.AutoPopDelay = 5000;
            // Delays are in milliseconds: a tip appears after 1 s and stays 5 s, and moving to
            // another control shows the next tip after 0.5 s.
            toolTipService.InitialDelay = 1000;
            toolTipService.ReshowDelay = 500;

            /* Force it to be displayed, even if form isn't active. */
            toolTipService.ShowAlways = true;

            quickLaunchPanel = new RENBELIXGradientPanelWithCaption();
            quickLaunchPanel.StartColor = Color.LightSteelBlue;
            quickLaunchPanel.EndColor = Color.AliceBlue;
            quickLaunchPanel.GradientAngle = 180;
            quickLaunchPanel.AutoScroll = true;
            // createDefaultGradPanel gives each child panel this width minus 10, which is 170 px.
            quickLaunchPanel.Width = 180;
            quickLaunchPanel.Anchor = AnchorStyles.Right | AnchorStyles.Top | AnchorStyles.Bottom;

            quickLaunchPanel.TitleText = LanguageController.currentLanguage.GetTranslatedPhrase(Phrase.QuickLaunch);
            ThemeManager.UpdateControlsTheme(quickLaunchPanel, ThemeManager.BasicThemeElements.GlobalBackground);

            string recentTranslation = LanguageController.currentLanguage.GetTranslatedPhrase(Phrase.SelectAccount);

            // The explicit top of 25 is used as given. A height of 0 selects createNewPanel's 200
            // px default, which RefreshRecentAccountList then replaces with a height that fits the
            // links.
            recentPanel = createNewPanel(25, 0, recentTranslation, "Generic.File.png");
            // When accountController raises accountOpened, AddOpenedAccount records the account
            // and rebuilds the recent list.
            accountController.accountOpened += new accountController.AccountOpened(accountController_accountOpened);
            /* Subscribe to login/logouts to update accounts based on the user rights / account permissions */
            Authen.GetInstance.OnUserLogin += UpdateServerUsers;
            Authen.GetInstance.OnUserLogout += UpdateServerUsers;
            AddRecentFiles();

            string toolsTranslation = LanguageController.currentLanguage.GetTranslatedPhrase(Phrase.QuickLaunchToolsTitle);

            // toolsPanel must be assigned before detectTools runs, because addTool adds links to
            // this field, not to the panel passed in.
            toolsPanel = createNewPanel(0, 0, toolsTranslation, "Generic.Tool.png");
            detectTools(toolsPanel);

            string wizardsTranslation = LanguageController.currentLanguage.GetTranslatedPhrase(Phrase.MenuWizards);

            // The same holds for wizardsPanel: addWizards positions its controls from this field's
            // title height and width.
            wizardsPanel = createNewPanel(0, 0, wizardsTranslation, "Generic.Wizard.png");
            addWizards();

            // Adds the user info panel docked to the bottom. UpdateServerUsers then creates the
            // icon strip, also docked to the bottom, and adds the service icon when the online
            // users can be read.
            AddCurrentDLSUserInfo();
            UpdateServerUsers();

            // Docking replaces the Top values set in createNewPanel; the top-docked panels are
            // then stacked according to their order in the Controls collection.
            recentPanel.Dock = DockStyle.Top;
            wizardsPanel.Dock = DockStyle.Top;
            toolsPanel.Dock = DockStyle.Top;

            // The recent panel is not sized here because RefreshRecentAccountList already did it.
            // These two panels get the height of their lowest child plus 30.
            autoSizePanel(wizardsPanel);
            autoSizePanel(toolsPanel);

            // Moves the icon strip to the last index of the Controls collection, which decides
            // where it docks relative to the user info panel on the same bottom edge.
            quickLaunchPanel.Controls.SetChildIndex(iconsPanel, quickLaunchPanel.Controls.Count - 1);
        }

        /// <summary>
        /// Handler for the login and logout events. The refresh runs on the panel's UI thread
        /// through Invoke, which blocks the raising thread until the refresh ends. Before the
        /// handle exists the event is skipped, and every exception is discarded.
        /// </summary>
        private void UpdateServerUsers(object sender, EventArgs e)
        {
            try
            {
                if (quickLaunchPanel.IsHandleCreated)
                {
                    quickLaunchPanel.Invoke(new MethodInvoker(UpdateServerUsers));
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// Refreshes the icon strip in two passes: every user icon is first set to stopped, then
        /// each online system user's icon is set to running, or added if it has none. Icons are
        /// never removed, so a user who logs out stays as a stopped icon. Example: with icons for A
        /// and B and online system users A and C, A ends running, B stopped, and a new running icon
        /// is added for C.
        /// </summary>
        private void UpdateServerUsers()
        {
            if (iconsPanel == null)
            {
                createIconsPanel();
            }
            // A null result stops the refresh once the strip exists, leaving the current icons
            // unchanged.
            UserLoginInfo[] users = Authen.GetInstance.GetOnlineUsers();

            if (users == null)
                return;

            // The service icon is added only to an empty strip, so it is created once. Its null
            // Tag keeps it out of both passes below.
            if (iconsPanel.Controls.Count == 0)
            {
                AddIcon("Login.servicerunning.ico", null, "Authentication Service");
            }

            // Every child of iconsPanel comes from AddIcon, so the PictureBox cast in the loop
            // holds.
            foreach (PictureBox pb in iconsPanel.Controls)
            {
                if (pb.Tag != null)
                {
                    try
                    {
                        UpdateIcon(pb, "Login.servicestopped.ico", pb.Tag as UserLoginInfo);
                    }
                    catch (Exception lex)
                    {
                        GUIHelpers.LogException(lex, "updating system user icons on quicklaunch");
                    }
                }
            }

            // Only users of category SystemUser get icons; all other users are ignored.
            foreach (UserLoginInfo user in users)
            {
                if (user.UserCategory == UserType.SystemUser)
                {
                    bool found = false;
                    foreach (PictureBox pb in iconsPanel.Controls)
                    {
                        // Icons are matched by UserName rather than by object, so an icon made
                        // from an earlier UserLoginInfo still matches. Its Tag keeps that earlier
                        // object.
                        if (pb.Tag != null && (pb.Tag as UserLoginInfo).UserName == user.UserName)
                        {
                            found = true;
                            try
                            {
                                UpdateIcon(pb, "Login.servicerunning.ico", user);
                                break;
                            }
                            catch (Exception lex)
                            {
                                GUIHelpers.LogException(lex, "updating system user icons on quicklaunch");
                                break;
                            }
                        }
                    }
                    if (!found)
                        try
                        {
                            AddIcon("Login.servicerunning.ico", user);
                        }
                        catch (Exception lex)
                        {
                            GUIHelpers.LogException(lex, "updating system user icons on quicklaunch");
                        }
                }
            }
        }


        /// <summary>
        /// The account id comes from accountController's accountOpened event.
        /// </summary>
        void accountController_accountOpened(int accountId)
        {
            AddOpenedAccount(accountId);
        }

        /// <summary>
        /// MouseDown handler for a recent account link; the label text is the account name passed
        /// to OpenAccountForm.
        /// </summary>
        void account_click(object sender, MouseEventArgs e)
        {
            // The label is disabled while the account opens and is re-enabled in finally, even
            // when opening throws. An account that no longer exists gets a message and a rebuilt
            // recent list; any other error is only logged.
            try
            {
                (sender as Label).Enabled = false;
                string accountName = "";
                Label account = sender as Label;
                try
                {
                    accountName = account.Text;
                    accountController.OpenAccountForm(accountName, null, null);
                }
                catch (AccountDoesNotExistException ex)
                {
                    RENBELIXMessageBox.Show(LanguageController.currentLanguage, Phrase.AccountDoesNotExist, -1, DialogResult.OK);
                    this.RefreshRecentAccountList();
                }
                catch (Exception ex)
                {
                    GUIHelpers.LogException(ex, "adding opening account " + accountName);
                }
            }
            finally
            {
                (sender as Label).Enabled = true;
            }
        }

        /// <summary>
        /// Adds the recently used account.
        /// </summary>
        /// <param name="id">The id.</param>
        private void AddOpenedAccount(int id)
        {
            // The id is recorded in the shared RecentFilesManager instance before the list is
            // rebuilt from it.
            global::accountController.RecentFilesManager.GetInstance().AddOpenedAccount(id);
            RefreshRecentAccountList();
        }

        /// <summary>
        /// Rebuilds the recent list from scratch: it disposes the existing links, lets the manager
        /// update its list, adds one link per id in the order RecentAccounts returns them, then
        /// fits the panel height. Each link goes below the previous one, so the order of
        /// RecentAccounts is the order on screen.
        /// </summary>
        private void RefreshRecentAccountList()
        {
            this.recentPanel.DisposeAllControls();
            global::accountController.RecentFilesManager.GetInstance().UpdateRecentFiles();
            foreach (int ID in global::accountController.RecentFilesManager.GetInstance().RecentAccounts)
            {
                addRecentFile(ID);
            }
            // The panel grows or shrinks with the number of links.
            autoSizePanel(this.recentPanel);
        }

        /// <summary>
        /// Adds the recent files.
        /// </summary>
        private void AddRecentFiles()
        {
            RefreshRecentAccountList();
        }

        /// <summary>
        /// Detects the already installed tools and adds them to quick launch panel.
        /// </summary>
        /// <param name="p">P.</param>
        private void detectTools(Panel p)
        {
            // The network and local folders are read in separate try blocks. A missing or
            // unreadable folder is only logged, and the other folder is still scanned. Network
            // tools are added first, so they appear above the local ones.
            try
            {
                string networkToolsLocation = ConfigurationManager.AppSettings["NetworkToolsFolder"];
                addTools(networkToolsLocation);
            }
            catch (Exception ex)
            {
                GUIHelpers.LogException(ex, "Adding external tool");
            }

            try
            {
                string localToolsLocation = ConfigurationManager.AppSettings["LocalToolsFolder"];
                addTools(localToolsLocation);
            }
            catch (Exception ex)
            {
                GUIHelpers.LogException(ex, "Adding external tool");
            }
        }

        /// <summary>
        /// Adds the tools.
        /// </summary>
        /// <param name="path">Path to the tools directory</param>
        private void addTools(string path)
        {
            // A missing app setting gives a null path, which adds nothing. A path to a folder that
            // does not exist makes GetFiles throw, and detectTools logs the exception.
            if (path == null) return;

            string[] shortcuts = Directory.GetFiles(path, "*.lnk");
            // The extra 1 skips the directory separator. For example, path "C:\Tools" or
            // "C:\Tools\" (length 8 without the separator) and file "C:\Tools\Calc.lnk" give
            // "Calc.lnk", and removing the last 4 characters leaves "Calc". GetFiles returns full
            // paths beginning with the given path, which this relies on.
            int prefixLength = path.TrimEnd(Path.DirectorySeparatorChar, Path.AltDirectorySeparatorChar).Length + 1;
            foreach (string shortcut in shortcuts)
            {
                string name = shortcut.Substring(prefixLength, shortcut.Length - prefixLength);
                name = name.Remove(name.Length - 4, 4);
                // The full shortcut path is kept as the link's Tag, and tool_click starts the tool
                // from it.
                addTool(name, shortcut);
            }
        }

        /// <summary>
        /// Builds the main window plugin start point.
        /// </summary>
        private void addWizards()
        {
            // The layout is chained from the top: the label sits 7 px below the title bar, the
            // combo 4 px below the label, and the start button 4 px below the combo, aligned right
            // with a 4 px margin.
            Label l = new Label();
            l.Top = wizardsPanel.TitleHeight + 7;
            l.Font = new Font("Tahoma", 10f, FontStyle.Bold);
            l.ForeColor = Color.Navy;
            l.BackColor = Color.Transparent;
            l.AutoEllipsis = true;
            l.Text = LanguageController.currentLanguage.GetTranslatedPhrase(Phrase.SelectWizard);
            l.Height = 20;
            l.Width = wizardsPanel.Width;
            l.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            ThemeManager.UpdateControlsTheme(l, ThemeManager.BasicThemeElements.MessageLabel);
            wizardsPanel.Controls.Add(l);

            wizardsCombo = new ImageComboBox();
            wizardsCombo.ImageList = new ImageList();
            // The combo's only image is at index 0, and every item added below refers to that
            // index.
            wizardsCombo.ImageList.Images.Add(ImageFactory.getImage("Generic.Wizard.png"));
            wizardsCombo.DropDownStyle = ComboBoxStyle.DropDownList;
            wizardsCombo.Top = l.Bottom + 4;
            wizardsCombo.Width = wizardsPanel.Width;
            wizardsCombo.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            wizardsPanel.Controls.Add(wizardsCombo);

            ArrayList wizards = WizardController.WizardController.DetectMainWindowWizards();

            foreach (string wizardName in wizards)
            {
                // The hidden wizard is found by comparing each name with the translated template
                // programming phrase, so it is hidden only when the detected name equals that
                // translation exactly.
                if (hideTemplateProgramming && LanguageController.GetTranslatedPhrase(Phrase.TemplateProgrammingForDLS) == wizardName)
                    continue;
                wizardsCombo.Items.Add(new ImageComboBoxItem(0, wizardName, 0));
            }

            // Nothing is selected when no wizard is left in the list, for instance when nothing is
            // detected or the only one is hidden.
            if (wizardsCombo.Items.Count > 0)
            {
                wizardsCombo.SelectedIndex = 0;
            }

            // The button carries a 20x20 tool image. Its height is the image height plus 8 (28
            // px), and its width is the image width plus the measured text width plus 10.
            Button b = new Button();
            b.Text = LanguageController.currentLanguage.GetTranslatedPhrase(Phrase.TabStartTitle);
            b.Image = new Bitmap(ImageFactory.getImage("Generic.Tool.png"), 20, 20);
            b.Height = b.Image.Height + 8;
            b.BackColor = Color.White;
            b.Width = b.Image.Width + GUIHelpers.GetStringWidth(b.Text, b.Font) + 10;
            b.TextAlign = ContentAlignment.MiddleRight;
            b.ImageAlign = ContentAlignment.MiddleLeft;
            b.Click += new EventHandler(startWizard_Click);
            b.Top = wizardsCombo.Bottom + 4;
            // Keeps the right edge 4 px inside the panel. Example: a 170 px panel and a 90 px
            // button give Left = 170 - 90 - 4 = 76, so a longer translation widens the button to
            // the left.
            b.Left = wizardsPanel.Width - b.Width - 4;
            b.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            wizardsPanel.Controls.Add(b);

            ThemeManager.UpdateControlsTheme(wizardsCombo, ThemeManager.BasicThemeElements.MessageLabel);
            ThemeManager.UpdateControlsTheme(b, ThemeManager.BasicThemeElements.MessageLabel);
        }

        /// <summary>
        /// Starts the wizard_ click.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="T:System.EventArgs"/> instance containing the event data.</param>
        private void startWizard_Click(object sender, EventArgs e)
        {
            // With no wizard listed nothing is selected, and the click does nothing.
            if (wizardsCombo.SelectedItem != null)
            {
                // The selected item's string form is passed as the wizard name.
                WizardController.WizardController.StartWizard(wizardsCombo.SelectedItem.ToString());
            }
        }

        /// <summary>
        /// Creates the default grad panel.
        /// </summary>
        /// <returns></returns>
        private RENBELIXGradientPanelWithCaption createDefaultGradPanel()
        {
            // Base style for every captioned sub-panel. It reads quickLaunchPanel.Width, so it can
            // run only after quickLaunchPanel is created. With the 180 px main panel, each child
            // is 170 px wide.
            RENBELIXGradientPanelWithCaption p = new RENBELIXGradientPanelWithCaption();
            p.AutoScroll = true;
            p.StartColor = Color.AliceBlue;
            p.EndColor = Color.LightSteelBlue;
            p.GradientAngle = 180;
            p.Left = 5;
            p.Dock = DockStyle.Top;
            p.TitleHeight = 20;
            p.TitleFontColor = Color.Black;
            p.TitleFont = new Font("Tahoma", 10f);
            p.TitleHighColor = Color.FromArgb(100, 145, 225);
            p.TitleLowColor = Color.LightSteelBlue;
            p.Anchor = AnchorStyles.Right | AnchorStyles.Left | AnchorStyles.Top;
            p.Width = quickLaunchPanel.Width - 10;
            p.Radius = 5;
            ThemeManager.UpdateControlsTheme(p);
            return p;
        }


        /// <summary>
        /// Builds the bottom user info panel, titled with the local user identity, holding optional
        /// extra info followed by the login date and time. The date and time start from the current
        /// clock and are replaced by the login time of the online session whose SessionID matches
        /// this client's session. Any error is logged, and the panel stays as far as it was built.
        /// </summary>
        private void AddCurrentDLSUserInfo()
        {
            try
            {
                // The top of 25 and the 200 px default height apply only until the panel is docked
                // to the bottom below.
                userinfoPanel = createNewPanel(25, 0, Authen.GetInstance.LocalUserIdentity, "UserManager.user.png");
                quickLaunchPanel.Controls.Add(userinfoPanel);
                userinfoPanel.Dock = DockStyle.Bottom;

                // The extra info is optional: a failure here is logged, and the date and time are
                // still added.
                try
                {
                    ProcessExtraInfo(Authen.GetInstance.LocalUserIdentity);
                }
                catch (Exception ex)
                {
                    // The login date and time are still shown without the extra info.
                    GUIHelpers.LogException(ex, "adding user extra info");
                }

                /* Label for date of login. */
                Label dateLabel = new Label();
                dateLabel.Font = new Font("Arial", 8f);
                dateLabel.ForeColor = Color.DarkGray;
                dateLabel.BackColor = Color.Transparent;
                // The current clock is used when no matching session is found.
                dateLabel.Text = DateTime.Now.ToShortDateString();
                dateLabel.TextAlign = ContentAlignment.MiddleLeft;
                ThemeManager.UpdateControlsTheme(dateLabel, ThemeManager.BasicThemeElements.LabelStandardFont, false);
                dateLabel.BackColor = Color.Transparent;

                userinfoPanel.Controls.Add(dateLabel);
                dateLabel.Dock = DockStyle.Top;


                /* Label for time of logon. */
                Label timeLabel = new Label();
                timeLabel.Text = DateTime.Now.ToShortTimeString();
                timeLabel.TextAlign = ContentAlignment.MiddleLeft;
                ThemeManager.UpdateControlsTheme(timeLabel, ThemeManager.BasicThemeElements.LabelStandardFont, false);
                timeLabel.BackColor = Color.Transparent;
                userinfoPanel.Controls.Add(timeLabel);
                timeLabel.Dock = DockStyle.Top;

                // If the online users cannot be read, the method returns early. Both labels keep
                // the current clock, and the panel keeps its 200 px default height.
                UserLoginInfo[] users;
                try
                {
                    users = Authen.GetInstance.GetOnlineUsers();
                }
                catch
                {
                    //In case authenitcation service is not running.
                    return;
                }
                if (users != null && users.Length > 0)
                {
                    foreach (UserLoginInfo user in users)
                    {
                        // Only the entry for this client's session changes the labels; if several
                        // entries match, the last one wins.
                        if (user.SessionID == Authen.GetInstance.SessionID)
                        {
                            timeLabel.Text = user.LoginTime.ToShortTimeString();
                            dateLabel.Text = user.LoginTime.ToShortDateString();
                        }
                    }
                }

                GUIHelpers.AutoSizeControl(dateLabel);
                GUIHelpers.AutoSizeControl(timeLabel);

                // The height is fitted to the lowest child, so the panel takes only the space its
                // labels need.
                userinfoPanel.Height = GUIHelpers.FindLowestControl(userinfoPanel);
            }
            catch (Exception ex)
            {
                GUIHelpers.LogException(ex, "adding current user info");
            }
        }

        /// <summary>
        /// Creates the icon strip and adds it to quickLaunchPanel. UpdateServerUsers and AddIcon
        /// call this only while iconsPanel is still null.
        /// </summary>
        void createIconsPanel()
        {
            /* Do this once. */
            iconsPanel = new RENBELIXGradientPanel();
            iconsPanel.BackColor = Color.AliceBlue;
            iconsPanel.StartColor = Color.LightSteelBlue;
            iconsPanel.EndColor = Color.AliceBlue;
            iconsPanel.GradientAngle = 180;
            iconsPanel.Rounded = false;
            iconsPanel.RoundCorners = RoundCorners.All;
            quickLaunchPanel.Controls.Add(iconsPanel);
            // The 20 px height also sets the size of every icon, because AddIcon makes each
            // PictureBox as wide and as high as the strip.
            iconsPanel.Height = 20;
            iconsPanel.Dock = DockStyle.Bottom;
            ThemeManager.UpdateControlsTheme(iconsPanel);
        }

        /// <summary>
        /// Used to update the server status in the quicklaunch tool
        /// The flag is on status of the server at the end of quick launch.
        /// </summary>
        /// <param name="status">Status of the server</param>
        public void SetServerStatus(bool status)
        {

            // Shows a notification for the new state and swaps the service icon. UpdateIcon with a
            // null user changes every icon whose Tag is null, which in the strip built by
            // UpdateServerUsers is only the authentication service icon. The strip must already
            // exist, and getQuickLaunchPanel creates it.
            string serverIcon, tooltip;
            if (status)
            {
                serverIcon = "Login.servicerunning.ico";
                tooltip = LanguageController.currentLanguage.GetTranslatedPhrase(Phrase.AuthenticationServerConnectionAvailableTip);
                NotificationWindow.Show(tooltip, "");
            }
            else
            {
                serverIcon = "Login.servicestopped.ico";
                tooltip = LanguageController.currentLanguage.GetTranslatedPhrase(Phrase.AuthenticationServerConnectionLostTip);
                NotificationWindow.Show(tooltip, "", NotificationWindow.IconTypes.Warning);
            }
            UpdateIcon(serverIcon, null);
        }

        /// <summary>
        /// Compares each Tag with user by reference, so only the icon holding that same object
        /// matches. Passing null selects the icons with a null Tag.
        /// </summary>
        private void UpdateIcon(string image, UserLoginInfo user)
        {
            foreach (PictureBox c in iconsPanel.Controls)
            {
                if (c.Tag == user)
                {
                    c.Image = ImageFactory.getImage(image);
                    if (user != null)
                        toolTipService.SetToolTip(c, user.UserName);
                }
            }
        }

        /// <summary>
        /// Sets the image on the given icon. The tooltip changes only when a user is given, so an
        /// icon without a user keeps its tooltip.
        /// </summary>
        private void UpdateIcon(PictureBox pb, string image, UserLoginInfo user)
        {
            pb.Image = ImageFactory.getImage(image);
            if (user != null)
                toolTipService.SetToolTip(pb, user.UserName);
        }
        private void UpdateIcon(PictureBox pb, string image, UserLoginInfo user, string tooltip)
        {
            UpdateIcon(pb, image, user);
            toolTipService.SetToolTip(pb, user.UserName);
        }

        /// <summary>
        /// The explicit tooltip is set after the two-argument overload runs, so it replaces any
        /// user name that overload set.
        /// </summary>
        private PictureBox AddIcon(string image, UserLoginInfo user, string tooltip)
        {
            PictureBox p = AddIcon(image, user);
            toolTipService.SetToolTip(p, tooltip);

            return p;
        }

        /// <summary>
        /// Creates the icon strip if needed and adds one square icon tagged with user; UpdateIcon
        /// and UpdateServerUsers later find the icon through this Tag. If anything fails, the error
        /// is logged and null is returned.
        /// </summary>
        private PictureBox AddIcon(string image, UserLoginInfo user)
        {
            try
            {
                if (iconsPanel == null)
                {
                    createIconsPanel();
                }

                PictureBox pb = new PictureBox();
                pb.Height = iconsPanel.Height;
                pb.Width = iconsPanel.Height;
                pb.SizeMode = PictureBoxSizeMode.StretchImage;
                pb.BackColor = Color.Transparent;
                pb.Dock = DockStyle.Left;
                pb.Padding = new System.Windows.Forms.Padding(4, 0, 0, 0);
                pb.Tag = user;

                iconsPanel.Controls.Add(pb);
                // Index 0 puts the new icon at the front of the strip's collection, which decides
                // where it docks among the left-docked icons.
                iconsPanel.Controls.SetChildIndex(pb, 0);
                pb.Image = ImageFactory.getImage(image);
                if (user != null)
                    toolTipService.SetToolTip(pb, user.UserName);

                return pb;
            }
            catch (Exception ex)
            {
                GUIHelpers.LogException(ex, "detecting setting the RENBELIX logo in quick launch");
            }

            return null;
        }

        /// <summary>
        /// Creates a captioned sub-panel, adds it to quickLaunchPanel and returns it. A top of 0
        /// stacks it 5 px below the lowest control already in quickLaunchPanel, and a height of 0
        /// selects the 200 px default. Example: createNewPanel(0, 0, ...) when FindLowestControl
        /// returns 240 gives Top 245 and Height 200. If the image cannot be loaded, the error is
        /// logged and the panel is returned without an icon.
        /// </summary>
        private RENBELIXGradientPanelWithCaption createNewPanel(int top, int height, string title, string image)
        {
            //The primary panel that will contain everything
            RENBELIXGradientPanelWithCaption mainPanel = createDefaultGradPanel();
            if (top == 0)
            {
                mainPanel.Top = GUIHelpers.FindLowestControl(quickLaunchPanel) + 5;
            }
            else
            {
                mainPanel.Top = top;
            }
            if (height == 0)
            {
                mainPanel.Height = 200;
            }
            else
            {
                mainPanel.Height = height;
            }
            quickLaunchPanel.Controls.Add(mainPanel);

            ThemeManager.UpdateControlsTheme(mainPanel);
            try
            {
                mainPanel.IconImage = ImageFactory.getImage(image);
            }
            catch (Exception ex)
            {
                GUIHelpers.LogException(ex, "detecting getting image from imagefactory in quick launch panel");
            }
            mainPanel.TitleText = title;

            return mainPanel;
        }

        /// <summary>
        /// Adds a clickable label 2 px below the lowest control in panel, storing in Tag the
        /// payload its handler needs: the shortcut path for a tool, the account name for a recent
        /// account. Its width comes from recentPanel, and createDefaultGradPanel creates every
        /// sub-panel with that same 170 px width.
        /// </summary>
        private void addQuickLaunchLink(RENBELIXGradientPanel panel, string text, Color linkColor, MouseEventHandler handler, object tag)
        {
            Label l = new Label();
            l.Top = GUIHelpers.FindLowestControl(panel) + 2;
            l.AutoEllipsis = true;
            l.Left = 2;
            l.Tag = tag;
            l.Width = recentPanel.Width;
            l.Text = text;
            l.Height = 25;
            l.TextAlign = ContentAlignment.MiddleLeft;
            l.Cursor = Cursors.Hand;
            l.BackColor = Color.Transparent;
            l.MouseEnter += new EventHandler(link_MouseEnter);
            l.MouseLeave += new EventHandler(link_MouseLeave);

            l.Anchor = AnchorStyles.Left | AnchorStyles.Top | AnchorStyles.Right;

            // The action runs on MouseDown, so any mouse button triggers it.
            l.MouseDown += handler;

            panel.Controls.Add(l);
            ThemeManager.UpdateControlsTheme(l, ThemeManager.BasicThemeElements.MessageLabel);
        }

        /// <summary>
        /// Adds a wizard link to wizardsPanel. wizard_click reads the label text, so the name shown
        /// is also the wizard name that gets started.
        /// </summary>
        private void addwizard(string name)
        {
            addQuickLaunchLink(wizardsPanel, name, Color.DarkRed, new MouseEventHandler(wizard_click), name);
        }

        private void addTool(string name, string linkPath)
        {
            addQuickLaunchLink(toolsPanel, name, Color.DarkGreen, new MouseEventHandler(tool_click), linkPath);
        }


        /// <summary>
        /// Looks up the account by id; of all the values returned, only the name is used.
        /// </summary>
        private void addRecentFile(int accountID)
        {
            string name;
            int deviceTypeID;
            DateTime created, lastSave;
            string createdBy, modifiedBy;
            bool isActive;
            bool isLocked;
            DateTime backUpDate;
            byte revision;
            ViewAccountManager.GetInstance().GetAccountInformation(accountID, out name, out deviceTypeID,
                out created, out lastSave, out createdBy, out modifiedBy, out isActive, out isLocked, out backUpDate, out revision);

            // The account is opened later by this name, not by accountID.
            addQuickLaunchLink(recentPanel, name, Color.DarkBlue, new MouseEventHandler(account_click), name);
        }

        /// <summary>
        /// Fits a panel to its content: the height becomes the lowest child position plus 30, so
        /// 150 when FindLowestControl returns 120. A null panel is ignored.
        /// </summary>
        private void autoSizePanel(Panel p)
        {
            if (p != null)
            {
                p.Height = GUIHelpers.FindLowestControl(p) + 30;
            }
        }

        /// <summary>
        /// Highlights the link under the mouse.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="T:System.EventArgs"/> instance containing the event data.</param>
        private void link_MouseEnter(object sender, EventArgs e)
        {
            (sender as Label).BackColor = recentPanel.EndColor;
        }

        /// <summary>
        /// Clears the link's highlight when the mouse leaves.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="T:System.EventArgs"/> instance containing the event data.</param>
        private void link_MouseLeave(object sender, EventArgs e)
        {
            (sender as Label).BackColor = Color.Transparent;
        }

        /// <summary>
        /// Starts the tool in separate process.
        /// </summary>
        /// <param name="sender">
        /// The sender.
        /// </param>
        /// <param name="e">
        /// The e.
        /// </param>
        private void tool_click(object sender, MouseEventArgs e)
        {
            // Tag holds the full shortcut path set in addTools.
            Label l = (Label)sender;
            string toolPath = (string)l.Tag;

            // A shortcut deleted since detection is skipped without a message. If the process
            // cannot be started, the error is shown to the user and logged.
            if (System.IO.File.Exists(toolPath))
            {
                try
                {
                    /* Start the tool process. */
                    Process.Start(toolPath);
                }
                catch (Exception ex)
                {
                    /* Display message if cannot start process. */
                    RENBELIXMessageBox.Show(ex.Message, 30000, DialogResult.OK);

                    /* Log the exception. */
                    GUIHelpers.LogException(ex, "Starting tool " + toolPath);
                }
            }
        }

        /// <summary>
        /// Starts the wizard window.
        /// </summary>
        /// <param name="sender">
        /// The sender.
        /// </param>
        /// <param name="e">
        /// The e.
        /// </param>
        private void wizard_click(object sender, MouseEventArgs e)
        {
            // The label text is the wizard name.
            Label l = (Label)sender;
            Renvenor.BRAVEBEX.RENBELIX.DLSPRONET.GUI.WizardController.WizardController.StartWizard(l.Text);
        }

        /// <summary>
        /// Adds a label showing up to three extra attributes of the user, read through the
        /// IUserManager implementation named in the app settings.
        /// </summary>
        private void ProcessExtraInfo(string userName)
        {
            // A missing ShowUserExtraInfo setting counts as enabled, and only a value that parses
            // as false turns the info off. A value that is not a boolean makes Convert.ToBoolean
            // throw, and AddCurrentDLSUserInfo logs the exception.
            string s = ConfigurationManager.AppSettings["ShowUserExtraInfo"];
            if ((null != s) && !Convert.ToBoolean(s))
                return;

            /* Retrieve the Dll name for UserManager implementation from the config file*/
            string typeName = ConfigurationManager.AppSettings["IUserMangerImplementation"];

            /* Retrieve the type from its name */
            Type t = Type.GetType(typeName);

            /* Create the UserManager instance */
            IUserManager userManager = System.Activator.CreateInstance(t) as IUserManager;
            // The manager type is loaded by name from the IUserMangerImplementation setting. If it
            // cannot be found, created or cast, the exception reaches the caller's catch before
            // the label is added, so no extra info is shown.
            IUser user = userManager.GetUser(userName);

            if (null != user.UserExtraInfo)
            {
                Label extraInfoLabel = new Label();
                extraInfoLabel.Font = new Font("Arial", 8f);
                extraInfoLabel.ForeColor = Color.DarkGray;
                extraInfoLabel.BackColor = Color.Transparent;
                extraInfoLabel.TextAlign = ContentAlignment.MiddleRight;
                ThemeManager.UpdateControlsTheme(extraInfoLabel, ThemeManager.BasicThemeElements.LabelStandardFont, false);
                extraInfoLabel.BackColor = Color.Transparent;

                extraInfoLabel.AutoSize = true;
                extraInfoLabel.AutoEllipsis = true;
                userinfoPanel.Controls.Add(extraInfoLabel);
                extraInfoLabel.Dock = DockStyle.Top;

                /* Concatenate the attribute values, separated by spaces, and display them in a single label */
                for (int i = 0; i < user.UserExtraInfo.Attributes.Length; i++)
                {
                    // Each value is looked up by its attribute's name and appended with a trailing
                    // space. The break at i = 2 keeps the first three: with five attributes, only
                    // values 0, 1 and 2 are shown, as "v0 v1 v2 ".
                    extraInfoLabel.Text = extraInfoLabel.Text + user.UserExtraInfo[user.UserExtraInfo.Attributes[i].Name.ToString()].Value.ToString() + " ";
                    //Show only the first three attributes
                    if (i >= 2)
                        break;
                }
            }
        }
    }
}
