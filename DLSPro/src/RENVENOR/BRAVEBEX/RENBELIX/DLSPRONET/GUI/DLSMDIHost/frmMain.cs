/*
 * Forms part of the main MDI window class, covering its setup, the wizard drop-down and its
 * cleanup. The constructor builds the designer controls, hides the wizard and debug tool strips,
 * registers two window message IDs from fixed names and reads the HideTemplateProgramming app
 * setting. AddWizards fills the wizard combo box from the detected main-window wizards, uses that
 * setting to leave out the template programming wizard, and widens the box to fit its longest
 * entry. Dispose releases the static mutex before disposing the designer components.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Configuration;
using System.Diagnostics;
using System.Drawing;
using System.Runtime.InteropServices;
using System.Threading;
using System.Windows.Forms;
using Renvenor.BRAVEBEX.AppSecurity.Auth;
using Renvenor.BRAVEBEX.Common.GUI;
using Renvenor.BRAVEBEX.Common.MCPHServiceConfiguration;
using Renvenor.BRAVEBEX.RENBELIX.DLSPRONET.GUI.BatchProgramming;
using Renvenor.BRAVEBEX.RENBELIX.DLSPRONET.GUI.QuickLaunchController;
using Renvenor.BRAVEBEX.RENBELIX.DLSPRONET.GUI.WizardController;
using Renvenor.BRAVEBEX.Translations;
using static Renvenor.BRAVEBEX.Translations.GPL;
using Timer = System.Windows.Forms.Timer;

namespace RENVENOR.BRAVEBEX.RENBELIX.DLSPRONET.GUI.DLSMDIHost
{
    /// <summary>
    /// This form is the main MDIForm.  It is the first dialog called in the Startup() Main() method to ensure
    /// that all forms are the parent's the MDIForm.  Multiple forms can be opened at once within the MDIForm.
    /// </summary>
    public partial class frmMain : RENBELIXBaseForm
    {
    #region Fields & Constants
     
        private const byte BSF_IGNORECURRENTTASK = 0x00000002;
        private const byte BSF_POSTMESSAGE = 0x00000010;
        private const byte BSM_APPLICATIONS = 0x00000008;

        private Timer dailyBackupTimer;
        private Panel pnlControlBar;
        private Splitter splitter1;
        private ToolStrip mainWindowMenuStrip;
        private ToolStripMenuItem fileToolStripMenuItem;
        private ToolStripMenuItem exitToolStripMenuItem;
        private ToolStripMenuItem viewToolStripMenuItem;
        private ToolStripMenuItem startPageToolStripMenuItem;
        private ToolStripMenuItem showLastMessageToolStripMenuItem;
        private ToolStripMenuItem helpToolStripMenuItem;
        private ToolStripMenuItem aboutDLSProToolStripMenuItem;
        private NotifyIcon updateNotifyIcon;
        private ToolStrip wizardToolStrip;
        private ToolStripButton tbStartPage;
        private ToolStripSeparator toolStripSeparator2;
        private ToolStripComboBox wizards_toolStripComboBox;
        private ToolStripButton wizardgo_toolStripButton1;
        private ToolStripMenuItem toolsToolStripMenuItem;
        private ToolStripMenuItem languageManagerToolStripMenuItem;
        private ToolStripMenuItem userManagerToolStripMenuItem;
        private ToolStripMenuItem permissionManagerToolStripMenuItem;

        private bool userLoggedIn = false;
        private string fileListTemp;
        private string updatesUserName;
        private string updatesPassword;
        private string updatesMarket;
        private string updatesInstallPath;
        private CMCPHService mCPHcurrentService;
        private List<MCPHComm> mCPHserviceCommList;
        private bool sizeInitFromDB = false;
        private bool frmClosing = false;

        /// <summary>
        /// Both IDs are set in the constructor by RegisterWindowMessage, which hands back the same
        /// ID to every process that registers the same name, so another program can use them to
        /// signal this window; zero means registration failed.
        /// </summary>
        public int MessageID;
        public int FeedbackMessageID;

        private Authen auth;
        private bool serverOnline;
        private LanguageManager currentLanguageManager;
        private Form startPageForm;
        private QuickLaunchPanel quickController;
        private IContainer components;
        private ImageList ilIcons;
        private Timer notificationTimer;
        private Timer offlineFormTimer;
        private ToolStripButton garbageCollect;
        private ToolStripButton force1024by768;
        private ToolStripMenuItem quickLaunchWindowToolStripMenuItem;
        private ToolStripMenuItem recentFilesToolStripMenuItem;
        private ToolStripMenuItem windowMenuItem;
        private ToolStripMenuItem closeAllTabsMenuItem;
        private ToolStripSeparator toolStripSeparator3;
        private ToolStripMenuItem configurePCLinkToolStripMenuItem;
        private ToolStripButton throwApplicationException;
        private ToolStripButton notificationWindowTest;
        private ToolStripSeparator toolStripSeparator5;
        private ToolStripButton toolStripButton1;
        private ToolStripButton variantEditor;
        private ToolStripMenuItem toolbarVisible;
        private ToolStrip debugToolStrip;
        private ToolStripLabel toolStripLabel1;
        private ToolStripButton toolStripButton2;
        private ToolStripButton toolStripButton3;
        private ToolStripMenuItem newAccountToolStripMenuItem;
        private ToolStripMenuItem accountGroupMaintenanceToolStripMenuItem;
        private ToolStripMenuItem templateMaintenanceToolStripMenuItem;
        private ToolStripMenuItem flashWizardToolStripMenuItem;
        private ToolStripMenuItem editCurrentUserToolStripMenuItem;
        private ToolStripMenuItem debugMenuItem;
        private ToolStripButton toolStripButton4;
        private ToolStripMenuItem copyLogFilesToServerToolStripMenuItem;
        private ToolStripMenuItem onlineHelpToolStripMenuItem;
        private ToolStripMenuItem eulaToolStripMenuItem;
        private ToolStripButton serializeCustom;
        private ToolStripButton toolCheckDeviceLinks;
        private ToolStripButton optionIDGUIDLookup;
        private ToolStripSeparator toolStripSeparator1;
        private ToolStripMenuItem usersOnlineToolstripMenuItem;
        private ToolStripMenuItem communicationsRoutingTableToolStripMenuItem;
        private ToolStripMenuItem activeCommunicationsToolStripMenuItem;
        private ToolStripMenuItem recentActivityToolStripMenuItem;
        private ToolStripSeparator toolStripSeparator4;
        private ToolStripMenuItem settingsToolStripMenuItem;
        private ToolStripMenuItem compareMarketDefaultsToolStripMenuItem;
        private ToolStripMenuItem bulkProgramming;
        private ToolStripMenuItem statisticsViewToolStripMenuItem;
        private ToolStripButton tbtnOptionChangeLog;
        private Panel scrollArea;
        private ToolStripMenuItem checkForUpdatesToolStripMenuItem;
        private ToolStripMenuItem updatesToolStripMenuItem;
        private ToolStripMenuItem manuallyInstallUpdateToolStripMenuItem;
        private ToolStripMenuItem sendFeedbackToolStripMenuItem;
        private ToolStripMenuItem backupDatabaseToolStripMenuItem;
        private ToolStripButton toolStripButton5;
        private ToolStripMenuItem showInstalledUpdatesToolStripMenuItem;
        private ToolStripMenuItem dLSOperatorMaintenanceToolStripMenuItem;
        private bool hideTemplateProgramming;
        private ToolStripMenuItem recycleBinToolstripMenuItem;
        private ToolStripMenuItem dls2002ImportToolstripMenuItem;
        private ToolStripMenuItem remoteInspectionToolStripMenuItem;
        private ToolStripMenuItem pCLINKAutoDetectPanelToolStripMenuItem;
        private ToolStripMenuItem onlineSurveyToolStripMenuItem;
        private ToolStripMenuItem openAccountsToolstripMenuItem;
        private ToolStripMenuItem wizardsMenuItem;

        /// <summary>
        /// Static, so every frmMain instance shares one mutex; any instance's Dispose tries to
        /// release it.
        /// </summary>
        private static Mutex mtx;
        private string logFile;
        private AvailableUpdatesForm availableUpdatesForm;
        private DLSProServerOfflineForm offlineForm;

        private static Image accountImage;

        private RENBELIXBaseForm recentActivityForm;
        private RENBELIXBaseForm activeCommunicationsForm;
        private RENBELIXBaseForm openAccountsForm;
        private RENBELIXBaseForm dls2002ImportForm;
        private RENBELIXBaseForm recycleBinForm;
        private RENBELIXBaseForm usersOnlineForm;

        private BatchProgrammingWizard batchProgrammingWizard;
        private Process feedbackProcess;

        [DllImport("user32.dll", EntryPoint = "BroadcastSystemMessageA", ExactSpelling = true, SetLastError = true, CharSet = CharSet.Unicode, CallingConvention = CallingConvention.StdCall)]
        public static extern int BroadcastSystemMessage(int dwFlags, ref int pdwRecipients, int uiMessage, int wParam, int lParam);

        // Declare the call to register our WM message
        [DllImport("user32.dll", EntryPoint = "RegisterWindowMessageA", ExactSpelling = true, SetLastError = true, CharSet = CharSet.Ansi, CallingConvention = CallingConvention.StdCall)]
        public static extern int RegisterWindowMessage(string pString);

        /// <summary>
        /// Exposes the bulk programming menu item so other code can reach it without access to the
        /// private field.
        /// </summary>
        public ToolStripMenuItem BatchProgrammingMenuItem { get { return bulkProgramming; } }

        private string updatesBaseUri = "ftp://ftp.updates-host.example/updates";
        private string updatesFilename = "filelist.xml";

        private RENBELIXTabbedMDIHost mdiManager = RENBELIXTabbedMDIHost.GetInstance();

        #endregion

    #region Subroutines for Controls

        public frmMain()
        {
            // Must run first: the tool strips, combo box and components container are created
            // here, and setting Visible on them earlier would throw on null.
            InitializeComponent();
            this.wizardToolStrip.Visible = false;           
            this.debugToolStrip.Visible = false;
            setupImages();
            string mutexName = "DLSWebUpdateUI.mutex";                                  // set up unique message names for this instance
            // The ID depends only on the name string, so every instance and every process using
            // this name gets the same message number.
            MessageID = RegisterWindowMessage(mutexName);                               // Register the MessageId with the system:
            string feedbackMutexName = "FeedbackDLSWebUpdateUI";                        // there is a new mutex to launch the feedback program ("saving to the phone home" program)
            FeedbackMessageID = RegisterWindowMessage(feedbackMutexName);
            // A missing key comes back as null, which TryParse rejects, so template programming
            // stays listed unless the setting parses as a boolean true, such as "true" or "True";
            // text like "yes" also leaves it false.
            if (!Boolean.TryParse(ConfigurationManager.AppSettings["HideTemplateProgramming"], out this.hideTemplateProgramming))
                this.hideTemplateProgramming = false;
        }
       
        /// <summary>
        /// Adds all wizards to the main window wizard list
        /// </summary>
        private void AddWizards()
        {
            //add all wizards to the dropdown combobox
            ArrayList wizards = WizardController.DetectMainWindowWizards();

            // A null result hides both wizard controls and returns before the loop, which would
            // otherwise throw when enumerating null.
            if(wizards == null)
            {
                this.wizards_toolStripComboBox.Visible = false;
                this.wizardgo_toolStripButton1.Visible = false;
                return;
            }

            // An empty list hides the controls but does not return, so the loop adds nothing, the
            // width still grows by 100 below and no item gets selected.
            if (wizards.Count == 0)
            {
                wizards_toolStripComboBox.Visible = false;
                wizardgo_toolStripButton1.Visible = false;
            }

            // The wizard is skipped only when the flag is set and its name equals the translated
            // phrase in the current language, so a name that differs from that translation stays
            // in the list.
            foreach (string wizardStr in wizards)
                if (!this.hideTemplateProgramming || LanguageController.GetTranslatedPhrase(Phrase.TEMPLATE_PROGRAMMING_WIZARD) != wizardStr) {
                    // Items are appended without clearing, so this method is meant to run once; a
                    // second call would list each wizard twice and widen the box by another 100.
                    this.wizards_toolStripComboBox.Items.Add(wizardStr);

                    //dynamically adjust the width of the toolstripcombobox based on the contents of the string
                    this.wizards_toolStripComboBox.Width = Math.Max(GUIHelpers.GetStringWidth(wizardStr, this.wizards_toolStripComboBox.Font), this.wizards_toolStripComboBox.Width);
                }

            // Fixed padding on top of the widest entry, so 180 becomes 280; it is added even when
            // no item was listed.
            this.wizards_toolStripComboBox.Width += 100;
            // With no wizard left in the list there is nothing to select.
            if (this.wizards_toolStripComboBox.Items.Count > 0)
            {
                this.wizards_toolStripComboBox.SelectedIndex = 0;
            }
        }     
        #endregion

    #region Clean Up Methods

        /// <summary>
        /// Tells the debugger to treat this method as non-user code, so stepping passes over it by
        /// default.
        /// </summary>
        [DebuggerNonUserCode]
        protected override void Dispose(bool disposing)
        {
            // Managed cleanup happens only on an explicit Dispose call; when disposing is false,
            // only the base call below runs.
            if (disposing)
            {
                if (mtx != null)
                {
                    try
                    {
                        // ReleaseMutex throws when the calling thread does not own the mutex as
                        // well as when it has been disposed; the empty catch swallows both, so
                        // disposal always goes on to the components.
                        mtx.ReleaseMutex();
                    }
                    catch
                    {
                        //Most likely cause of this error is the mutex component being disposed.
                    }
                }
                // The designer's container holds the timers, image list and notify icon it
                // created, and disposing it frees them with the form.
                if (components != null)
                {
                    components.Dispose();
                }
            }
            // Runs whether or not disposing is true, so the form's own window resources are
            // released in both paths.
            base.Dispose(disposing);
        }
    #endregion
    }
}
