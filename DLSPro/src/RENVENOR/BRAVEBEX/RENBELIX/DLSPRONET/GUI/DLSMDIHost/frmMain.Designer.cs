namespace RENVENOR.BRAVEBEX.RENBELIX.DLSPRONET.GUI.DLSMDIHost
{
	partial class frmMain
	{
		private void InitializeComponent() {
			this.components = new System.ComponentModel.Container();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmMain));
			this.ilIcons = new System.Windows.Forms.ImageList(this.components);
			this.notificationTimer = new System.Windows.Forms.Timer(this.components);
			this.pnlControlBar = new System.Windows.Forms.Panel();
			this.splitter1 = new System.Windows.Forms.Splitter();
			this.debugToolStrip = new System.Windows.Forms.ToolStrip();
			this.toolStripLabel1 = new System.Windows.Forms.ToolStripLabel();
			this.toolStripButton2 = new System.Windows.Forms.ToolStripButton();
			this.serializeCustom = new System.Windows.Forms.ToolStripButton();
			this.garbageCollect = new System.Windows.Forms.ToolStripButton();
			this.force1024by768 = new System.Windows.Forms.ToolStripButton();
			this.throwApplicationException = new System.Windows.Forms.ToolStripButton();
			this.toolStripButton1 = new System.Windows.Forms.ToolStripButton();
			this.notificationWindowTest = new System.Windows.Forms.ToolStripButton();
			this.toolStripButton3 = new System.Windows.Forms.ToolStripButton();
			this.toolStripButton4 = new System.Windows.Forms.ToolStripButton();
			this.toolCheckDeviceLinks = new System.Windows.Forms.ToolStripButton();
			this.optionIDGUIDLookup = new System.Windows.Forms.ToolStripButton();
			this.tbtnOptionChangeLog = new System.Windows.Forms.ToolStripButton();
			this.toolStripButton5 = new System.Windows.Forms.ToolStripButton();
			this.mainWindowMenuStrip = new System.Windows.Forms.ToolStrip();
			this.fileToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.newAccountToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.accountGroupMaintenanceToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.recentFilesToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.exitToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.viewToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.startPageToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.quickLaunchWindowToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.toolbarVisible = new System.Windows.Forms.ToolStripMenuItem();
			this.showLastMessageToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
			this.usersOnlineToolstripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.openAccountsToolstripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.activeCommunicationsToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.communicationsRoutingTableToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.recentActivityToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripSeparator4 = new System.Windows.Forms.ToolStripSeparator();
			this.toolsToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.languageManagerToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.dLSOperatorMaintenanceToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.userManagerToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.permissionManagerToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.configurePCLinkToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.editCurrentUserToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.templateMaintenanceToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.flashWizardToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.settingsToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.bulkProgramming = new System.Windows.Forms.ToolStripMenuItem();
			this.statisticsViewToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.backupDatabaseToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.recycleBinToolstripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.dls2002ImportToolstripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.remoteInspectionToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.compareMarketDefaultsToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.pCLINKAutoDetectPanelToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.debugMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.windowMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.closeAllTabsMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripSeparator3 = new System.Windows.Forms.ToolStripSeparator();
			this.helpToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.aboutDLSProToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.copyLogFilesToServerToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.onlineHelpToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.eulaToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.updatesToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.checkForUpdatesToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.showInstalledUpdatesToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.manuallyInstallUpdateToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.sendFeedbackToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.wizardToolStrip = new System.Windows.Forms.ToolStrip();
			this.tbStartPage = new System.Windows.Forms.ToolStripButton();
			this.toolStripSeparator2 = new System.Windows.Forms.ToolStripSeparator();
			this.wizards_toolStripComboBox = new System.Windows.Forms.ToolStripComboBox();
			this.wizardgo_toolStripButton1 = new System.Windows.Forms.ToolStripButton();
			this.toolStripSeparator5 = new System.Windows.Forms.ToolStripSeparator();
			this.variantEditor = new System.Windows.Forms.ToolStripButton();
			this.offlineFormTimer = new System.Windows.Forms.Timer(this.components);
			this.scrollArea = new System.Windows.Forms.Panel();
			this.onlineSurveyToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.debugToolStrip.SuspendLayout();
			this.mainWindowMenuStrip.SuspendLayout();
			this.wizardToolStrip.SuspendLayout();
			this.SuspendLayout();
			// 
			// ilIcons
			// 
			this.ilIcons.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("ilIcons.ImageStream")));
			this.ilIcons.TransparentColor = System.Drawing.Color.Transparent;
			this.ilIcons.Images.SetKeyName(0, "");
			this.ilIcons.Images.SetKeyName(1, "");
			this.ilIcons.Images.SetKeyName(2, "");
			this.ilIcons.Images.SetKeyName(3, "");
			this.ilIcons.Images.SetKeyName(4, "");
			this.ilIcons.Images.SetKeyName(5, "");
			this.ilIcons.Images.SetKeyName(6, "");
			this.ilIcons.Images.SetKeyName(7, "");
			this.ilIcons.Images.SetKeyName(8, "");
			// 
			// notificationTimer
			// 
			this.notificationTimer.Interval = 10000;
			// 
			// pnlControlBar
			// 
			this.pnlControlBar.BackColor = System.Drawing.Color.White;
			this.pnlControlBar.Dock = System.Windows.Forms.DockStyle.Right;
			this.pnlControlBar.Location = new System.Drawing.Point(1237, 0);
			this.pnlControlBar.Name = "pnlControlBar";
			this.pnlControlBar.Size = new System.Drawing.Size(272, 665);
			this.pnlControlBar.TabIndex = 15;
			this.pnlControlBar.Visible = false;
			// 
			// splitter1
			// 
			this.splitter1.Dock = System.Windows.Forms.DockStyle.Right;
			this.splitter1.Location = new System.Drawing.Point(1234, 0);
			this.splitter1.Name = "splitter1";
			this.splitter1.Size = new System.Drawing.Size(3, 665);
			this.splitter1.TabIndex = 17;
			this.splitter1.TabStop = false;
			// 
			// debugToolStrip
			// 
			this.debugToolStrip.Dock = System.Windows.Forms.DockStyle.None;
			this.debugToolStrip.GripStyle = System.Windows.Forms.ToolStripGripStyle.Hidden;
			this.debugToolStrip.ImageScalingSize = new System.Drawing.Size(24, 24);
			this.debugToolStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripLabel1,
            this.toolStripButton2,
            this.serializeCustom,
            this.garbageCollect,
            this.force1024by768,
            this.throwApplicationException,
            this.toolStripButton1,
            this.notificationWindowTest,
            this.toolStripButton3,
            this.toolStripButton4,
            this.toolCheckDeviceLinks,
            this.optionIDGUIDLookup,
            this.tbtnOptionChangeLog,
            this.toolStripButton5});
			this.debugToolStrip.Location = new System.Drawing.Point(0, 0);
			this.debugToolStrip.MinimumSize = new System.Drawing.Size(0, 32);
			this.debugToolStrip.Name = "debugToolStrip";
			this.debugToolStrip.Size = new System.Drawing.Size(2193, 32);
			this.debugToolStrip.TabIndex = 2;
			// 
			// toolStripLabel1
			// 
			this.toolStripLabel1.Name = "toolStripLabel1";
			this.toolStripLabel1.Size = new System.Drawing.Size(146, 29);
			this.toolStripLabel1.Text = "Debug mode only buttons";
			// 
			// toolStripButton2
			// 
			this.toolStripButton2.Image = ((System.Drawing.Image)(resources.GetObject("toolStripButton2.Image")));
			this.toolStripButton2.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.toolStripButton2.Name = "toolStripButton2";
			this.toolStripButton2.Size = new System.Drawing.Size(199, 29);
			this.toolStripButton2.Text = "CommunicationsStatusDataSet";
			this.toolStripButton2.Click += new System.EventHandler(this.toolStripButton2_Click);
			// 
			// serializeCustom
			// 
			this.serializeCustom.Image = ((System.Drawing.Image)(resources.GetObject("serializeCustom.Image")));
			this.serializeCustom.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.serializeCustom.Name = "serializeCustom";
			this.serializeCustom.Size = new System.Drawing.Size(119, 29);
			this.serializeCustom.Text = "CustomSerialize";
			this.serializeCustom.Click += new System.EventHandler(this.serializeCustom_Click);
			// 
			// garbageCollect
			// 
			this.garbageCollect.Image = ((System.Drawing.Image)(resources.GetObject("garbageCollect.Image")));
			this.garbageCollect.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.garbageCollect.Name = "garbageCollect";
			this.garbageCollect.Size = new System.Drawing.Size(83, 29);
			this.garbageCollect.Text = "Force GC";
			this.garbageCollect.Click += new System.EventHandler(this.garbageCollect_Click);
			// 
			// force1024by768
			// 
			this.force1024by768.Image = ((System.Drawing.Image)(resources.GetObject("force1024by768.Image")));
			this.force1024by768.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.force1024by768.Name = "force1024by768";
			this.force1024by768.Size = new System.Drawing.Size(85, 29);
			this.force1024by768.Text = "1024x768 ";
			this.force1024by768.Click += new System.EventHandler(this.force1024by768_Click);
			// 
			// throwApplicationException
			// 
			this.throwApplicationException.Image = ((System.Drawing.Image)(resources.GetObject("throwApplicationException.Image")));
			this.throwApplicationException.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.throwApplicationException.Name = "throwApplicationException";
			this.throwApplicationException.Size = new System.Drawing.Size(109, 29);
			this.throwApplicationException.Text = "app exception";
			this.throwApplicationException.ToolTipText = "throw application exception (debug mode only) used to test exception handling";
			this.throwApplicationException.Click += new System.EventHandler(this.throwApplicationException_Click);
			// 
			// toolStripButton1
			// 
			this.toolStripButton1.Image = ((System.Drawing.Image)(resources.GetObject("toolStripButton1.Image")));
			this.toolStripButton1.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.toolStripButton1.Name = "toolStripButton1";
			this.toolStripButton1.Size = new System.Drawing.Size(124, 29);
			this.toolStripButton1.Text = "ErrorCheckEditor";
			this.toolStripButton1.Visible = false;
			this.toolStripButton1.Click += new System.EventHandler(this.toolStripButton1_Click);
			// 
			// notificationWindowTest
			// 
			this.notificationWindowTest.Image = ((System.Drawing.Image)(resources.GetObject("notificationWindowTest.Image")));
			this.notificationWindowTest.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.notificationWindowTest.Name = "notificationWindowTest";
			this.notificationWindowTest.Size = new System.Drawing.Size(160, 29);
			this.notificationWindowTest.Text = "NotficationWindowTest";
			this.notificationWindowTest.Click += new System.EventHandler(this.notificationWindowTest_Click);
			// 
			// toolStripButton3
			// 
			this.toolStripButton3.Image = ((System.Drawing.Image)(resources.GetObject("toolStripButton3.Image")));
			this.toolStripButton3.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.toolStripButton3.Name = "toolStripButton3";
			this.toolStripButton3.Size = new System.Drawing.Size(110, 29);
			this.toolStripButton3.Text = "ConnTypeTest";
			this.toolStripButton3.Click += new System.EventHandler(this.toolStripButton3_Click);
			// 
			// toolStripButton4
			// 
			this.toolStripButton4.Image = ((System.Drawing.Image)(resources.GetObject("toolStripButton4.Image")));
			this.toolStripButton4.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.toolStripButton4.Name = "toolStripButton4";
			this.toolStripButton4.Size = new System.Drawing.Size(105, 29);
			this.toolStripButton4.Text = "SectionEditor";
			this.toolStripButton4.Click += new System.EventHandler(this.toolStripButton4_Click);
			// 
			// toolCheckDeviceLinks
			// 
			this.toolCheckDeviceLinks.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
			this.toolCheckDeviceLinks.Image = ((System.Drawing.Image)(resources.GetObject("toolCheckDeviceLinks.Image")));
			this.toolCheckDeviceLinks.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.toolCheckDeviceLinks.Name = "toolCheckDeviceLinks";
			this.toolCheckDeviceLinks.Size = new System.Drawing.Size(28, 29);
			this.toolCheckDeviceLinks.Text = "Check Device Links";
			this.toolCheckDeviceLinks.Click += new System.EventHandler(this.toolCheckDeviceLinks_Click);
			// 
			// optionIDGUIDLookup
			// 
			this.optionIDGUIDLookup.Image = ((System.Drawing.Image)(resources.GetObject("optionIDGUIDLookup.Image")));
			this.optionIDGUIDLookup.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.optionIDGUIDLookup.Name = "optionIDGUIDLookup";
			this.optionIDGUIDLookup.Size = new System.Drawing.Size(156, 29);
			this.optionIDGUIDLookup.Text = "OptionID GUID Lookup";
			this.optionIDGUIDLookup.Click += new System.EventHandler(this.optionIDGUIDLookup_Click);
			// 
			// tbtnOptionChangeLog
			// 
			this.tbtnOptionChangeLog.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
			this.tbtnOptionChangeLog.Image = ((System.Drawing.Image)(resources.GetObject("tbtnOptionChangeLog.Image")));
			this.tbtnOptionChangeLog.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.tbtnOptionChangeLog.Name = "tbtnOptionChangeLog";
			this.tbtnOptionChangeLog.Size = new System.Drawing.Size(115, 29);
			this.tbtnOptionChangeLog.Text = "Option Change Log";
			this.tbtnOptionChangeLog.Click += new System.EventHandler(this.tbtnOptionChangeLog_Click);
			// 
			// toolStripButton5
			// 
			this.toolStripButton5.Image = ((System.Drawing.Image)(resources.GetObject("toolStripButton5.Image")));
			this.toolStripButton5.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.toolStripButton5.Name = "toolStripButton5";
			this.toolStripButton5.Size = new System.Drawing.Size(133, 29);
			this.toolStripButton5.Text = "*** Translation test";
			this.toolStripButton5.Click += new System.EventHandler(this.toolStripButton5_Click);
			// 
			// mainWindowMenuStrip
			// 
			this.mainWindowMenuStrip.GripStyle = System.Windows.Forms.ToolStripGripStyle.Hidden;
			this.mainWindowMenuStrip.ImageScalingSize = new System.Drawing.Size(24, 24);
			this.mainWindowMenuStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.fileToolStripMenuItem,
            this.viewToolStripMenuItem,
            this.toolsToolStripMenuItem,
            this.debugMenuItem,
            this.windowMenuItem,
            this.helpToolStripMenuItem});
			this.mainWindowMenuStrip.Location = new System.Drawing.Point(0, 0);
			this.mainWindowMenuStrip.Name = "mainWindowMenuStrip";
			this.mainWindowMenuStrip.Size = new System.Drawing.Size(1234, 25);
			this.mainWindowMenuStrip.TabIndex = 0;
			// 
			// fileToolStripMenuItem
			// 
			this.fileToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.newAccountToolStripMenuItem,
            this.accountGroupMaintenanceToolStripMenuItem,
            this.recentFilesToolStripMenuItem,
            this.exitToolStripMenuItem});
			this.fileToolStripMenuItem.Name = "fileToolStripMenuItem";
			this.fileToolStripMenuItem.Size = new System.Drawing.Size(37, 25);
			this.fileToolStripMenuItem.Text = "File";
			this.fileToolStripMenuItem.DropDownOpened += new System.EventHandler(this.fileToolStripMenuItem_DropDownOpened);
			// 
			// newAccountToolStripMenuItem
			// 
			this.newAccountToolStripMenuItem.Name = "newAccountToolStripMenuItem";
			this.newAccountToolStripMenuItem.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.N | System.Windows.Forms.Keys.Control)));
			this.newAccountToolStripMenuItem.ShowShortcutKeys = false;
			this.newAccountToolStripMenuItem.Size = new System.Drawing.Size(224, 22);
			this.newAccountToolStripMenuItem.Text = "new account";
			this.newAccountToolStripMenuItem.Click += new System.EventHandler(this.newAccountToolStripMenuItem_Click_1);
			// 
			// accountGroupMaintenanceToolStripMenuItem
			// 
			this.accountGroupMaintenanceToolStripMenuItem.Name = "accountGroupMaintenanceToolStripMenuItem";
			this.accountGroupMaintenanceToolStripMenuItem.Size = new System.Drawing.Size(224, 22);
			this.accountGroupMaintenanceToolStripMenuItem.Text = "account group maintenance";
			this.accountGroupMaintenanceToolStripMenuItem.Click += new System.EventHandler(this.accountGroupMaintenanceToolStripMenuItem_Click);
			// 
			// recentFilesToolStripMenuItem
			// 
			this.recentFilesToolStripMenuItem.Name = "recentFilesToolStripMenuItem";
			this.recentFilesToolStripMenuItem.Size = new System.Drawing.Size(224, 22);
			this.recentFilesToolStripMenuItem.Text = "recent files";
			// 
			// exitToolStripMenuItem
			// 
			this.exitToolStripMenuItem.Name = "exitToolStripMenuItem";
			this.exitToolStripMenuItem.Size = new System.Drawing.Size(224, 22);
			this.exitToolStripMenuItem.Text = "exit";
			this.exitToolStripMenuItem.Click += new System.EventHandler(this.itmFileExit_Click);
			// 
			// viewToolStripMenuItem
			// 
			this.viewToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.startPageToolStripMenuItem,
            this.quickLaunchWindowToolStripMenuItem,
            this.toolbarVisible,
            this.showLastMessageToolStripMenuItem,
            this.toolStripSeparator1,
            this.usersOnlineToolstripMenuItem,
            this.openAccountsToolstripMenuItem,
            this.activeCommunicationsToolStripMenuItem,
            this.communicationsRoutingTableToolStripMenuItem,
            this.recentActivityToolStripMenuItem,
            this.toolStripSeparator4});
			this.viewToolStripMenuItem.Name = "viewToolStripMenuItem";
			this.viewToolStripMenuItem.Size = new System.Drawing.Size(44, 25);
			this.viewToolStripMenuItem.Text = "View";
			// 
			// startPageToolStripMenuItem
			// 
			this.startPageToolStripMenuItem.Name = "startPageToolStripMenuItem";
			this.startPageToolStripMenuItem.Size = new System.Drawing.Size(235, 22);
			this.startPageToolStripMenuItem.Text = "start page";
			this.startPageToolStripMenuItem.Click += new System.EventHandler(this.itmViewStartPage_Click);
			// 
			// quickLaunchWindowToolStripMenuItem
			// 
			this.quickLaunchWindowToolStripMenuItem.Name = "quickLaunchWindowToolStripMenuItem";
			this.quickLaunchWindowToolStripMenuItem.Size = new System.Drawing.Size(235, 22);
			this.quickLaunchWindowToolStripMenuItem.Text = "quick launch";
			this.quickLaunchWindowToolStripMenuItem.Click += new System.EventHandler(this.quickLaunchWindowToolStripMenuItem_Click);
			// 
			// toolbarVisible
			// 
			this.toolbarVisible.Name = "toolbarVisible";
			this.toolbarVisible.Size = new System.Drawing.Size(235, 22);
			this.toolbarVisible.Text = "toolbar";
			this.toolbarVisible.Click += new System.EventHandler(this.toolbarToolStripMenuItem_Click);
			// 
			// showLastMessageToolStripMenuItem
			// 
			this.showLastMessageToolStripMenuItem.Name = "showLastMessageToolStripMenuItem";
			this.showLastMessageToolStripMenuItem.Size = new System.Drawing.Size(235, 22);
			this.showLastMessageToolStripMenuItem.Text = "show last message";
			this.showLastMessageToolStripMenuItem.Visible = false;
			this.showLastMessageToolStripMenuItem.Click += new System.EventHandler(this.itmViewShowLastMessage_Click);
			// 
			// toolStripSeparator1
			// 
			this.toolStripSeparator1.Name = "toolStripSeparator1";
			this.toolStripSeparator1.Size = new System.Drawing.Size(232, 6);
			// 
			// usersOnlineToolstripMenuItem
			// 
			this.usersOnlineToolstripMenuItem.Name = "usersOnlineToolstripMenuItem";
			this.usersOnlineToolstripMenuItem.Size = new System.Drawing.Size(235, 22);
			this.usersOnlineToolstripMenuItem.Text = "operators online";
			this.usersOnlineToolstripMenuItem.Click += new System.EventHandler(this.usersOnlineToolstripMenuItem_Click);
			// 
			// openAccountsToolstripMenuItem
			// 
			this.openAccountsToolstripMenuItem.Name = "openAccountsToolstripMenuItem";
			this.openAccountsToolstripMenuItem.Size = new System.Drawing.Size(235, 22);
			this.openAccountsToolstripMenuItem.Text = "open accounts";
			this.openAccountsToolstripMenuItem.Click += new System.EventHandler(this.openAccountsToolstripMenuItem_Click);
			// 
			// activeCommunicationsToolStripMenuItem
			// 
			this.activeCommunicationsToolStripMenuItem.Name = "activeCommunicationsToolStripMenuItem";
			this.activeCommunicationsToolStripMenuItem.Size = new System.Drawing.Size(235, 22);
			this.activeCommunicationsToolStripMenuItem.Text = "active communications";
			this.activeCommunicationsToolStripMenuItem.Click += new System.EventHandler(this.activeCommunicationsToolStripMenuItem_Click);
			// 
			// communicationsRoutingTableToolStripMenuItem
			// 
			this.communicationsRoutingTableToolStripMenuItem.Name = "communicationsRoutingTableToolStripMenuItem";
			this.communicationsRoutingTableToolStripMenuItem.Size = new System.Drawing.Size(235, 22);
			this.communicationsRoutingTableToolStripMenuItem.Text = "communications routing table";
			this.communicationsRoutingTableToolStripMenuItem.Visible = false;
			this.communicationsRoutingTableToolStripMenuItem.Click += new System.EventHandler(this.communicationsRoutingTableToolStripMenuItem_Click);
			// 
			// recentActivityToolStripMenuItem
			// 
			this.recentActivityToolStripMenuItem.Name = "recentActivityToolStripMenuItem";
			this.recentActivityToolStripMenuItem.Size = new System.Drawing.Size(235, 22);
			this.recentActivityToolStripMenuItem.Text = "recent activity";
			this.recentActivityToolStripMenuItem.Click += new System.EventHandler(this.recentActivityToolStripMenuItem_Click);
			// 
			// toolStripSeparator4
			// 
			this.toolStripSeparator4.Name = "toolStripSeparator4";
			this.toolStripSeparator4.Size = new System.Drawing.Size(232, 6);
			// 
			// toolsToolStripMenuItem
			// 
			this.toolsToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.languageManagerToolStripMenuItem,
            this.dLSOperatorMaintenanceToolStripMenuItem,
            this.userManagerToolStripMenuItem,
            this.permissionManagerToolStripMenuItem,
            this.configurePCLinkToolStripMenuItem,
            this.editCurrentUserToolStripMenuItem,
            this.templateMaintenanceToolStripMenuItem,
            this.flashWizardToolStripMenuItem,
            this.settingsToolStripMenuItem,
            this.bulkProgramming,
            this.statisticsViewToolStripMenuItem,
            this.backupDatabaseToolStripMenuItem,
            this.recycleBinToolstripMenuItem,
            this.dls2002ImportToolstripMenuItem,
            this.remoteInspectionToolStripMenuItem,
            this.compareMarketDefaultsToolStripMenuItem,
            this.pCLINKAutoDetectPanelToolStripMenuItem});
			this.toolsToolStripMenuItem.Name = "toolsToolStripMenuItem";
			this.toolsToolStripMenuItem.Size = new System.Drawing.Size(47, 25);
			this.toolsToolStripMenuItem.Text = "Tools";
			this.toolsToolStripMenuItem.DropDownOpening += new System.EventHandler(this.toolsToolStripMenuItem_DropDownOpening);
			// 
			// languageManagerToolStripMenuItem
			// 
			this.languageManagerToolStripMenuItem.Name = "languageManagerToolStripMenuItem";
			this.languageManagerToolStripMenuItem.Size = new System.Drawing.Size(257, 22);
			this.languageManagerToolStripMenuItem.Text = "language manager";
			this.languageManagerToolStripMenuItem.Click += new System.EventHandler(this.languageManagerToolStripMenuItem_Click);
			// 
			// dLSOperatorMaintenanceToolStripMenuItem
			// 
			this.dLSOperatorMaintenanceToolStripMenuItem.Name = "dLSOperatorMaintenanceToolStripMenuItem";
			this.dLSOperatorMaintenanceToolStripMenuItem.Size = new System.Drawing.Size(257, 22);
			this.dLSOperatorMaintenanceToolStripMenuItem.Text = "dls operator maintenance";
			this.dLSOperatorMaintenanceToolStripMenuItem.Click += new System.EventHandler(this.dLSOperatorMaintenanceToolStripMenuItem_Click);
			// 
			// userManagerToolStripMenuItem
			// 
			this.userManagerToolStripMenuItem.Name = "userManagerToolStripMenuItem";
			this.userManagerToolStripMenuItem.Size = new System.Drawing.Size(257, 22);
			this.userManagerToolStripMenuItem.Text = "user manager";
			this.userManagerToolStripMenuItem.Click += new System.EventHandler(this.userManagerToolStripMenuItem_Click);
			// 
			// permissionManagerToolStripMenuItem
			// 
			this.permissionManagerToolStripMenuItem.Name = "permissionManagerToolStripMenuItem";
			this.permissionManagerToolStripMenuItem.Size = new System.Drawing.Size(257, 22);
			this.permissionManagerToolStripMenuItem.Text = "permission manager";
			this.permissionManagerToolStripMenuItem.Click += new System.EventHandler(this.permissionManagerToolStripMenuItem_Click);
			// 
			// configurePCLinkToolStripMenuItem
			// 
			this.configurePCLinkToolStripMenuItem.Name = "configurePCLinkToolStripMenuItem";
			this.configurePCLinkToolStripMenuItem.Size = new System.Drawing.Size(257, 22);
			this.configurePCLinkToolStripMenuItem.Text = "modem manager configuration";
			this.configurePCLinkToolStripMenuItem.Click += new System.EventHandler(this.configurePCLinkToolStripMenuItem_Click);
			// 
			// editCurrentUserToolStripMenuItem
			// 
			this.editCurrentUserToolStripMenuItem.Name = "editCurrentUserToolStripMenuItem";
			this.editCurrentUserToolStripMenuItem.Size = new System.Drawing.Size(257, 22);
			this.editCurrentUserToolStripMenuItem.Text = "edit current operator";
			this.editCurrentUserToolStripMenuItem.Click += new System.EventHandler(this.editCurrentUserToolStripMenuItem_Click);
			// 
			// templateMaintenanceToolStripMenuItem
			// 
			this.templateMaintenanceToolStripMenuItem.Name = "templateMaintenanceToolStripMenuItem";
			this.templateMaintenanceToolStripMenuItem.Size = new System.Drawing.Size(257, 22);
			this.templateMaintenanceToolStripMenuItem.Text = "template maintenance";
			this.templateMaintenanceToolStripMenuItem.Visible = false;
			this.templateMaintenanceToolStripMenuItem.Click += new System.EventHandler(this.templateMaintenanceToolStripMenuItem_Click);
			// 
			// flashWizardToolStripMenuItem
			// 
			this.flashWizardToolStripMenuItem.Name = "flashWizardToolStripMenuItem";
			this.flashWizardToolStripMenuItem.Size = new System.Drawing.Size(257, 22);
			this.flashWizardToolStripMenuItem.Text = "flash wizard";
			this.flashWizardToolStripMenuItem.Click += new System.EventHandler(this.flashWizardToolStripMenuItem_Click);
			// 
			// settingsToolStripMenuItem
			// 
			this.settingsToolStripMenuItem.Name = "settingsToolStripMenuItem";
			this.settingsToolStripMenuItem.Size = new System.Drawing.Size(257, 22);
			this.settingsToolStripMenuItem.Text = "options";
			this.settingsToolStripMenuItem.Click += new System.EventHandler(this.settingsToolStripMenuItem_Click);
			// 
			// bulkProgramming
			// 
			this.bulkProgramming.Name = "bulkProgramming";
			this.bulkProgramming.Size = new System.Drawing.Size(257, 22);
			this.bulkProgramming.Text = "bulk programming";
			this.bulkProgramming.Click += new System.EventHandler(this.bulkProgramming_Click);
			// 
			// statisticsViewToolStripMenuItem
			// 
			this.statisticsViewToolStripMenuItem.Image = ((System.Drawing.Image)(resources.GetObject("statisticsViewToolStripMenuItem.Image")));
			this.statisticsViewToolStripMenuItem.Name = "statisticsViewToolStripMenuItem";
			this.statisticsViewToolStripMenuItem.Size = new System.Drawing.Size(257, 22);
			this.statisticsViewToolStripMenuItem.Text = "statistics view";
			this.statisticsViewToolStripMenuItem.Click += new System.EventHandler(this.statisticsViewToolStripMenuItem_Click);
			// 
			// backupDatabaseToolStripMenuItem
			// 
			this.backupDatabaseToolStripMenuItem.Name = "backupDatabaseToolStripMenuItem";
			this.backupDatabaseToolStripMenuItem.Size = new System.Drawing.Size(257, 22);
			this.backupDatabaseToolStripMenuItem.Text = "backup/restore database";
			this.backupDatabaseToolStripMenuItem.Visible = false;
			this.backupDatabaseToolStripMenuItem.Click += new System.EventHandler(this.backupDatabaseToolStripMenuItem_Click);
			// 
			// recycleBinToolstripMenuItem
			// 
			this.recycleBinToolstripMenuItem.Name = "recycleBinToolstripMenuItem";
			this.recycleBinToolstripMenuItem.Size = new System.Drawing.Size(257, 22);
			this.recycleBinToolstripMenuItem.Text = "recycle bin";
			this.recycleBinToolstripMenuItem.Click += new System.EventHandler(this.recycleBinToolstripMenuItem_Click);
			// 
			// dls2002ImportToolstripMenuItem
			// 
			this.dls2002ImportToolstripMenuItem.Name = "dls2002ImportToolstripMenuItem";
			this.dls2002ImportToolstripMenuItem.Size = new System.Drawing.Size(257, 22);
			this.dls2002ImportToolstripMenuItem.Text = "import dls2002 accounts";
			this.dls2002ImportToolstripMenuItem.Click += new System.EventHandler(this.dls2002ImportToolstripMenuItem_Click);
			// 
			// remoteInspectionToolStripMenuItem
			// 
			this.remoteInspectionToolStripMenuItem.Name = "remoteInspectionToolStripMenuItem";
			this.remoteInspectionToolStripMenuItem.Size = new System.Drawing.Size(257, 22);
			this.remoteInspectionToolStripMenuItem.Text = "rsm management";
			this.remoteInspectionToolStripMenuItem.Click += new System.EventHandler(this.remoteRoutineInspectionManagementToolStripMenuItem_Click);
			// 
			// compareMarketDefaultsToolStripMenuItem
			// 
			this.compareMarketDefaultsToolStripMenuItem.Name = "compareMarketDefaultsToolStripMenuItem";
			this.compareMarketDefaultsToolStripMenuItem.Size = new System.Drawing.Size(257, 22);
			this.compareMarketDefaultsToolStripMenuItem.Text = "Compare Market Defaults (DEBUG)";
			this.compareMarketDefaultsToolStripMenuItem.Visible = false;
			// 
			// pCLINKAutoDetectPanelToolStripMenuItem
			// 
			this.pCLINKAutoDetectPanelToolStripMenuItem.Name = "pCLINKAutoDetectPanelToolStripMenuItem";
			this.pCLINKAutoDetectPanelToolStripMenuItem.Size = new System.Drawing.Size(257, 22);
			this.pCLINKAutoDetectPanelToolStripMenuItem.Text = "PC-Link Auto Detect Panel";
			this.pCLINKAutoDetectPanelToolStripMenuItem.Click += new System.EventHandler(this.pCLINKAutoDetectPanelToolStripMenuItem_Click);
			// 
			// debugMenuItem
			// 
			this.debugMenuItem.Name = "debugMenuItem";
			this.debugMenuItem.Size = new System.Drawing.Size(54, 25);
			this.debugMenuItem.Text = "Debug";
			this.debugMenuItem.Visible = false;
			// 
			// windowMenuItem
			// 
			this.windowMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.closeAllTabsMenuItem,
            this.toolStripSeparator3});
			this.windowMenuItem.Name = "windowMenuItem";
			this.windowMenuItem.Size = new System.Drawing.Size(63, 25);
			this.windowMenuItem.Text = "Window";
			this.windowMenuItem.DropDownOpening += new System.EventHandler(this.windowMenuItem_DropDownOpening);
			// 
			// closeAllTabsMenuItem
			// 
			this.closeAllTabsMenuItem.Name = "closeAllTabsMenuItem";
			this.closeAllTabsMenuItem.Size = new System.Drawing.Size(141, 22);
			this.closeAllTabsMenuItem.Text = "close all tabs";
			this.closeAllTabsMenuItem.Click += new System.EventHandler(this.closeAllTabsMenuItem_Click_1);
			// 
			// toolStripSeparator3
			// 
			this.toolStripSeparator3.Name = "toolStripSeparator3";
			this.toolStripSeparator3.Size = new System.Drawing.Size(138, 6);
			// 
			// helpToolStripMenuItem
			// 
			this.helpToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.aboutDLSProToolStripMenuItem,
            this.copyLogFilesToServerToolStripMenuItem,
            this.onlineHelpToolStripMenuItem,
            this.eulaToolStripMenuItem,
            this.updatesToolStripMenuItem,
            this.sendFeedbackToolStripMenuItem,
            this.onlineSurveyToolStripMenuItem});
			this.helpToolStripMenuItem.Name = "helpToolStripMenuItem";
			this.helpToolStripMenuItem.Size = new System.Drawing.Size(44, 25);
			this.helpToolStripMenuItem.Text = "Help";
			this.helpToolStripMenuItem.DropDownOpening += new System.EventHandler(this.helpToolStripMenuItem_DropDownOpening);
			// 
			// aboutDLSProToolStripMenuItem
			// 
			this.aboutDLSProToolStripMenuItem.Name = "aboutDLSProToolStripMenuItem";
			this.aboutDLSProToolStripMenuItem.Size = new System.Drawing.Size(218, 22);
			this.aboutDLSProToolStripMenuItem.Text = "about dls";
			this.aboutDLSProToolStripMenuItem.Click += new System.EventHandler(this.itmHelpAbout_Click);
			// 
			// copyLogFilesToServerToolStripMenuItem
			// 
			this.copyLogFilesToServerToolStripMenuItem.Name = "copyLogFilesToServerToolStripMenuItem";
			this.copyLogFilesToServerToolStripMenuItem.Size = new System.Drawing.Size(218, 22);
			this.copyLogFilesToServerToolStripMenuItem.Text = "copy log files to server";
			this.copyLogFilesToServerToolStripMenuItem.Click += new System.EventHandler(this.copyLogFilesToServerToolStripMenuItem_Click);
			// 
			// onlineHelpToolStripMenuItem
			// 
			this.onlineHelpToolStripMenuItem.Name = "onlineHelpToolStripMenuItem";
			this.onlineHelpToolStripMenuItem.Size = new System.Drawing.Size(218, 22);
			this.onlineHelpToolStripMenuItem.Text = "online help";
			this.onlineHelpToolStripMenuItem.Click += new System.EventHandler(this.onlineHelpToolStripMenuItem_Click);
			// 
			// eulaToolStripMenuItem
			// 
			this.eulaToolStripMenuItem.Name = "eulaToolStripMenuItem";
			this.eulaToolStripMenuItem.Size = new System.Drawing.Size(218, 22);
			this.eulaToolStripMenuItem.Text = "end user license agreement";
			this.eulaToolStripMenuItem.Click += new System.EventHandler(this.eulaToolStripMenuItem_Click);
			// 
			// updatesToolStripMenuItem
			// 
			this.updatesToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.checkForUpdatesToolStripMenuItem,
            this.showInstalledUpdatesToolStripMenuItem,
            this.manuallyInstallUpdateToolStripMenuItem});
			this.updatesToolStripMenuItem.Name = "updatesToolStripMenuItem";
			this.updatesToolStripMenuItem.Size = new System.Drawing.Size(218, 22);
			this.updatesToolStripMenuItem.Text = "updates";
			// 
			// checkForUpdatesToolStripMenuItem
			// 
			this.checkForUpdatesToolStripMenuItem.Name = "checkForUpdatesToolStripMenuItem";
			this.checkForUpdatesToolStripMenuItem.Size = new System.Drawing.Size(197, 22);
			this.checkForUpdatesToolStripMenuItem.Text = "check for updates";
			this.checkForUpdatesToolStripMenuItem.Click += new System.EventHandler(this.checkForUpdatesToolStripMenuItem_Click_1);
			// 
			// showInstalledUpdatesToolStripMenuItem
			// 
			this.showInstalledUpdatesToolStripMenuItem.Name = "showInstalledUpdatesToolStripMenuItem";
			this.showInstalledUpdatesToolStripMenuItem.Size = new System.Drawing.Size(197, 22);
			this.showInstalledUpdatesToolStripMenuItem.Text = "show installed updates";
			this.showInstalledUpdatesToolStripMenuItem.Click += new System.EventHandler(this.showInstalledUpdatesToolStripMenuItem_Click);
			// 
			// manuallyInstallUpdateToolStripMenuItem
			// 
			this.manuallyInstallUpdateToolStripMenuItem.Name = "manuallyInstallUpdateToolStripMenuItem";
			this.manuallyInstallUpdateToolStripMenuItem.Size = new System.Drawing.Size(197, 22);
			this.manuallyInstallUpdateToolStripMenuItem.Text = "manually install update";
			this.manuallyInstallUpdateToolStripMenuItem.Click += new System.EventHandler(this.manuallyInstallUpdateToolStripMenuItem_Click);
			// 
			// sendFeedbackToolStripMenuItem
			// 
			this.sendFeedbackToolStripMenuItem.Name = "sendFeedbackToolStripMenuItem";
			this.sendFeedbackToolStripMenuItem.Size = new System.Drawing.Size(218, 22);
			this.sendFeedbackToolStripMenuItem.Text = "send feedback";
			this.sendFeedbackToolStripMenuItem.Click += new System.EventHandler(this.sendFeedbackToolStripMenuItem_Click);
			// 
			// wizardToolStrip
			// 
			this.wizardToolStrip.GripStyle = System.Windows.Forms.ToolStripGripStyle.Hidden;
			this.wizardToolStrip.ImageScalingSize = new System.Drawing.Size(24, 24);
			this.wizardToolStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tbStartPage,
            this.toolStripSeparator2,
            this.wizards_toolStripComboBox,
            this.wizardgo_toolStripButton1,
            this.toolStripSeparator5,
            this.variantEditor});
			this.wizardToolStrip.Location = new System.Drawing.Point(0, 25);
			this.wizardToolStrip.Name = "wizardToolStrip";
			this.wizardToolStrip.Size = new System.Drawing.Size(1234, 31);
			this.wizardToolStrip.TabIndex = 1;
			// 
			// tbStartPage
			// 
			this.tbStartPage.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
			this.tbStartPage.Image = ((System.Drawing.Image)(resources.GetObject("tbStartPage.Image")));
			this.tbStartPage.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.tbStartPage.Name = "tbStartPage";
			this.tbStartPage.Size = new System.Drawing.Size(28, 28);
			this.tbStartPage.Text = "toolStripButton1";
			this.tbStartPage.Click += new System.EventHandler(this.itmViewStartPage_Click);
			// 
			// toolStripSeparator2
			// 
			this.toolStripSeparator2.Name = "toolStripSeparator2";
			this.toolStripSeparator2.Size = new System.Drawing.Size(6, 31);
			// 
			// wizards_toolStripComboBox
			// 
			this.wizards_toolStripComboBox.AutoSize = false;
			this.wizards_toolStripComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.wizards_toolStripComboBox.Name = "wizards_toolStripComboBox";
			this.wizards_toolStripComboBox.Size = new System.Drawing.Size(194, 23);
			// 
			// wizardgo_toolStripButton1
			// 
			this.wizardgo_toolStripButton1.Image = ((System.Drawing.Image)(resources.GetObject("wizardgo_toolStripButton1.Image")));
			this.wizardgo_toolStripButton1.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.wizardgo_toolStripButton1.Name = "wizardgo_toolStripButton1";
			this.wizardgo_toolStripButton1.Size = new System.Drawing.Size(49, 28);
			this.wizardgo_toolStripButton1.Text = "go";
			this.wizardgo_toolStripButton1.Click += new System.EventHandler(this.wizardgo_toolStripButton1_Click);
			// 
			// toolStripSeparator5
			// 
			this.toolStripSeparator5.Name = "toolStripSeparator5";
			this.toolStripSeparator5.Size = new System.Drawing.Size(6, 31);
			// 
			// variantEditor
			// 
			this.variantEditor.Image = ((System.Drawing.Image)(resources.GetObject("variantEditor.Image")));
			this.variantEditor.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.variantEditor.Name = "variantEditor";
			this.variantEditor.Size = new System.Drawing.Size(105, 28);
			this.variantEditor.Text = "variant editor";
			this.variantEditor.Click += new System.EventHandler(this.variantEditor_Click);
			// 
			// offlineFormTimer
			// 
			this.offlineFormTimer.Interval = 500;
			this.offlineFormTimer.Tick += new System.EventHandler(this.offlineFormTimer_Tick);
			// 
			// scrollArea
			// 
			this.scrollArea.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this.scrollArea.BackColor = System.Drawing.Color.White;
			this.scrollArea.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.scrollArea.Location = new System.Drawing.Point(0, 611);
			this.scrollArea.Name = "scrollArea";
			this.scrollArea.Size = new System.Drawing.Size(1509, 52);
			this.scrollArea.TabIndex = 9;
			this.scrollArea.Visible = false;
			// 
			// onlineSurveyToolStripMenuItem
			// 
			this.onlineSurveyToolStripMenuItem.Name = "onlineSurveyToolStripMenuItem";
			this.onlineSurveyToolStripMenuItem.Size = new System.Drawing.Size(218, 22);
			this.onlineSurveyToolStripMenuItem.Text = "customer survey";
			this.onlineSurveyToolStripMenuItem.Click += new System.EventHandler(this.onlineSurveyToolStripMenuItem_Click);
			// 
			// frmMain
			// 
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
			this.BackColor = System.Drawing.Color.White;
			this.ClientSize = new System.Drawing.Size(1509, 665);
			this.Controls.Add(this.wizardToolStrip);
			this.Controls.Add(this.mainWindowMenuStrip);
			this.Controls.Add(this.scrollArea);
			this.Controls.Add(this.splitter1);
			this.Controls.Add(this.pnlControlBar);
			this.DoubleBuffered = true;
			this.ForeColor = System.Drawing.Color.Black;
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.KeyPreview = true;
			this.Name = "frmMain";
			this.Closing += new System.ComponentModel.CancelEventHandler(this.frmMain_Closing);
			this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.frmMain_FormClosing);
			this.Load += new System.EventHandler(this.frmMain_Load);
			this.LocationChanged += new System.EventHandler(this.frmMain_LocationChanged);
			this.SizeChanged += new System.EventHandler(this.frmMain_SizeChanged);
			this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.frmMain_KeyDown);
			this.Resize += new System.EventHandler(this.frmMain_Resize);
			this.debugToolStrip.ResumeLayout(false);
			this.debugToolStrip.PerformLayout();
			this.mainWindowMenuStrip.ResumeLayout(false);
			this.mainWindowMenuStrip.PerformLayout();
			this.wizardToolStrip.ResumeLayout(false);
			this.wizardToolStrip.PerformLayout();
			this.ResumeLayout(false);
			this.PerformLayout();
		}
	}
}
