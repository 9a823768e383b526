/*
 * Shows the sign-in dialog: it loads remembered user names from a cached file, checks that the
 * background services answer, connects to the authentication service and then signs the typed user
 * in. LoginForm_Load collapses the service panel and checks the services. When the authentication
 * and application services both run, it calls ConnectToServer, which initialises the shared Authen
 * instance on a worker thread, may finish at once for Windows authentication and may sign in
 * automatically from settings. A one-shot timer then offers to start stopped services and shows a
 * welcome note. Btn_OK_Click maps each Login result to a message and a DialogResult, and that
 * result tells the caller the outcome. The Tag of each service picture carries that service's
 * running state between these methods.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Data;
using System.Diagnostics;
using System.Threading;
using System.Windows.Forms;
using System.Configuration;
using System.Collections.Generic;
using System.Net.Sockets;
using System.Linq;
using System.ServiceProcess;

using Renvenor.BRAVEBEX.AppSecurity.Auth;
using Renvenor.BRAVEBEX.AppSecurity.SecurityEntities;

using Renvenor.BRAVEBEX.ViewOptions;
using Renvenor.BRAVEBEX.ViewOptions.ViewAccounts;

using Renvenor.BRAVEBEX.Common;
using Renvenor.BRAVEBEX.Common.GUI;

using Renvenor.BRAVEBEX.Translations;
using Phrase = Renvenor.BRAVEBEX.Translations.GPL.Phrase;

namespace Login
{
    /// <summary>
    /// Modal dialog whose DialogResult reports the outcome: OK after a successful sign-in, Cancel
    /// when the user cancels or sign-in cannot go on, and No after three failed tries or when the
    /// login server or authentication instance cannot be reached.
    /// </summary>
    public class LoginForm : RENBELIXBaseForm
    {
        /// <summary>
        /// Age in days at which CheckUserList drops a remembered user name. CheckUserList runs only
        /// from InitializeForm, so changing this after construction does not affect the list
        /// already pruned.
        /// </summary>
        private int numberOfDaysBeforeNameCleared = 15;
        public int NumberOfDaysBeforeNameCleared
        {
            get
            {
                return numberOfDaysBeforeNameCleared;
            }
            set
            {
                numberOfDaysBeforeNameCleared = value;
            }
        }	
        /// <summary>
        /// Target started when the logo is clicked. If it is still empty at connect time, it is
        /// read from the LoginFormURL app setting, and if it stays empty the logo click is
        /// unhooked.
        /// </summary>
        private string loginLink = "";
        public string LoginLink
        {
            get
            {
                return loginLink;
            }
            set
            {
                loginLink = value;
            }
        }

        /// <summary>
        /// Set after the first AutoLogin call, so later ConnectToServer passes do not sign in
        /// automatically again.
        /// </summary>
        private bool suppressAutologin;
        /// <summary>
        /// Null when the saved language could not be loaded; the null checks below then choose
        /// built-in English text.
        /// </summary>
        private Language language;
        /// <summary>
        /// Assigned only in ConnectToServer. Until then it is null, so an OK click ends in the
        /// outer catch of Btn_OK_Click.
        /// </summary>
        private Authen auth;
        /// <summary>
        /// Counts Invalid and InsufficientPrivilages results for the life of the form. It is never
        /// reset, so the third such result ends the dialog.
        /// </summary>
        private int retryCount;
        private TextBox TXT_Password;
        private Button Btn_Cancel;
        private Button Btn_Ok;
        private Label Lbl_Login;
        private Label Lbl_Password;
        private Label Lbl_Title;
        private System.Windows.Forms.PictureBox pictureBox1;
        private ImageComboBox Cmb_Username;
        private System.ComponentModel.IContainer components;
        private RENBELIXGradientPanel myGradPanel1;
        private System.Windows.Forms.ImageList ilServerImages;
        private System.Windows.Forms.ToolTip toolTip1;
        private System.Windows.Forms.Timer timer1;
        /// <summary>
        /// True when the form was opened after a session timeout. The user name is then fixed to
        /// timeOutUser, and ConnectToServer skips its second authentication-type check.
        /// </summary>
        private bool timedOut;
        /// <summary>
        /// Form heights for the expanded and collapsed states; both stay -1 until LoginForm_Load
        /// measures them.
        /// </summary>
        private int fullHeight = -1;
        private int smallHeight = -1;
        /// <summary>
        /// Set in LoginForm_Load. The communications and comport services are checked and shown
        /// only in standalone installs.
        /// </summary>
        private bool isStandalone = true;

        /// <summary>
        /// Endpoints that TCPIPCheck probes when the operator is not an admin, one pair for each
        /// checked service.
        /// </summary>
        private string authenIP = "127.0.0.1";
        private int authenPort = 51007;
        private string appServerIP = "127.0.0.1";
        private int appServerPort = 51009;
        private string commManagerIP = "127.0.0.1";
        private int commManagerPort = 51006;
        private string mcphIP = "127.0.0.1";
        private int mcphPort = 51002;

        private string timeOutUser = "";
        /// <summary>
        /// Remembered user names, read from and written back to LoginConfig.bin in the cached files
        /// folder.
        /// </summary>
        private UserNameList userNameList;
        /// <summary>
        /// Holds the typed name and password, filled by Btn_OK_Click before Login is called. It is
        /// created once in InitializeForm.
        /// </summary>
        private User user;
        /// <summary>
        /// When true, the form prefills demo credentials, may show a EULA first, and the logo does
        /// not start loginLink.
        /// </summary>
        private bool demoOnly = false;
        public bool DemoOnly
        {
            get
            {
                return demoOnly;
            }
            set
            {
                demoOnly = value;
            }
        }
        
        private ThemeManagerProvider themeManagerProvider1;
        private System.Windows.Forms.PictureBox mcphImage;
        private System.Windows.Forms.PictureBox communicationImage;
        private System.Windows.Forms.PictureBox applicationImage;
        private System.Windows.Forms.PictureBox authenticationImage;
        private System.Windows.Forms.Label mcphStatus;
        private System.Windows.Forms.Label communicationStatus;
        private System.Windows.Forms.Label applicationStatus;
        private System.Windows.Forms.Label authenticationStatus;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Button showServices;
        private System.Windows.Forms.Panel panel1;
        
        /// <summary>
        /// InitializeForm loads the logo resource into this picture, so a value set here after
        /// construction replaces that logo.
        /// </summary>
        public Image LoginImage
        {
            get
            {
                return this.pictureBox1.Image;
            }
            set
            {
                this.pictureBox1.Image = value;
            }
        }

        public LoginForm()
        {
            InitializeForm();
        }

        public LoginForm(bool demoMode)
        {
            demoOnly = demoMode;
            InitializeForm();
        }

        /// <summary>
        /// The fields are set before InitializeForm because it reads demoOnly, timedOut and
        /// timeOutUser to prefill or lock the inputs.
        /// </summary>
        public LoginForm(bool demoMode, bool timeOut, string timeOutUser)
        {
            demoOnly = demoMode;
            timedOut = timeOut;
            this.timeOutUser = timeOutUser;
            InitializeForm();
        }

        /// <summary>
        /// components owns the designer-created timer, tooltip, image list and theme provider.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

#region Windows Form Designer generated code
        /// <summary>
        /// Designer-generated layout. The designer rewrites this body, so hand edits here may be
        /// lost; the 50 ms timer and all event handlers are wired here.
        /// </summary>
        private void InitializeComponent()
        {
			this.components = new System.ComponentModel.Container();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(LoginForm));
			this.mcphImage = new System.Windows.Forms.PictureBox();
			this.communicationImage = new System.Windows.Forms.PictureBox();
			this.applicationImage = new System.Windows.Forms.PictureBox();
			this.authenticationImage = new System.Windows.Forms.PictureBox();
			this.mcphStatus = new System.Windows.Forms.Label();
			this.communicationStatus = new System.Windows.Forms.Label();
			this.applicationStatus = new System.Windows.Forms.Label();
			this.authenticationStatus = new System.Windows.Forms.Label();
			this.label1 = new System.Windows.Forms.Label();
			this.ilServerImages = new System.Windows.Forms.ImageList(this.components);
			this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
			this.timer1 = new System.Windows.Forms.Timer(this.components);
			this.panel1 = new System.Windows.Forms.Panel();
			this.Btn_Ok = new System.Windows.Forms.Button();
			this.Btn_Cancel = new System.Windows.Forms.Button();
			this.myGradPanel1 = new Renvenor.BRAVEBEX.Common.GUI.RENBELIXGradientPanel();
			this.pictureBox1 = new System.Windows.Forms.PictureBox();
			this.Cmb_Username = new Renvenor.BRAVEBEX.Common.GUI.ImageComboBox();
			this.TXT_Password = new System.Windows.Forms.TextBox();
			this.showServices = new System.Windows.Forms.Button();
			this.Lbl_Login = new System.Windows.Forms.Label();
			this.Lbl_Password = new System.Windows.Forms.Label();
			this.Lbl_Title = new System.Windows.Forms.Label();
			this.themeManagerProvider1 = new Renvenor.BRAVEBEX.Common.GUI.ThemeManagerProvider(this.components);
			((System.ComponentModel.ISupportInitialize)(this.mcphImage)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.communicationImage)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.applicationImage)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.authenticationImage)).BeginInit();
			this.panel1.SuspendLayout();
			this.myGradPanel1.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.themeManagerProvider1)).BeginInit();
			this.SuspendLayout();
			// 
			// mcphImage
			// 
			this.mcphImage.Image = ((System.Drawing.Image)(resources.GetObject("mcphImage.Image")));
			this.mcphImage.Location = new System.Drawing.Point(3, 91);
			this.mcphImage.Name = "mcphImage";
			this.mcphImage.Size = new System.Drawing.Size(24, 24);
			this.mcphImage.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
			this.mcphImage.TabIndex = 10;
			this.mcphImage.TabStop = false;
			// 
			// communicationImage
			// 
			this.communicationImage.Image = ((System.Drawing.Image)(resources.GetObject("communicationImage.Image")));
			this.communicationImage.Location = new System.Drawing.Point(3, 67);
			this.communicationImage.Name = "communicationImage";
			this.communicationImage.Size = new System.Drawing.Size(24, 24);
			this.communicationImage.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
			this.communicationImage.TabIndex = 10;
			this.communicationImage.TabStop = false;
			// 
			// applicationImage
			// 
			this.applicationImage.Image = ((System.Drawing.Image)(resources.GetObject("applicationImage.Image")));
			this.applicationImage.Location = new System.Drawing.Point(3, 43);
			this.applicationImage.Name = "applicationImage";
			this.applicationImage.Size = new System.Drawing.Size(24, 24);
			this.applicationImage.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
			this.applicationImage.TabIndex = 10;
			this.applicationImage.TabStop = false;
			// 
			// authenticationImage
			// 
			this.authenticationImage.Image = ((System.Drawing.Image)(resources.GetObject("authenticationImage.Image")));
			this.authenticationImage.Location = new System.Drawing.Point(3, 19);
			this.authenticationImage.Name = "authenticationImage";
			this.authenticationImage.Size = new System.Drawing.Size(24, 24);
			this.authenticationImage.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
			this.authenticationImage.TabIndex = 10;
			this.authenticationImage.TabStop = false;
			// 
			// mcphStatus
			// 
			this.mcphStatus.BackColor = System.Drawing.Color.Transparent;
			this.mcphStatus.Font = new System.Drawing.Font("Segoe UI", 9F);
			this.mcphStatus.ForeColor = System.Drawing.Color.Black;
			this.mcphStatus.Location = new System.Drawing.Point(33, 91);
			this.mcphStatus.Name = "mcphStatus";
			this.mcphStatus.Size = new System.Drawing.Size(340, 24);
			this.mcphStatus.TabIndex = 1;
			this.mcphStatus.Text = "Comport Service: Running";
			this.mcphStatus.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this.themeManagerProvider1.SetThemeSetting(this.mcphStatus, Renvenor.BRAVEBEX.Common.GUI.ThemeManager.BasicThemeElements.BasicText);
			// 
			// communicationStatus
			// 
			this.communicationStatus.BackColor = System.Drawing.Color.Transparent;
			this.communicationStatus.Font = new System.Drawing.Font("Segoe UI", 9F);
			this.communicationStatus.ForeColor = System.Drawing.Color.Black;
			this.communicationStatus.Location = new System.Drawing.Point(33, 67);
			this.communicationStatus.Name = "communicationStatus";
			this.communicationStatus.Size = new System.Drawing.Size(340, 24);
			this.communicationStatus.TabIndex = 1;
			this.communicationStatus.Text = "Communication Service: Running";
			this.communicationStatus.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this.themeManagerProvider1.SetThemeSetting(this.communicationStatus, Renvenor.BRAVEBEX.Common.GUI.ThemeManager.BasicThemeElements.BasicText);
			// 
			// applicationStatus
			// 
			this.applicationStatus.BackColor = System.Drawing.Color.Transparent;
			this.applicationStatus.Font = new System.Drawing.Font("Segoe UI", 9F);
			this.applicationStatus.ForeColor = System.Drawing.Color.Black;
			this.applicationStatus.Location = new System.Drawing.Point(33, 43);
			this.applicationStatus.Name = "applicationStatus";
			this.applicationStatus.Size = new System.Drawing.Size(340, 24);
			this.applicationStatus.TabIndex = 1;
			this.applicationStatus.Text = "Application Service: Running";
			this.applicationStatus.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this.themeManagerProvider1.SetThemeSetting(this.applicationStatus, Renvenor.BRAVEBEX.Common.GUI.ThemeManager.BasicThemeElements.BasicText);
			// 
			// authenticationStatus
			// 
			this.authenticationStatus.BackColor = System.Drawing.Color.Transparent;
			this.authenticationStatus.Font = new System.Drawing.Font("Segoe UI", 9F);
			this.authenticationStatus.ForeColor = System.Drawing.Color.Black;
			this.authenticationStatus.Location = new System.Drawing.Point(33, 19);
			this.authenticationStatus.Name = "authenticationStatus";
			this.authenticationStatus.Size = new System.Drawing.Size(340, 24);
			this.authenticationStatus.TabIndex = 1;
			this.authenticationStatus.Text = "Authentication Service: Running";
			this.authenticationStatus.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this.themeManagerProvider1.SetThemeSetting(this.authenticationStatus, Renvenor.BRAVEBEX.Common.GUI.ThemeManager.BasicThemeElements.BasicText);
			// 
			// label1
			// 
			this.label1.BackColor = System.Drawing.Color.Transparent;
			this.label1.Font = new System.Drawing.Font("Tahoma", 10F, System.Drawing.FontStyle.Bold);
			this.label1.ForeColor = System.Drawing.Color.Navy;
			this.label1.Location = new System.Drawing.Point(0, 0);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(378, 19);
			this.label1.TabIndex = 0;
			this.label1.Text = "Service Status";
			// 
			// ilServerImages
			// 
			this.ilServerImages.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("ilServerImages.ImageStream")));
			this.ilServerImages.TransparentColor = System.Drawing.Color.Transparent;
			this.ilServerImages.Images.SetKeyName(0, "");
			this.ilServerImages.Images.SetKeyName(1, "");
			// 
			// timer1
			// 
			this.timer1.Interval = 50;
			this.timer1.Tick += new System.EventHandler(this.timer1_Tick);
			// 
			// panel1
			// 
			this.panel1.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this.panel1.BackColor = System.Drawing.Color.WhiteSmoke;
			this.panel1.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
			this.panel1.Controls.Add(this.label1);
			this.panel1.Controls.Add(this.mcphImage);
			this.panel1.Controls.Add(this.authenticationStatus);
			this.panel1.Controls.Add(this.communicationImage);
			this.panel1.Controls.Add(this.applicationStatus);
			this.panel1.Controls.Add(this.applicationImage);
			this.panel1.Controls.Add(this.communicationStatus);
			this.panel1.Controls.Add(this.authenticationImage);
			this.panel1.Controls.Add(this.mcphStatus);
			this.panel1.Location = new System.Drawing.Point(0, 188);
			this.panel1.Name = "panel1";
			this.panel1.Size = new System.Drawing.Size(482, 121);
			this.panel1.TabIndex = 11;
			// 
			// Btn_Ok
			// 
			this.Btn_Ok.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.Btn_Ok.BackColor = System.Drawing.Color.Transparent;
			this.Btn_Ok.Font = new System.Drawing.Font("Segoe UI", 9F);
			this.Btn_Ok.ForeColor = System.Drawing.Color.Black;
			this.Btn_Ok.Location = new System.Drawing.Point(305, 157);
			this.Btn_Ok.Name = "Btn_Ok";
			this.Btn_Ok.Size = new System.Drawing.Size(80, 24);
			this.Btn_Ok.TabIndex = 5;
			this.Btn_Ok.Text = "Btn_Ok";
			this.themeManagerProvider1.SetThemeSetting(this.Btn_Ok, Renvenor.BRAVEBEX.Common.GUI.ThemeManager.BasicThemeElements.BasicText);
			this.Btn_Ok.UseVisualStyleBackColor = false;
			this.Btn_Ok.Click += new System.EventHandler(this.Btn_OK_Click);
			// 
			// Btn_Cancel
			// 
			this.Btn_Cancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.Btn_Cancel.BackColor = System.Drawing.Color.Transparent;
			this.Btn_Cancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.Btn_Cancel.Font = new System.Drawing.Font("Segoe UI", 9F);
			this.Btn_Cancel.ForeColor = System.Drawing.Color.Black;
			this.Btn_Cancel.Location = new System.Drawing.Point(391, 157);
			this.Btn_Cancel.Name = "Btn_Cancel";
			this.Btn_Cancel.Size = new System.Drawing.Size(80, 24);
			this.Btn_Cancel.TabIndex = 6;
			this.Btn_Cancel.Text = "Btn_Cancel";
			this.themeManagerProvider1.SetThemeSetting(this.Btn_Cancel, Renvenor.BRAVEBEX.Common.GUI.ThemeManager.BasicThemeElements.BasicText);
			this.Btn_Cancel.UseVisualStyleBackColor = false;
			this.Btn_Cancel.Click += new System.EventHandler(this.BTN_Cancel_Click);
			// 
			// myGradPanel1
			// 
			this.myGradPanel1.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this.myGradPanel1.BackColor = System.Drawing.Color.Transparent;
			this.myGradPanel1.Borders = Renvenor.BRAVEBEX.Common.GUI.GradPanelBorders.None;
			this.myGradPanel1.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.myGradPanel1.Controls.Add(this.pictureBox1);
			this.myGradPanel1.Controls.Add(this.Cmb_Username);
			this.myGradPanel1.Controls.Add(this.TXT_Password);
			this.myGradPanel1.Controls.Add(this.showServices);
			this.myGradPanel1.Controls.Add(this.Btn_Ok);
			this.myGradPanel1.Controls.Add(this.Btn_Cancel);
			this.myGradPanel1.Controls.Add(this.Lbl_Login);
			this.myGradPanel1.Controls.Add(this.Lbl_Password);
			this.myGradPanel1.Controls.Add(this.Lbl_Title);
			this.myGradPanel1.DrawGlassEffect = false;
			this.myGradPanel1.EndColor = System.Drawing.Color.WhiteSmoke;
			this.myGradPanel1.Font = new System.Drawing.Font("Segoe UI", 9F);
			this.myGradPanel1.ForeColor = System.Drawing.Color.Black;
			this.myGradPanel1.GlassEffectPositionPercentage = 10;
			this.myGradPanel1.GradientAngle = 90;
			this.myGradPanel1.Highlight = false;
			this.myGradPanel1.IsButton = false;
			this.myGradPanel1.Location = new System.Drawing.Point(0, 0);
			this.myGradPanel1.Name = "myGradPanel1";
			this.myGradPanel1.Radius = 10;
			this.myGradPanel1.RoundCorners = Renvenor.BRAVEBEX.Common.GUI.RoundCorners.None;
			this.myGradPanel1.Rounded = false;
			this.myGradPanel1.Size = new System.Drawing.Size(482, 189);
			this.myGradPanel1.StartColor = System.Drawing.Color.Gray;
			this.myGradPanel1.TabIndex = 0;
			this.themeManagerProvider1.SetThemeSetting(this.myGradPanel1, Renvenor.BRAVEBEX.Common.GUI.ThemeManager.BasicThemeElements.DialogBox);
			// 
			// pictureBox1
			// 
			this.pictureBox1.BackColor = System.Drawing.Color.AliceBlue;
			this.pictureBox1.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.pictureBox1.Cursor = System.Windows.Forms.Cursors.Hand;
			this.pictureBox1.Image = ((System.Drawing.Image)(resources.GetObject("pictureBox1.Image")));
			this.pictureBox1.Location = new System.Drawing.Point(2, 2);
			this.pictureBox1.Name = "pictureBox1";
			this.pictureBox1.Size = new System.Drawing.Size(230, 150);
			this.pictureBox1.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
			this.pictureBox1.TabIndex = 7;
			this.pictureBox1.TabStop = false;
			this.pictureBox1.Click += new System.EventHandler(this.pictureBox1_Click);
			// 
			// Cmb_Username
			// 
			this.Cmb_Username.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this.Cmb_Username.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
			this.Cmb_Username.Font = new System.Drawing.Font("Segoe UI", 9F);
			this.Cmb_Username.ForeColor = System.Drawing.Color.Black;
			this.Cmb_Username.ImageList = null;
			this.Cmb_Username.Indent = 10;
			this.Cmb_Username.ItemHeight = 15;
			this.Cmb_Username.Location = new System.Drawing.Point(238, 86);
			this.Cmb_Username.Name = "Cmb_Username";
			this.Cmb_Username.Size = new System.Drawing.Size(234, 21);
			this.Cmb_Username.TabIndex = 2;
			this.themeManagerProvider1.SetThemeSetting(this.Cmb_Username, Renvenor.BRAVEBEX.Common.GUI.ThemeManager.BasicThemeElements.BasicText);
			this.Cmb_Username.KeyDown += new System.Windows.Forms.KeyEventHandler(this.Cmb_Username_KeyDown);
			// 
			// TXT_Password
			// 
			this.TXT_Password.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this.TXT_Password.BackColor = System.Drawing.Color.White;
			this.TXT_Password.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.TXT_Password.Font = new System.Drawing.Font("Segoe UI", 9F);
			this.TXT_Password.ForeColor = System.Drawing.Color.Black;
			this.TXT_Password.Location = new System.Drawing.Point(238, 128);
			this.TXT_Password.Name = "TXT_Password";
			this.TXT_Password.PasswordChar = '*';
			this.TXT_Password.Size = new System.Drawing.Size(233, 23);
			this.TXT_Password.TabIndex = 4;
			this.themeManagerProvider1.SetThemeSetting(this.TXT_Password, Renvenor.BRAVEBEX.Common.GUI.ThemeManager.BasicThemeElements.TextBox);
			this.TXT_Password.KeyDown += new System.Windows.Forms.KeyEventHandler(this.TXT_Password_KeyDown);
			// 
			// showServices
			// 
			this.showServices.BackColor = System.Drawing.Color.Transparent;
			this.showServices.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
			this.showServices.Font = new System.Drawing.Font("Arial", 9F);
			this.showServices.ForeColor = System.Drawing.Color.Navy;
			this.showServices.Location = new System.Drawing.Point(11, 157);
			this.showServices.Name = "showServices";
			this.showServices.Size = new System.Drawing.Size(83, 24);
			this.showServices.TabIndex = 5;
			this.showServices.Text = "Show Services";
			this.showServices.UseVisualStyleBackColor = false;
			this.showServices.Click += new System.EventHandler(this.showServices_Click);
			// 
			// Lbl_Login
			// 
			this.Lbl_Login.AutoSize = true;
			this.Lbl_Login.BackColor = System.Drawing.Color.Transparent;
			this.Lbl_Login.Font = new System.Drawing.Font("Segoe UI", 9F);
			this.Lbl_Login.ForeColor = System.Drawing.Color.Black;
			this.Lbl_Login.Location = new System.Drawing.Point(238, 68);
			this.Lbl_Login.Name = "Lbl_Login";
			this.Lbl_Login.Size = new System.Drawing.Size(58, 15);
			this.Lbl_Login.TabIndex = 1;
			this.Lbl_Login.Text = "Lbl_Login";
			this.themeManagerProvider1.SetThemeSetting(this.Lbl_Login, Renvenor.BRAVEBEX.Common.GUI.ThemeManager.BasicThemeElements.BasicText);
			this.Lbl_Login.Click += new System.EventHandler(this.Lbl_Login_Click);
			// 
			// Lbl_Password
			// 
			this.Lbl_Password.AutoSize = true;
			this.Lbl_Password.BackColor = System.Drawing.Color.Transparent;
			this.Lbl_Password.Font = new System.Drawing.Font("Segoe UI", 9F);
			this.Lbl_Password.ForeColor = System.Drawing.Color.Black;
			this.Lbl_Password.Location = new System.Drawing.Point(239, 110);
			this.Lbl_Password.Name = "Lbl_Password";
			this.Lbl_Password.Size = new System.Drawing.Size(78, 15);
			this.Lbl_Password.TabIndex = 3;
			this.Lbl_Password.Text = "Lbl_Password";
			this.themeManagerProvider1.SetThemeSetting(this.Lbl_Password, Renvenor.BRAVEBEX.Common.GUI.ThemeManager.BasicThemeElements.BasicText);
			// 
			// Lbl_Title
			// 
			this.Lbl_Title.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this.Lbl_Title.BackColor = System.Drawing.Color.Transparent;
			this.Lbl_Title.Font = new System.Drawing.Font("Segoe UI", 10F, System.Drawing.FontStyle.Bold);
			this.Lbl_Title.ForeColor = System.Drawing.Color.Black;
			this.Lbl_Title.Location = new System.Drawing.Point(238, 2);
			this.Lbl_Title.Name = "Lbl_Title";
			this.Lbl_Title.Size = new System.Drawing.Size(233, 66);
			this.Lbl_Title.TabIndex = 0;
			this.Lbl_Title.Text = "Lbl_Title";
			this.themeManagerProvider1.SetThemeSetting(this.Lbl_Title, Renvenor.BRAVEBEX.Common.GUI.ThemeManager.BasicThemeElements.BasicText);
			// 
			// themeManagerProvider1
			// 
			this.themeManagerProvider1.RealTimeUpdate = false;
			// 
			// LoginForm
			// 
			this.AcceptButton = this.Btn_Ok;
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.CancelButton = this.Btn_Cancel;
			this.ClientSize = new System.Drawing.Size(482, 310);
			this.Controls.Add(this.panel1);
			this.Controls.Add(this.myGradPanel1);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.KeyPreview = true;
			this.Name = "LoginForm";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Activated += new System.EventHandler(this.LoginForm_Activated);
			this.Closing += new System.ComponentModel.CancelEventHandler(this.LoginForm_Closing);
			this.Load += new System.EventHandler(this.LoginForm_Load);
			this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.LoginForm_KeyDown);
			((System.ComponentModel.ISupportInitialize)(this.mcphImage)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.communicationImage)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.applicationImage)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.authenticationImage)).EndInit();
			this.panel1.ResumeLayout(false);
			this.myGradPanel1.ResumeLayout(false);
			this.myGradPanel1.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.themeManagerProvider1)).EndInit();
			this.ResumeLayout(false);

        }
#endregion

#region Event handling; mouse related
        /// <summary>
        /// The right and bottom arguments are coordinates, not sizes. Each corner is a three-point
        /// curve cut 6 pixels in. For example, (0, 0, 100, 50) traces a box from (0,0) to (100,50)
        /// with rounded corners.
        /// </summary>
        private System.Drawing.Drawing2D.GraphicsPath DrawBox(int x, int y, int right, int bottom)
        {
            System.Drawing.Drawing2D.GraphicsPath wPath = new System.Drawing.Drawing2D.GraphicsPath();

            // The segments run clockwise, and each one starts where the previous one ended, so the
            // path forms one closed outline.
            wPath.AddLine(x+6, y, right-6, y); //top

            // AddCurve passes through all three points, so each corner bends through a point 2
            // pixels in from both edges.
            System.Drawing.Point[] trcurve = new System.Drawing.Point[3];     //top right
            trcurve[0] = new System.Drawing.Point(right-6,y);
            trcurve[1] = new System.Drawing.Point(right-2,y+2);
            trcurve[2] = new System.Drawing.Point(right, y+6);
            wPath.AddCurve(trcurve);

            wPath.AddLine(right, y+6, right, bottom-6); //right

            System.Drawing.Point[] brcurve = new System.Drawing.Point[3];     //bottom right
            brcurve[0] = new System.Drawing.Point(right, bottom-6);
            brcurve[1] = new System.Drawing.Point(right - 2, bottom - 2);
            brcurve[2] = new System.Drawing.Point(right - 6, bottom);
            wPath.AddCurve(brcurve);

            wPath.AddLine(right - 6, bottom, x + 6, bottom); //bottom

            System.Drawing.Point[] blcurve = new System.Drawing.Point[3];     //bottom left
            blcurve[0] = new System.Drawing.Point(x+6, bottom);
            blcurve[1] = new System.Drawing.Point(x+2, bottom-2);
            blcurve[2] = new System.Drawing.Point(x, bottom-6);
            wPath.AddCurve(blcurve);

            wPath.AddLine(x, bottom-6, x, y+6); //left

            System.Drawing.Point[] tlcurve = new System.Drawing.Point[3];     //top left
            tlcurve[0] = new System.Drawing.Point(x,y+6);
            tlcurve[1] = new System.Drawing.Point(x+2,y+2);
            tlcurve[2] = new System.Drawing.Point(x+6, y);
            wPath.AddCurve(tlcurve);

            return wPath; // return the shape defined
        }
#endregion

#region Click eventhandler
        /// <summary>
        /// Copies the typed credentials into the user object and signs in. Only Success (with
        /// package permission), the three-failure limit and the connection-error paths set a
        /// DialogResult that closes the dialog. Expired and HashNotOK close it with Cancel, which
        /// ends the whole application.
        /// Every other result leaves the form open for another attempt.
        /// </summary>
        private void Btn_OK_Click(object sender, System.EventArgs e)
        {
            GUIHelpers.FeatureUsageLog();
            try
            {
                // Login below receives the raw texts; the user object keeps the same values for
                // later use.
                user.Name = Cmb_Username.Text;
                user.Password = TXT_Password.Text;

                // When the authentication service reports that it is offline, nothing is sent and
                // only a connection message is shown.
                if(!auth.ASServerOffline)
                {
                    try
                    {		
                        // Authenticate
                        AuthenticationResult AuthResult = auth.Login(Cmb_Username.Text, TXT_Password.Text);

                        switch(AuthResult)
                        {
                            // Success
                            case AuthenticationResult.Success:
                                {
                                    // Loads the role states of the signed-in identity before
                                    // PackageDLS is read.
                                    OperatorRoleHelper.InitByName(auth.LocalUserIdentity);
                                    string permissionMessage;
                                    // A user without the DLS package is turned away even though
                                    // the password was right, and Cancel ends the dialog.
                                    if (OperatorRoleHelper.PackageDLS == OperatorRoleStates.Disabled)
                                    {
                                        Log.Error("user " + Cmb_Username.Text + " does not have permission to use this DLS installation");
                                        permissionMessage = "You do not have permission to use DLS in this installation";
                                        if (language != null)
                                        {
                                            permissionMessage = language.GetTranslatedPhrase(Phrase.YouDoNotHavePermissionDLSPro);
                                        }
                                        RENBELIXMessageBox.Show(permissionMessage, -1, DialogResult.OK);
                                        this.DialogResult = DialogResult.Cancel;
                                        this.Close();
                                    }
                                    else
                                    {
                                        string connectionErrorMessage;                                       
                                        try
                                        {                                            
                                            // Calls the application service once as a probe; the
                                            // list it returns is not used here. If the call
                                            // throws, the dialog closes with Cancel before the
                                            // user list is saved.
                                            ViewAccountManager.GetInstance().GetOpenAccountsList();
                                        }
                                        catch (Exception ex)
                                        {
                                            GUIHelpers.LogException(ex, "Connecting to the application service from the login form to test that it is running.");
                                            connectionErrorMessage = "Cannot connect to the application server.   Please ensure that the DLSPRONETHost service is running and retry.\r\n\r\nThe Application Service and the Authentication Service should start when the computer is first started but the application service cannot be connected to at this time.  The first step to try to fix the problem is to try restarting your computer.";
                                            if (language != null)
                                            {
                                                connectionErrorMessage = language.GetTranslatedPhrase(Phrase.CannotConnectApplicationServerDLSProNET);
                                            }
                                            RENBELIXMessageBox.Show(connectionErrorMessage, -1, DialogResult.OK);
                                            this.DialogResult = DialogResult.Cancel;
                                            this.Close();
                                            return;
                                        }

                                        // The name is remembered only after the permission check
                                        // and the service probe have passed.
                                        AddUserList();

                                        var untilPasswordExpires = auth.UserPasswordExpirySpan;

                                        // TimeSpan.Days truncates toward zero, so any span under
                                        // 15 whole days prompts. For example, 14.9 days gives Days
                                        // 14 and prompts, while 15.2 gives 15 and does not. The
                                        // English text shows TotalDays raised to at least 1, and
                                        // the translated text shows Days.
                                        if (untilPasswordExpires.Days <= 14)
                                        {
                                            string message = string.Format("Your password is going to expire in {0} days. Do you wish to change your password?",
                                                untilPasswordExpires.TotalDays < 1 ? 1 : untilPasswordExpires.TotalDays);
                                            if (language != null)
                                            {
                                                message = language.GetTranslatedPhrase(Phrase.PasswordExpirationWarning, untilPasswordExpires.Days.ToString());
                                            }
                                            // Yes opens the password change dialog with the
                                            // current password. Either way, sign-in goes on to OK.
                                            if (RENBELIXMessageBox.Show(message, MessageBoxButtons.YesNo, 30000, DialogResult.No) == DialogResult.Yes)
                                            {
                                                PasswordExpiry passwordExpiryForm = new PasswordExpiry(user.Name, TXT_Password.Text);
                                                passwordExpiryForm.ShowDialog(this);
                                            }
                                        }

                                        // Setting DialogResult on the modal form closes it with
                                        // OK.
                                        this.DialogResult = DialogResult.OK;
                                    }       
                                }

                                break;

                            // Expired
                            case AuthenticationResult.Expired:
                                if(language != null)
                                {
                                    RENBELIXMessageBox.Show(language.GetTranslatedPhrase(Phrase.PasswordExpiredFormat), -1, DialogResult.OK);
                                }
                                else
                                {
                                    RENBELIXMessageBox.Show("Your password has expired.  Please contact your Administrator", -1, DialogResult.OK);
                                }
                                this.DialogResult = DialogResult.Cancel;
                                break;

                            // InsufficientPrivilages
                            // Invalid
                            case AuthenticationResult.InsufficientPrivilages:
                            case AuthenticationResult.Invalid:
                                // Pre-increment: the first two failures make retryCount 1 and then
                                // 2 and show a retry message. The third makes it 3, which is above
                                // 2, and closes the dialog with No.
                                if (++retryCount > 2)
                                {
                                    if(language != null)
                                    {
                                        RENBELIXMessageBox.Show(language.GetTranslatedPhrase(Phrase.MaxLogAttemptsExceeded), -1, DialogResult.OK);
                                    }
                                    else
                                    {
                                        RENBELIXMessageBox.Show("Maximum Login Attempts Exceeded", -1, DialogResult.OK);
                                    }
                                    this.DialogResult = DialogResult.No;
                                }
                                else
					            {
                                    if(language != null)
                                    {
                                        RENBELIXMessageBox.Show(language,Phrase.PleaseCheckUserNamePassword,Phrase.CouldNotAuthenticate, -1, DialogResult.OK);
                                    }
                                    else
                                    {
                                        RENBELIXMessageBox.Show("Please check that the login and password are correct.", "Could not authenticate", -1, DialogResult.OK);
                                    }
                                    // Keeps the user name and selects the password, so the next
                                    // try types over it.
                                    TXT_Password.Focus();
                                    TXT_Password.SelectAll();
                                }
                                break;

                            // Locked
                            case AuthenticationResult.Locked:
                                // A locked account does not count toward retryCount and leaves the
                                // form open.
                                if(language != null)
                                {
                                    RENBELIXMessageBox.Show(language.GetTranslatedPhrase(Phrase.UserLocked), -1, DialogResult.OK);
                                }
                                else
                                {
                                    RENBELIXMessageBox.Show("User Locked", -1, DialogResult.OK);
                                }
                                break;
                                
                                // multiple roles assigned
                            case AuthenticationResult.multipleRolesAssigned:
                                if (language != null)
                                {
                                    RENBELIXMessageBox.Show(language.GetTranslatedPhrase(Phrase.multipleRoleError), -1, DialogResult.OK);
                                }
                                else
                                {
                                    RENBELIXMessageBox.Show("This operator is assigned to multiple roles and must be reset by an administrator.", -1, DialogResult.OK);
                                }
                                break;

                            // Unknown & error
                            case AuthenticationResult.error:
                            case AuthenticationResult.Unknown:
                                RENBELIXMessageBox.Show(language,Phrase.CouldNotAuthenticateLoginPassword,Phrase.CouldNotAuthenticate, -1, DialogResult.OK);
					            break;

                            // passwordPolicyEnforced
                            case AuthenticationResult.passwordPolicyEnforced:
                                RENBELIXMessageBox.Show(language, Phrase.PleaseCheckPasswordsThatYouEntered, Phrase.CouldNotAuthenticate, -1, DialogResult.OK);
                                break;

                            // unauthorized network
                            case AuthenticationResult.UnauthorizedNetwork:
                                // The message box falls back to English when language is null.
                                RENBELIXMessageBox.Show(language, Phrase.outsideAllowedNetwork, -1, DialogResult.OK);
                                break;
                            
                              // HashNotOK
                            case AuthenticationResult.HashNotOK:
                                if (language != null)
                                {
                                    RENBELIXMessageBox.Show(language.GetTranslatedPhrase(Phrase.HashNotOK), -1, DialogResult.OK);
                                }
                                else
                                {
                                    RENBELIXMessageBox.Show("ERROR.  The computer hardware for this installation does not match the hardware at install time.  It appears that the installation has been tampered with.\r\n\r\nDLS will now close.", -1, DialogResult.OK);
                                }
                                this.DialogResult = DialogResult.Cancel;
                                break;

                            // Other errors
                            default:
                                RENBELIXMessageBox.Show(language,Phrase.CouldNotAuthenticateLoginPassword,Phrase.CouldNotAuthenticate, -1, DialogResult.OK);
                                break;
                        }
                    }
                    catch(ApplicationException ex)
                    {
                        // Failed
                        try
                        {
                            // Writing to the event log can throw; the empty catch keeps that from
                            // blocking the message shown next.
                            EventLog.WriteEntry("DLSPRO \n", ex.Message, EventLogEntryType.Error);
                        }
                        catch
                        {
                        }
                        if(language != null)
                        {
                            RENBELIXMessageBox.Show(language,Phrase.CouldNotAuthenticateLoginPassword,Phrase.CouldNotAuthenticate, -1, DialogResult.OK);
                        }
                        else
                        {
                            RENBELIXMessageBox.Show(language,Phrase.CouldNotAuthenticateLoginPassword,Phrase.CouldNotAuthenticate, -1, DialogResult.OK);
                        }
                    }
                    catch(Exception ex)
                    {
                        // Failed
                        try
                        {
                            EventLog.WriteEntry("DLSPRO \n ", ex.Message, EventLogEntryType.Error);
                        }
                        catch
                        {
                        }
                        if(language != null)
                        {
                            RENBELIXMessageBox.Show(language,Phrase.CouldNotAuthenticateLoginPassword,Phrase.CouldNotAuthenticate, -1, DialogResult.OK);
                        }
                        else
                        {
                            RENBELIXMessageBox.Show("There was an error processing the login request.", "Could not authenticate", -1, DialogResult.OK);
                        }
                    }
                }
                else
                {
                    try
                    {
                        EventLog.WriteEntry("DLSPRO ", "Could not contact the server", EventLogEntryType.Error);
                    }
                    catch
                    {
                    }
                    if(language != null)
                    {
                        RENBELIXMessageBox.Show(language,Phrase.CannotContactSecurityServer,Phrase.ConnectionError, -1, DialogResult.OK);
                    }
                    else
                    {
                        RENBELIXMessageBox.Show("Cannot contact the server", "Connection error", -1, DialogResult.OK);
                    }
                }
            }
            catch(Exception ex)
            {
                // Catches what the inner handlers do not, such as a null auth reference or an
                // error in the offline branch.
                try
                {
                    EventLog.WriteEntry("DLSPRO ", "Error getting server status\n" + ex.Message, EventLogEntryType.Error);
                }
                catch
                {
                }
                if(language != null)
                {
                    RENBELIXMessageBox.Show(language,Phrase.CannotGetSecurityServerStatus,Phrase.ConnectionError, -1, DialogResult.OK);
                }
                else
                {
                    RENBELIXMessageBox.Show(language,Phrase.CannotGetSecurityServerStatus,Phrase.ConnectionError, -1, DialogResult.OK);
                }
            }
        }

        private void BTN_Cancel_Click(object sender, System.EventArgs e)
        {
            GUIHelpers.FeatureUsageLog();
            // Cancel is set before Close, so a modal caller reads Cancel.
            this.DialogResult = DialogResult.Cancel;
            Hide();
            Close();
        }

        public delegate void guiChange();

        private void pictureBox1_Click(object sender, System.EventArgs e)
        {
            GUIHelpers.FeatureUsageLog();
            // ConnectToServer also unhooks this handler in demo mode or when loginLink is empty.
            // This check covers a click made before that runs.
            if(demoOnly == false)
            {
                try
                {
                    // The Process object is disposed right after Start; the started program keeps
                    // running.
                    System.Diagnostics.Process myProc = new System.Diagnostics.Process();
                    myProc.StartInfo.FileName = loginLink;
                    myProc.Start();
                    myProc.Dispose();
                }
                catch(Exception ex)
                {
                    GUIHelpers.LogException(ex, "launching link from login form " + loginLink);
                }
            }
        }

        /// <summary>
        /// Drops names not used within numberOfDaysBeforeNameCleared days, fills the combo box,
        /// preselects the last user and saves the pruned list. Removing an entry inside foreach
        /// would break the enumerator, so each pass removes at most one entry and starts over until
        /// a pass removes none.
        /// </summary>
        private void CheckUserList()
        {
            System.DateTime Today = System.DateTime.Today;
            System.TimeSpan GapInDays;
            bool found = false;

            this.Cmb_Username.Items.Clear();

            do
            {
                found = false;
                foreach(UserName userName in userNameList.UserList)
                {
                    // With 15 days, an entry dated 15 days ago gives a gap of 0 and is removed,
                    // while one dated 14 days ago gives -1 and stays.
                    GapInDays = Today.AddDays(-numberOfDaysBeforeNameCleared) - userName.Date;
                    if(GapInDays.Days >= 0)
                    {
                        userNameList.UserList.Remove(userName);
                        found = true;
                        break;
                    }
                }
            }while(found == true);

            // Fallback selection when no entry has LastLoggedIn. If several entries have it, the
            // last one enumerated wins.
            string SelectedUserName = "admin";

            foreach(UserName userName in userNameList.UserList)
            {
                this.Cmb_Username.Items.Add(new ImageComboBoxItem(0, userName.User, 0));
                if(userName.LastLoggedIn == true)
                {
                    SelectedUserName = userName.User;
                }
            }
            this.Cmb_Username.Sorted = true;
            this.Cmb_Username.Text = SelectedUserName;
            // Saving here writes the pruning back. An error goes up to the catch in
            // InitializeForm, which only logs it.
            SaveUserList();
        }

        /// <summary>
        /// Marks the signed-in name as last used and stamps it with today's date, adding it if it
        /// is new. CheckUserList then keeps it for another full period and preselects it next time.
        /// Names match case-insensitively, so an entry with different casing keeps its stored
        /// spelling.
        /// </summary>
        private void AddUserList()
        {
            bool found = false;

            // All flags are cleared first, so at most one entry ends up marked.
            foreach(UserName userName in userNameList.UserList)
            {
                userName.LastLoggedIn = false;
            }

            foreach(UserName userName in userNameList.UserList)
            {
                if(this.Cmb_Username.Text.ToLower() == userName.User.ToLower())
                {
                    userName.Date = System.DateTime.Today;
                    userName.LastLoggedIn = true;
                    found = true;
                    break;
                }
            }

            if(found == false)
            {
                UserName newUserName = new UserName();
                newUserName.LastLoggedIn = true;
                newUserName.Date = System.DateTime.Today;
                newUserName.User = this.Cmb_Username.Text;
                userNameList.UserList.Add(newUserName);
            }
            // A failed save is ignored; the sign-in still succeeds.
            try
            {
                SaveUserList();
            }
            catch
            {
            }
        }

        /// <summary>
        /// Static, so it is shared by every LoginForm in the process: the Authen singleton is
        /// initialised once, even when a new form opens after a timeout. It is set before
        /// Initialize runs, so it stays set even if Initialize throws.
        /// </summary>
        private static bool AuthenInitialized = false;
        
        private void InitializeAuthen()
        {
            if (AuthenInitialized)
            {
                return;
            }
            AuthenInitialized = true;
            // Initialises in server mode, then pings the session once; KeepSession ignores a
            // failed ping.
            Authen.GetInstance.Initialize(AuthenMode.Server);
            KeepSession();
        }

        private void KeepSession()
        {
            try
            {
                Authen.GetInstance.KeepSessionAlive();
            }
            catch
            {
            }
        }


#endregion

        /// <summary>
        /// Builds the controls, then prefills demo values, loads images, restores remembered names
        /// and applies the saved language. Every constructor calls it, after setting the fields it
        /// reads.
        /// </summary>
        private void InitializeForm()
        {
            InitializeComponent();
            if (demoOnly)
            {
                // The EULA is shown modally before the login form appears, and only if eula.txt
                // sits next to the executable.
                if (System.IO.File.Exists(Application.StartupPath + @"\eula.txt"))
                {
                    frmEULA eula = new frmEULA();
                    eula.Icon = ImageFactory.MainFormIcon;
                    eula.ShowDialog();
                }
                this.Cmb_Username.Text = "Admin";
                this.TXT_Password.Text = "1234";
            }
            // Replaces the designer's image list with one built from the stopped and running
            // icons.
            this.ilServerImages = null;
            string[] resourceNames = { "Login.servicestopped.ico", "Login.servicerunning.ico" };

            this.ilServerImages = ImageFactory.buildImageList(resourceNames, 32, 32, ColorDepth.Depth32Bit);
            this.pictureBox1.Image = ImageFactory.getImage("Login.LoginLogo.bmp",-1,-1);
            this.Icon = ImageFactory.MainFormIcon;
            userNameList = new UserNameList();
            user = new User();
            try
            {
                string fileName;
                fileName = System.IO.Path.Combine(ConfigurationHelper.CachedFilesFolder, "LoginConfig.bin");

                // If this first read yields no names, the file in the parent of the cached folder
                // is read instead.
                userNameList = UserNameList.Deserialize(fileName);
                if(userNameList.UserList.Count == 0)
                {
                    fileName = System.IO.Path.Combine(ConfigurationHelper.CachedFilesFolder, "..\\LoginConfig.bin");
                    userNameList = UserNameList.Deserialize(fileName);
                }
                // Any failure while reading or pruning is only logged. If a read throws,
                // userNameList stays an empty list and the combo box stays empty.
                CheckUserList();
            }catch(Exception ex)
            {
                Log.Warn(ex.Message);
            }

            try
            {
                // If loading or translating fails, the form drops back to English labels and a
                // null language, which the rest of the form checks for.
                this.language = LanguageManager.LoadPreviouslyUsedLanguage();
                this.Lbl_Login.Text = this.language.GetTranslatedPhrase(Phrase.Login);
                this.Lbl_Password.Text = this.language.GetTranslatedPhrase(Phrase.Password);
                // WelcomeFormat is filled with the marketing name, and the same text becomes the
                // window caption below.
                this.Lbl_Title.Text = this.language.GetTranslatedPhrase(Phrase.WelcomeFormat, ConfigurationHelper.MarketingName);
                this.Btn_Cancel.Text = this.language.GetTranslatedPhrase(Phrase.Cancel);
                this.Btn_Ok.Text = this.language.GetTranslatedPhrase(Phrase.OK);
            }
            catch(Exception ex)
            {
                GUIHelpers.LogException(ex, "Loading previously used language");
                this.Lbl_Login.Text = "Login";
                this.Lbl_Password.Text = "Password";
                // Even in this fallback, the title comes from the built-in phrase table with the
                // marketing name filled in.
                this.Lbl_Title.Text = String.Format(GPL.GetPhrase(Phrase.WelcomeFormat), ConfigurationHelper.MarketingName);
                this.Btn_Cancel.Text = "Cancel";
                this.Btn_Ok.Text = "OK";
                this.language = null;
            }
            this.Text = this.Lbl_Title.Text;
            // After a timeout, only the user who timed out may sign in again: the name is fixed
            // and the field is disabled.
            if(this.timedOut)
            {
                this.Cmb_Username.Text = this.timeOutUser;
                Cmb_Username.AllowDrop = false;
                Cmb_Username.Enabled = false;
                TXT_Password.Text = "";
            }
        }

        private void LoginForm_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
        {
        }

        /// <summary>
        /// Wired to the name and password boxes. PerformClick raises Click only when the button can
        /// be selected, so Enter does nothing while Btn_Ok is disabled because a required service
        /// is stopped.
        /// </summary>
        private void keyHandler(KeyEventArgs e)
        {
            if(e.KeyCode == Keys.Return)
            {
                Btn_Ok.Focus();
                Btn_Ok.PerformClick();
                e.Handled = true;
            }

            if(e.KeyCode == Keys.Escape)
            {
                Btn_Cancel.PerformClick();
                e.Handled = true;
            }
        }

        private void Cmb_Username_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
        {
            keyHandler(e);
        }

        private void TXT_Password_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
        {
            keyHandler(e);
        }

        /// <summary>
        /// Connect to the login server
        /// </summary>
        private void LoginForm_Load(object sender, System.EventArgs e)
        {
            GUIHelpers.FeatureUsageLog();
            // Only the DlsPro marketing type counts as standalone.
            isStandalone = ConfigurationHelper.MarketingType == MarketingType.DlsPro;

            // Hides the communications and comport rows and marks them as running, so the Tag
            // casts in timer1_Tick find a bool and do not count them as stopped. It then shrinks
            // the form by the two row heights.
            if(!isStandalone)
            {
                mcphImage.Visible = false;
                mcphStatus.Visible = false;
                communicationImage.Visible = false;
                communicationStatus.Visible = false;

                communicationImage.Tag = true;
                mcphImage.Tag = true;

                this.Height -= communicationImage.Height;
                this.Height -= mcphImage.Height;
            }

            // The +1 makes the 2-pixel loops in ShowStatusIcons and HideStatusIcons stop at or
            // past each bound. With unscaled designer sizes, the collapsed bound is 190, so hiding
            // from 310 steps down to exactly 190, and the full bound is 311.
            fullHeight = this.Height + 1;
            smallHeight = myGradPanel1.Height + 1;
            // The timer ticks from the message loop, so its handler runs after Load returns or
            // during a DoEvents pump. By either point, every Tag that timer1_Tick reads has been
            // set.
            timer1.Start();

            // Starts collapsed; a failed check below expands the panel again.
            HideStatusIcons();
            UpdateServiceStatuses();

        }

        /// <summary>
        /// Re-enables OK, then either skips the checks and connects directly, or checks each
        /// service. A stopped authentication or application service disables OK, and any stopped
        /// service expands the panel. It connects only when both of those services run; a stopped
        /// communications or comport service is shown but does not block sign-in.
        /// </summary>
        private void UpdateServiceStatuses()
        {
            Btn_Ok.Enabled = true;
            var forcedToSkip = false;
            // Checks are skipped when the install is not standalone or runs as a single process,
            // or when /skipservicecheck appears among the arguments, compared case-insensitively.
            if (!ConfigurationHelper.StandAlone || ConfigurationHelper.SingleProcess)
            {
                forcedToSkip = true;
            }

            var arguments = Environment.GetCommandLineArgs();
            if (arguments != null)
            {
                foreach (var argument in arguments.Where(argument => argument.ToLower() == "/skipservicecheck"))
                {
                    forcedToSkip = true;
                    break;
                }
            }

            if (forcedToSkip)
            {
                // All Tags are set to true, so timer1_Tick sees nothing stopped.
                authenticationImage.Tag = true;
                applicationImage.Tag = true;
                communicationImage.Tag = true;
                mcphImage.Tag = true;
                showServices.Hide();
                ConnectToServer();
                return;
            }

            if (!CheckService("DLSPRO Authentication Service", "RENBELIX Authentication Service", authenticationImage, authenticationStatus, authenIP, authenPort))
            {
                Btn_Ok.Enabled = false;
                ShowStatusIcons();
            }
            if (!CheckService("DLSPRO Application Service", "RENBELIX Application Service", applicationImage, applicationStatus, appServerIP, appServerPort))
            {
                Btn_Ok.Enabled = false;
                ShowStatusIcons();
            }
            
            if (isStandalone)
            {
                if (!CheckService("DLSPRO Communications Service", "RENBELIX Communications Service", communicationImage, communicationStatus, commManagerIP, commManagerPort))
                {
                    ShowStatusIcons();
                }
                if (!CheckService("MCPH", "RENBELIX MCPH Service", mcphImage, mcphStatus, mcphIP, mcphPort))
                {
                    ShowStatusIcons();
                }
            }

            // CheckService has just set both Tags above, so they hold bools.
            if ((bool)applicationImage.Tag && (bool)authenticationImage.Tag)
            {
                ConnectToServer();
            }
        }

        /// <summary>
        /// Probes one service, then paints its row: running icon, Running text in navy and Tag
        /// true, or stopped icon, Stopped text in red and Tag false. UpdateServiceStatuses and
        /// timer1_Tick read that Tag later. Admin operators are checked through the service control
        /// manager by name, and others by opening a TCP connection to ip and port. Any exception
        /// counts as stopped.
        /// </summary>
        private bool CheckService(string serviceName, string screenName, PictureBox image, Label label, string ip, int port)
        {
            var running = false;
            try
            {
                if (IsAdmin())
                {
                    running = ServiceManagerTest(ip, serviceName);
                }
                else
                {
                    running = TCPIPCheck(ip, port);
                }
            }
            catch (Exception ex)
            {
                GUIHelpers.LogException(ex, "Checking if service " + serviceName + " is running");
                running = false;
            }
            if (running)
            {
                image.Image = ImageFactory.getImage("Login.servicerunning.ico", -1, -1);
                label.Text = screenName + ": Running";
                label.ForeColor = Color.Navy;
                image.Tag = true;
            }
            else
            {
                image.Image = ImageFactory.getImage("Login.servicestopped.ico", -1, -1);
                label.Text = screenName + ": Stopped";
                label.ForeColor = Color.Red;
                image.Tag = false;
            }
            return running;
        }

        /// <summary>
        /// Queries the local service control manager by service name. A service that is not
        /// installed makes reading Status throw; that is logged and returns false.
        /// </summary>
        private bool ServiceManagerTest(string ip, string serviceName)
        {
            try
            {
                using (var serviceManager = new ServiceController(serviceName))
                {
                    if (serviceManager != null)
                    {
                        return serviceManager.Status == ServiceControllerStatus.Running;
                    }
                }
            }
            catch (Exception ex)
            {
                GUIHelpers.LogException(ex, "Checking if service " + serviceName + " is running");
            }
            return false;
        }

        /// <summary>
        /// Any failure to connect, including refusal or an unreachable host, counts as not running.
        /// The client is closed either way.
        /// </summary>
        private bool TCPIPCheck(string ip, int port)
        {
            var client = new TcpClient();
            try
            {
                // Connect blocks until it succeeds or fails, so a slow or unreachable host delays
                // the load.
                client.Connect(ip, port);
                client.Close();
                return true;
            }
            catch
            {
                client.Close();
                return false;
            }
        }

        /// <summary>
        /// Reads the role state held by OperatorRoleHelper, which Btn_OK_Click sets with InitByName
        /// after a sign-in.
        /// </summary>
        private bool IsAdmin()
        {
            return OperatorRoleHelper.AdminFunctions == OperatorRoleStates.Enabled;
        }

        /// <summary>
        /// Runs once: the timer is stopped, unhooked and disposed first, so a modal prompt below
        /// cannot let it tick again. If any Tag is false, it offers to start the stopped services,
        /// rechecking each one after its start, then recomputes the statuses and connects when
        /// authentication and application run. It always ends by showing the welcome note.
        /// </summary>
        private void timer1_Tick(object sender, System.EventArgs e)
        {
            timer1.Stop();
            timer1.Tick -= timer1_Tick;
            timer1.Dispose();
            timer1 = null;

            if (!(bool)authenticationImage.Tag || !(bool)applicationImage.Tag || !(bool)communicationImage.Tag || !(bool)mcphImage.Tag)
            {
                // Sign-in needs only authentication and application, but any stopped row triggers
                // this prompt.
                if (RENBELIXMessageBox.Show("Some DLS services are not running, would you like to try to start them now?", MessageBoxButtons.YesNo, -1, DialogResult.No) == DialogResult.Yes)
                {
                    if (!(bool)authenticationImage.Tag)
                    {
                        StartService("DLSPRO Authentication Service");
                        CheckService("DLSPRO Authentication Service", "RENBELIX Authentication Service", authenticationImage, authenticationStatus, authenIP, authenPort);
                    }
                    if (!(bool)applicationImage.Tag)
                    {
                        StartService("DLSPRO Application Service");
                        CheckService("DLSPRO Application Service", "RENBELIX Application Service", applicationImage, applicationStatus, appServerIP, appServerPort);
                    }
                    if (isStandalone)
                    {
                        if (!(bool)communicationImage.Tag)
                        {
                            StartService("DLSPRO Communications Service");
                            CheckService("DLSPRO Communications Service", "RENBELIX Communications Service", communicationImage, communicationStatus, commManagerIP, commManagerPort);
                        }
                        if (!(bool)mcphImage.Tag)
                        {
                            StartService("MCPH");
                            CheckService("MCPH", "RENBELIX MCPH Service", mcphImage, mcphStatus, mcphIP, mcphPort);
                        }
                    }
                    // UpdateServiceStatuses connects by itself when both services run, so with
                    // both up ConnectToServer runs twice. The second pass skips AutoLogin through
                    // suppressAutologin, and InitializeAuthen returns at once.
                    UpdateServiceStatuses();
                    if ((bool)applicationImage.Tag && (bool)authenticationImage.Tag)
                    {
                        ConnectToServer();
                    }
                }
                else
                {
                    // Declining still refreshes the rows, and the form connects if the required
                    // services came up in the meantime.
                    UpdateServiceStatuses();
                    if ((bool)applicationImage.Tag && (bool)authenticationImage.Tag)
                    {
                        ConnectToServer();
                    }
                }
            }
           
                try
                {
                    // With no current language, the English text is built here; otherwise the
                    // phrase and its three values are passed for translation. Any error falls back
                    // to the English text.
                    if (LanguageController.currentLanguage == null)
                    {
                        DontShowAgainForm.Show(this, String.Format("Welcome to {0}.  Please note that the default administrator username is {1} and the default password is {2}.", ConfigurationHelper.MarketingName, "admin", "1234"), "dlsProStartupMessage", null);
                    }
                    else
                    {
                        DontShowAgainForm.Show(this, Phrase.DefaultUserNamePasswordFormat, new String[] { ConfigurationHelper.MarketingName, "admin", "1234" }, "dlsProStartupMessage", null);
                    }
                }
                catch
                {
                    DontShowAgainForm.Show(this, String.Format("Welcome to {0}.  Please note that the default administrator username is {1} and the default password is {2}.", ConfigurationHelper.MarketingName, "admin", "1234"), "dlsProStartupMessage", null);
                }
        }

        /// <summary>
        /// Initialises Authen and runs the authentication-type check, then sets up the user icon,
        /// auth, AutoLogin and the logo link. A failure to initialise or check closes the dialog
        /// with No.
        /// </summary>
        private void ConnectToServer()
        {
            try
            {
                string serversFile = Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData) + @"\RENBELIX\DLSPRO\servers.xml";
                // Initialisation runs on a worker thread. This loop pumps messages every 10 ms, so
                // the form keeps painting while it waits. The loop still does not return until the
                // thread ends, and reentrant UI events can fire during DoEvents. A failure on the
                // worker is handed back and thrown here, so the catch below sees it.
                Exception initializeError = null;
                var initialize = new Thread(() =>
                {
                    try { InitializeAuthen(); }
                    catch (Exception ex) { initializeError = ex; }
                });
                initialize.Start();

                while (initialize.IsAlive)
                {
                    Thread.Sleep(10);
                    Application.DoEvents();
                }
                if (initializeError != null)
                {
                    throw initializeError;
                }

                // Only an online server is asked for its authentication type. For Windows
                // authentication, that check sets DialogResult and so closes the dialog.
                if (Authen.GetInstance.ASServerOffline == false)
                {
                    CheckAuthenticationType();
                }
            }
            catch (Exception ex)
            {
                try
                {
                    EventLog.WriteEntry("Connection error getting authentication instance\n", ex.Message, EventLogEntryType.Error);
                }
                catch
                {
                }
                RENBELIXMessageBox.Show("Cannot contact login server!  Closing...", "Connection error", 30000, DialogResult.OK);
                this.DialogResult = DialogResult.No;
                return;
            }
            // When the form was not opened after a timeout, initialisation is requested again (it
            // returns at once because AuthenInitialized is set) and the type check runs a second
            // time. A throw here closes the dialog with No.
            if (timedOut == false)
            {
                InitializeAuthen();
                try
                {
                    CheckAuthenticationType();
                }
                catch (Exception)
                {
                    RENBELIXMessageBox.Show("Cannot contact login server!  Closing...", "Connection error", 30000, DialogResult.OK);
                    this.DialogResult = DialogResult.No;
                    return;
                }
            }

            try
            {
                // Gives the combo box a one-image list for its items.
                Cmb_Username.ImageList = new ImageList();
                Cmb_Username.ImageList.Images.Add(ImageFactory.getImage("UserManager.user.png", -1, -1));

                auth = Authen.GetInstance;
                // AutoLogin runs before suppressAutologin is set, so it acts on the first pass
                // only.
                AutoLogin();
                suppressAutologin = true;

                try
                {
                    if (loginLink.Length == 0)
                    {
                        loginLink = ConfigurationManager.AppSettings["LoginFormURL"];
                        if (loginLink == null)
                        {
                            loginLink = "";
                        }
                    }
                }
                catch
                {
                    loginLink = "";
                }

                // With no link, or in demo mode, the logo looks and acts as a plain picture.
                if ((loginLink.Length == 0) || (demoOnly == true))
                {
                    pictureBox1.Cursor = Cursors.Default;
                    pictureBox1.Click -= pictureBox1_Click;
                }
            }
            catch (Exception ex)
            {
                try
                {
                    EventLog.WriteEntry("Connection error getting authentication instance\n", ex.Message, EventLogEntryType.Error);
                }
                catch
                {
                }
                if (language != null)
                {
                    RENBELIXMessageBox.Show(language, Phrase.ErrorGettingAuthenticationInstance, Phrase.ConnectionError, -1, DialogResult.OK);
                }
                else
                {
                    RENBELIXMessageBox.Show("Error getting authentication instance", "Connection error", -1, DialogResult.OK);
                }
                // Any error in this setup closes the dialog with No.
                this.DialogResult = DialogResult.No;
            }
        }

        /// <summary>
        /// Signs in without typing when credentials come from the /al switch or from the
        /// AutoLoginUserName and AutoLoginPassword settings. The pair is first checked with
        /// Authenticate. Only then is it placed in the boxes and OK clicked, which runs the full
        /// Btn_OK_Click path, and the form is hidden. Any error is ignored and the form stays open
        /// for manual entry.
        /// </summary>
        private void AutoLogin()
        {
            if(suppressAutologin)
            {
                return;
            }
            try
            {
                string autologinName = null;
                string autologinPassword = null;
                string[] args = Environment.GetCommandLineArgs();
                if(args != null)
                {
                    foreach(string arg in args)
                    {
                        if(arg.ToLower() == "/al")
                        {
                            autologinName = "admin";
                            autologinPassword = "1234";
                        }
                    }
                }

                // A configured name or password replaces the value from the switch. If only one is
                // configured, the other must come from the switch, or AutoLogin does nothing.
                if(!string.IsNullOrEmpty(ConfigurationManager.AppSettings["AutoLoginUserName"]))
                {
                    autologinName = ConfigurationManager.AppSettings["AutoLoginUserName"];
                }

                if(!string.IsNullOrEmpty(ConfigurationManager.AppSettings["AutoLoginPassword"]))
                {
                    autologinPassword = ConfigurationManager.AppSettings["AutoLoginPassword"];
                }

                if(autologinPassword != null && autologinName != null && auth.Authenticate(autologinName, autologinPassword))
                {
                    this.Cmb_Username.Text = autologinName;
                    this.TXT_Password.Text = autologinPassword;
                    Btn_Ok.PerformClick();
                    this.Visible = false;
                }
            }
            catch
            {
            }
        }

        private void LoginForm_Closing(object sender, System.ComponentModel.CancelEventArgs e)
        {
        }

        /// <summary>
        /// Creates the cached files folder if needed, then writes the list to LoginConfig.bin
        /// there; it never writes the parent-folder copy that InitializeForm may read. Errors go up
        /// to the caller.
        /// </summary>
        private void SaveUserList()
        {
            string loginStoreDirectory = ConfigurationHelper.CachedFilesFolder;
            if(!System.IO.Directory.Exists(loginStoreDirectory))
            {
                System.IO.Directory.CreateDirectory(loginStoreDirectory);
            }
            userNameList.Serialize(loginStoreDirectory + "\\LoginConfig.bin");
        }
        
        /// <summary>
        /// Each activation moves focus to the password box when a name is already filled, as after
        /// a timeout or with a remembered user.
        /// </summary>
        private void LoginForm_Activated(object sender, System.EventArgs e)
        {
            if(this.Cmb_Username.Text != "")
            {
                TXT_Password.Focus();
            }
        }

        /// <summary>
        /// Windows authentication ends the dialog here: OK when WindowsAuthenticate succeeds,
        /// otherwise Cancel. Other types leave the form open for typed credentials.
        /// </summary>
        private void CheckAuthenticationType()
        {
            AuthenticationType authType = AuthenticationType.Windows;
            authType = Authen.GetInstance.GetAuthenticationType;

            if(authType == AuthenticationType.Windows)
            {
                if(Authen.GetInstance.WindowsAuthenticate())
                {
                    this.DialogResult = DialogResult.OK;
                }
                else
                {
                    this.DialogResult = DialogResult.Cancel;
                }
            }
        }

        private void showServices_Click(object sender, EventArgs e)
        {
            // A height above smallHeight means the panel is expanded.
            if (this.Height > smallHeight)
            {
                HideStatusIcons();
            }
            else
            {
                ShowStatusIcons();
            }
        }
        

        /// <summary>
        /// Shrinks the form in 2-pixel steps, repainting after each, until the height is no longer
        /// above smallHeight, then relabels the button. A translation that parses as an integer is
        /// replaced by the built-in phrase.
        /// </summary>
        private void HideStatusIcons()
        {
            while (this.Height > smallHeight)
            {
                this.Height -= 2;
                this.Update();
            }
            try
            {
                if (language == null)
                {
                    this.showServices.Text = "Advanced";
                }
                else
                {
                    string translatedPhrase = language.GetTranslatedPhrase(Phrase.Advanced);
                    int temp = 0;
                    if (int.TryParse(translatedPhrase, out temp))
                    {
                        this.showServices.Text = GPL.GetPhrase(Phrase.Advanced);
                    }
                    else
                    {
                        this.showServices.Text = translatedPhrase;
                    }
                }
            }
            catch
            {
                this.showServices.Text = "Advanced";
            }
            panel1.Hide();
        }

        /// <summary>
        /// Grows the form in 2-pixel steps until it reaches at least fullHeight. With a null
        /// language, the translation call throws and the catch sets the English label.
        /// </summary>
        private void ShowStatusIcons()
        {
            while (this.Height < fullHeight)
            {
                this.Height += 2;
                this.Update();
            }
            try
            {
                string translatedPhrase = language.GetTranslatedPhrase(Phrase.Hide);
                int temp = 0;
                if (int.TryParse(translatedPhrase, out temp))
                {
                    this.showServices.Text = GPL.GetPhrase(Phrase.Hide);
                }
                else
                {
                    this.showServices.Text = translatedPhrase;
                }
            }
            catch
            {
                this.showServices.Text = "Hide";
            }
            panel1.Show();
        }

        /// <summary>
        /// Runs net start for the service with the runas verb, which needs UseShellExecute and asks
        /// Windows for elevation, then waits for it to exit. The wait polls every millisecond on
        /// the UI thread, so the form does not repaint until net finishes. If elevation is
        /// declined, Process.Start throws and the error is ignored; the CheckService that follows
        /// shows the result.
        /// </summary>
        private void StartService(string serviceName)
        {
            var startInfo = new ProcessStartInfo();
            startInfo.Arguments = "start \"" + serviceName + "\"";
            startInfo.UseShellExecute = true;
            startInfo.WorkingDirectory = Environment.CurrentDirectory;
            startInfo.FileName = "net";
            startInfo.Verb = "runas";
            startInfo.WindowStyle = ProcessWindowStyle.Hidden;
            try
            {
                var p = Process.Start(startInfo);
                while (!p.HasExited)
                {
                    Thread.Sleep(1);
                }
            }
            catch
            {
            }
        }

        private void Lbl_Login_Click(object sender, EventArgs e)
        {

        }
    }
}
