/*
 * Provides a dialog that makes a user with an expired password pick a new one, plus data classes
 * that remember which user names logged in recently and save them to disk. PasswordExpiry gets the
 * user name and old password, loads the previously used language, and uses the built-in GPL
 * phrases if that load throws FileNotFoundException. Both text boxes re-validate on every change,
 * and OK checks again before asking Authen to log in with the new password. UserNameList holds
 * UserName entries and writes them in a fixed order: version, file version bytes,
 * Windows-authentication flag, count, then each entry's fields. Its reading constructors must
 * consume exactly that order, and Deserialize reads the binary file, imports a SOAP .xml file with
 * the same base name, or returns an empty list.
 */
using System;
using System.IO;
using System.Collections;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.Text;
using System.Xml.Serialization;
using Renvenor.BRAVEBEX.Translations;
using Renvenor.BRAVEBEX.Common.GUI;
using Renvenor.BRAVEBEX.DeviceOptions;
using Renvenor.BRAVEBEX.AppSecurity.SecurityEntities;
using Renvenor.BRAVEBEX.AppSecurity.Auth;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Soap;
using DevComponents.DotNetBar;
using Renvenor.BRAVEBEX.Common.Serialization;
using Renvenor.BRAVEBEX.Options;
using Renvenor.BRAVEBEX.Common;
using DevComponents.DotNetBar.Rendering;
using Phrase = Renvenor.BRAVEBEX.Translations.GPL.Phrase;


	namespace Login
	{


		#region PasswordExpiry

		///<summary>
		///Constructor for Password Expiry Form
		///</summary>
		public class PasswordExpiry : RENBELIXBaseForm
		{
			#region Controls

			//Declare Controls
			private Renvenor.BRAVEBEX.Common.GUI.RENBELIXGradientPanelWithCaption	PasswordExpiredGrad;
			private System.Windows.Forms.TextBox NewPassword;
			private System.Windows.Forms.TextBox ConfirmPassword;
			private System.Windows.Forms.Label NewPasswordLabel;
			private System.Windows.Forms.Label ConfirmPasswordLabel;
			private System.Windows.Forms.Button Ok;
			private System.Windows.Forms.Button Cancel;
			private System.Windows.Forms.ErrorProvider PasswordError;
			private System.ComponentModel.IContainer components;

			/// <summary>
			/// Kept from the constructor and passed to LoginWithNewPassword together with the new
			/// password.
			/// </summary>
			private string userName;
			/// <summary>
			/// Compared with the confirmation text, both while typing and on OK, so the new
			/// password cannot equal it.
			/// </summary>
			private string oldPassword;
			/// <summary>
			/// Assigned only when LoadPreviouslyUsedLanguage returns; if it throws, this stays
			/// null.
			/// </summary>
			private Language language;
			private Renvenor.BRAVEBEX.Common.GUI.ThemeManagerProvider themeManagerProvider1;
	
			#endregion

			/// <summary>
			/// Each message in the form chooses between a phrase from language (true) and the GPL
			/// phrase or a literal English string (false).
			/// </summary>
			bool canLoadLanguage;


			#region Constructor

			///<summary>
			///Constructor for Password Expiry Form
			///</summary>
			public PasswordExpiry(string userName, string oldPassword)
			{
				// Must run first, because TranslatePhrases below writes to the controls this
				// creates.
				InitializeComponent();

				this.userName = userName;
				this.oldPassword = oldPassword;
				try
				{
					// Only FileNotFoundException is caught; any other exception from loading
					// escapes the constructor.
					this.language = LanguageManager.LoadPreviouslyUsedLanguage();
					canLoadLanguage = true;
				}
				catch (System.IO.FileNotFoundException)
				{
					canLoadLanguage = false;	
				}

				// Runs after canLoadLanguage is set, because it reads that flag to decide whether
				// to translate at all.
				TranslatePhrases();
			}

			#endregion

			#region Methods

			#region Dispose
			///<summary>
			///Dispose of any resources in use by Password Expiry
			///</summary>
			protected override void Dispose( bool disposing )
			{
				if( disposing )
				{
					// components owns the ErrorProvider and ThemeManagerProvider created in
					// InitializeComponent, so disposing it releases both.
					if(components != null)
					{
						components.Dispose();
					}
				}
				base.Dispose( disposing );
			}

			#endregion

			#region Windows Form Designer generated code
			///<summary>
			///Required method for Designer support - do not modify
			///the contents of this method with the code editor.
			///</summary>
			private void InitializeComponent()
			{
				components = new System.ComponentModel.Container();
				this.PasswordExpiredGrad = new Renvenor.BRAVEBEX.Common.GUI.RENBELIXGradientPanelWithCaption();
				this.NewPassword = new System.Windows.Forms.TextBox();
				this.ConfirmPassword = new System.Windows.Forms.TextBox();
				this.NewPasswordLabel = new System.Windows.Forms.Label();
				this.ConfirmPasswordLabel = new System.Windows.Forms.Label();
				this.Ok = new System.Windows.Forms.Button();
				this.Cancel = new System.Windows.Forms.Button();
				this.PasswordError = new System.Windows.Forms.ErrorProvider(this.components);
				this.themeManagerProvider1 = new Renvenor.BRAVEBEX.Common.GUI.ThemeManagerProvider(this.components);
				this.PasswordExpiredGrad.SuspendLayout();
				((System.ComponentModel.ISupportInitialize)(this.PasswordError)).BeginInit();
				((System.ComponentModel.ISupportInitialize)(this.themeManagerProvider1)).BeginInit();
				this.SuspendLayout();
				// 
				// PasswordExpiredGrad
				// 
				this.PasswordExpiredGrad.BackColor = System.Drawing.Color.Transparent;
				this.PasswordExpiredGrad.Borders = Renvenor.BRAVEBEX.Common.GUI.GradPanelBorders.NoBorders;
				this.PasswordExpiredGrad.CaptionBackEndColor = System.Drawing.Color.White;
				this.PasswordExpiredGrad.CaptionBackStartColor = System.Drawing.Color.LightSteelBlue;
				this.PasswordExpiredGrad.CaptionFont = new System.Drawing.Font("Tahoma", 11F, System.Drawing.FontStyle.Bold);
				this.PasswordExpiredGrad.CaptionForeColor = System.Drawing.Color.Navy;
				this.PasswordExpiredGrad.Controls.Add(this.Cancel);
				this.PasswordExpiredGrad.Controls.Add(this.Ok);
				this.PasswordExpiredGrad.Controls.Add(this.ConfirmPasswordLabel);
				this.PasswordExpiredGrad.Controls.Add(this.NewPasswordLabel);
				this.PasswordExpiredGrad.Controls.Add(this.ConfirmPassword);
				this.PasswordExpiredGrad.Controls.Add(this.NewPassword);
				this.PasswordExpiredGrad.Dock = System.Windows.Forms.DockStyle.Fill;
				this.PasswordExpiredGrad.DrawGlassEffect = false;
				this.PasswordExpiredGrad.EndColor = System.Drawing.Color.AliceBlue;
				this.PasswordExpiredGrad.Font = new System.Drawing.Font("Arial", 9F);
				this.PasswordExpiredGrad.ForeColor = System.Drawing.Color.Navy;
				this.PasswordExpiredGrad.GradientAngle = 90;
				this.PasswordExpiredGrad.Highlight = false;
				this.PasswordExpiredGrad.IconImage = null;
				this.PasswordExpiredGrad.IsButton = false;
				this.PasswordExpiredGrad.Location = new System.Drawing.Point(0, 0);
				this.PasswordExpiredGrad.Name = "PasswordExpiredGrad";
				this.PasswordExpiredGrad.ProgressBar = false;
				this.PasswordExpiredGrad.ProgressEndColor = System.Drawing.Color.LightGreen;
				this.PasswordExpiredGrad.ProgressMax = 100;
				this.PasswordExpiredGrad.ProgressStartColor = System.Drawing.Color.Green;
				this.PasswordExpiredGrad.ProgressValue = 0;
				this.PasswordExpiredGrad.Radius = 10;
				this.PasswordExpiredGrad.RoundCorners = Renvenor.BRAVEBEX.Common.GUI.RoundCorners.None;
				this.PasswordExpiredGrad.Rounded = false;
				this.PasswordExpiredGrad.ShowProgressValue = false;
				this.PasswordExpiredGrad.Size = new System.Drawing.Size(298, 195);
				this.PasswordExpiredGrad.StartColor = System.Drawing.Color.LightSteelBlue;
				this.PasswordExpiredGrad.StretchIcon = true;
				this.PasswordExpiredGrad.TabIndex = 3;
				this.PasswordExpiredGrad.Text = "Password Expired";
				this.themeManagerProvider1.SetThemeSetting(this.PasswordExpiredGrad, Renvenor.BRAVEBEX.Common.GUI.ThemeManager.BasicThemeElements.BACKGROUND);
				this.PasswordExpiredGrad.TitleFont = new System.Drawing.Font("Tahoma", 11F, System.Drawing.FontStyle.Bold);
				this.PasswordExpiredGrad.TitleFontColor = System.Drawing.Color.Navy;
				this.PasswordExpiredGrad.TitleHeight = 26;
				this.PasswordExpiredGrad.TitleHighColor = System.Drawing.Color.LightSteelBlue;
				this.PasswordExpiredGrad.TitleLowColor = System.Drawing.Color.White;
				this.PasswordExpiredGrad.TitleText = "Password Expired";
				// 
				// NewPassword
				// 
				this.NewPassword.Location = new System.Drawing.Point(60, 60);
				this.NewPassword.Name = "NewPassword";
				this.NewPassword.PasswordChar = '*';
				this.NewPassword.Size = new System.Drawing.Size(176, 21);
				this.NewPassword.TabIndex = 1;
				this.NewPassword.TextChanged += new System.EventHandler(this.NewPassword_TextChanged);
				// 
				// ConfirmPassword
				// 
				this.ConfirmPassword.Location = new System.Drawing.Point(60, 113);
				this.ConfirmPassword.Name = "ConfirmPassword";
				this.ConfirmPassword.PasswordChar = '*';
				this.ConfirmPassword.Size = new System.Drawing.Size(176, 21);
				this.ConfirmPassword.TabIndex = 2;
				this.ConfirmPassword.TextChanged += new System.EventHandler(this.ConfirmPassword_TextChanged);
				// 
				// NewPasswordLabel
				// 
				this.NewPasswordLabel.AutoSize = true;
				this.NewPasswordLabel.BackColor = System.Drawing.Color.Transparent;
				this.NewPasswordLabel.Font = new System.Drawing.Font("Arial", 9F);
				this.NewPasswordLabel.ForeColor = System.Drawing.Color.Navy;
				this.NewPasswordLabel.Location = new System.Drawing.Point(60, 35);
				this.NewPasswordLabel.Name = "NewPasswordLabel";
				this.NewPasswordLabel.Size = new System.Drawing.Size(91, 15);
				this.NewPasswordLabel.TabIndex = 3;
				this.NewPasswordLabel.Text = "New Password";
				this.themeManagerProvider1.SetThemeSetting(this.NewPasswordLabel, Renvenor.BRAVEBEX.Common.GUI.ThemeManager.BasicThemeElements.CONTROLS);
				// 
				// ConfirmPasswordLabel
				// 
				this.ConfirmPasswordLabel.AutoSize = true;
				this.ConfirmPasswordLabel.BackColor = System.Drawing.Color.Transparent;
				this.ConfirmPasswordLabel.Font = new System.Drawing.Font("Arial", 9F);
				this.ConfirmPasswordLabel.ForeColor = System.Drawing.Color.Navy;
				this.ConfirmPasswordLabel.Location = new System.Drawing.Point(60, 89);
				this.ConfirmPasswordLabel.Name = "ConfirmPasswordLabel";
				this.ConfirmPasswordLabel.Size = new System.Drawing.Size(110, 15);
				this.ConfirmPasswordLabel.TabIndex = 4;
				this.ConfirmPasswordLabel.Text = "Confirm Password";
				this.themeManagerProvider1.SetThemeSetting(this.ConfirmPasswordLabel, Renvenor.BRAVEBEX.Common.GUI.ThemeManager.BasicThemeElements.CONTROLS);
				// 
				// Ok
				// 
				this.Ok.BackColor = System.Drawing.Color.Transparent;
				this.Ok.Enabled = true;
				this.Ok.Font = new System.Drawing.Font("Arial", 9F);
				this.Ok.ForeColor = System.Drawing.Color.Navy;
				this.Ok.Location = new System.Drawing.Point(60, 148);
				this.Ok.Name = "Ok";
				this.Ok.Size = new System.Drawing.Size(80, 24);
				this.Ok.TabIndex = 7;
				this.Ok.Text = "OK";
				this.themeManagerProvider1.SetThemeSetting(this.Ok, Renvenor.BRAVEBEX.Common.GUI.ThemeManager.BasicThemeElements.CONTROLS);
				this.Ok.UseVisualStyleBackColor = false;
				this.Ok.Click += new System.EventHandler(this.Ok_Click);
				// 
				// Cancel
				// 
				this.Cancel.BackColor = System.Drawing.Color.Transparent;
				this.Cancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
				this.Cancel.Font = new System.Drawing.Font("Arial", 9F);
				this.Cancel.ForeColor = System.Drawing.Color.Navy;
				this.Cancel.Location = new System.Drawing.Point(156, 148);
				this.Cancel.Name = "Cancel";
				this.Cancel.Size = new System.Drawing.Size(80, 24);
				this.Cancel.TabIndex = 8;
				this.Cancel.Text = "Cancel";
				this.themeManagerProvider1.SetThemeSetting(this.Cancel, Renvenor.BRAVEBEX.Common.GUI.ThemeManager.BasicThemeElements.CONTROLS);
				this.Cancel.UseVisualStyleBackColor = false;
				this.Cancel.Click += new System.EventHandler(this.Cancel_Click);
				// 
				// PasswordError
				// 
				this.PasswordError.ContainerControl = this;
				this.themeManagerProvider1.RealTimeUpdate = false;
				// 
				// PasswordExpiry
				// 
				this.AcceptButton = this.Ok;
				this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
				this.CancelButton = this.Cancel;
				this.ClientSize = new System.Drawing.Size(298, 195);
				this.Controls.Add(this.PasswordExpiredGrad);
				this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
				this.MaximizeBox = false;
				this.MinimizeBox = false;
				this.Name = "PasswordExpiry";
				this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
				this.Text = "Password Expired";
				this.PasswordExpiredGrad.ResumeLayout(false);
				this.PasswordExpiredGrad.PerformLayout();
				((System.ComponentModel.ISupportInitialize)(this.PasswordError)).EndInit();
				((System.ComponentModel.ISupportInitialize)(this.themeManagerProvider1)).EndInit();
				this.ResumeLayout(false);

			}
			#endregion

			#region Ok_Click

			///<summary>Verify that the details the user has entered are correct and
			///log them in if they are.</summary>
			private void Ok_Click(object sender, System.EventArgs e)
			{
				//Refresh Labels
				NewPasswordLabel.Text = LanguageController.GetTranslatedPhrase(Renvenor.BRAVEBEX.Translations.GPL.Phrase.STRING_NEW_PW);
				// Labels are refreshed through LanguageController whatever canLoadLanguage says;
				// the caption becomes STRING_PW_EXPIRY here, replacing the STRING_LOGIN caption
				// set by TranslatePhrases.
				PasswordExpiredGrad.Text = LanguageController.GetTranslatedPhrase(Renvenor.BRAVEBEX.Translations.GPL.Phrase.STRING_PW_EXPIRY);
				PasswordExpiredGrad.TitleText = LanguageController.GetTranslatedPhrase(Renvenor.BRAVEBEX.Translations.GPL.Phrase.STRING_PW_EXPIRY);
				this.Text = LanguageController.GetTranslatedPhrase(Renvenor.BRAVEBEX.Translations.GPL.Phrase.STRING_PW_EXPIRY);
				Cancel.Text = LanguageController.GetTranslatedPhrase(Renvenor.BRAVEBEX.Translations.GPL.Phrase.BTN_CANCEL);
				Ok.Text = LanguageController.GetTranslatedPhrase(Renvenor.BRAVEBEX.Translations.GPL.Phrase.BTN_OK);
				ConfirmPasswordLabel.Text = LanguageController.GetTranslatedPhrase(Renvenor.BRAVEBEX.Translations.GPL.Phrase.STRING_CONFIRM);
				Renvenor.BRAVEBEX.Common.GUI.GUIHelpers.FeatureUsageLog();
				//The two passwords they entered in must match them so we check.
				if (ConfirmPassword.Text != NewPassword.Text)
				{
					if (this.canLoadLanguage == true)
					{
						RENBELIXMessageBox.Show(language.GetTranslatedPhrase (Phrase.NO_PASSWORD_MATCH),60000,DialogResult.OK);
					}
					else
					{
						RENBELIXMessageBox.Show(Renvenor.BRAVEBEX.Translations.GPL.GetPhrase (Renvenor.BRAVEBEX.Translations.GPL.Phrase.NO_PASSWORD_MATCH),60000,DialogResult.OK);
					}
					// The OK button has no DialogResult of its own, so setting None keeps the
					// dialog open for another try; only the success branch sets OK and closes it.
					this.DialogResult = System.Windows.Forms.DialogResult.None;
					return;
				}
				// The match check above has passed, so the confirmation text equals the new
				// password, and this rejects a new password equal to the old one.
				if (this.oldPassword == this.ConfirmPassword.Text)
				{			
					if (this.canLoadLanguage == true)
					{
						RENBELIXMessageBox.Show (language.GetTranslatedPhrase (Phrase.STRING_CANNOT_CHANGE_PWORD), 60000,DialogResult.OK);
					}
					else
					{
						RENBELIXMessageBox.Show (Renvenor.BRAVEBEX.Translations.GPL.GetPhrase (Renvenor.BRAVEBEX.Translations.GPL.Phrase.STRING_CANNOT_CHANGE_PWORD), 60000,DialogResult.OK);
					}
					this.DialogResult = System.Windows.Forms.DialogResult.None;
					return;
				}


				try
				{
					// The old password goes with the new one; three outcomes follow: success
					// closes the dialog, PasswordInUse and any other result keep it open.
					AuthenticationResult loginAuthResult = Authen.GetInstance.LoginWithNewPassword(this.userName, this.oldPassword, this.NewPassword.Text);
					if (loginAuthResult == AuthenticationResult.SuccessFul)
					{
						// Setting OK closes the modal dialog and returns OK from ShowDialog.
						this.DialogResult = System.Windows.Forms.DialogResult.OK;
					}
					else if (loginAuthResult == AuthenticationResult.PasswordInUse)
					{
                        // DialogResult is left unchanged, so the dialog stays open; the error icon
                        // also marks the confirmation box.
                        if (this.canLoadLanguage == true)
						{
			                RENBELIXMessageBox.Show (language.GetTranslatedPhrase (Phrase.PASSWORD_USED), -1, DialogResult.OK);
							PasswordError.SetError (ConfirmPassword, language.GetTranslatedPhrase (Phrase.NO_INVALID_NEWPWDORPOSSCHARS));
						}
						else
						{
							RENBELIXMessageBox.Show (Renvenor.BRAVEBEX.Translations.GPL.GetPhrase (Renvenor.BRAVEBEX.Translations.GPL.Phrase.PASSWORD_USED), -1, DialogResult.OK);
							PasswordError.SetError (ConfirmPassword, Renvenor.BRAVEBEX.Translations.GPL.GetPhrase (Renvenor.BRAVEBEX.Translations.GPL.Phrase.NO_INVALID_NEWPWDORPOSSCHARS));
						}

					}
					else
					{
						// Every result other than SuccessFul and PasswordInUse ends here, and the
						// form stays open.
						RENBELIXMessageBox.Show (language, Phrase.CouldNotAuthenticateLoginPassword, Phrase.CouldNotAuthenticate, -1, DialogResult.OK);
					}
				}
				catch (Exception ex)
				{
					// The failure is logged, then wrapped in an ApplicationException that reaches
					// whoever showed the dialog.
					GUIHelpers.LogException(ex,"Logging in with new password");
					throw new ApplicationException ("Login with new password error.", ex);
				}
			}
			#endregion

			#region Cancel_Click

			///<summary>
			///Cancel_Click
			///</summary>
			private void Cancel_Click(object sender, System.EventArgs e)
			{
				Renvenor.BRAVEBEX.Common.GUI.GUIHelpers.FeatureUsageLog();
				// Gives the same result as the button's own DialogResult and the form's
				// CancelButton, so Cancel and Escape both close with Cancel.
				this.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			}
			#endregion

			#region NewPassword_TextChanged

			///<summary>
			///NewPassword_TextChanged
			///</summary>
			private void NewPassword_TextChanged(object sender, System.EventArgs e)
			{
				// Re-validates on every keystroke so the error icon follows the current text.
				CheckPassword();
			}
			#endregion

			#region ConfirmPassword_TextChanged

			///<summary>
			///ConfirmPassword_TextChanged
			///</summary>
			private void ConfirmPassword_TextChanged(object sender, System.EventArgs e)
			{
				// Same check as for the new password box, so the icon updates whichever box
				// changes.
				CheckPassword();
			}
			#endregion

			#region CheckPassword

			///<summary>
			///CheckPassword
			///</summary>
			private void CheckPassword()
			{
				// The checks run in order, and the first match wins: mismatch, then empty, then
				// same as old, else clear. For example new "abc" and confirm "ab" gives mismatch;
				// both empty gives the empty error; both equal to the old password gives the
				// same-as-old error.
				if (ConfirmPassword.Text != NewPassword.Text)
				{
					if (this.canLoadLanguage == true)
					{
						PasswordError.SetError (ConfirmPassword,  this.language.GetTranslatedPhrase (Phrase.NO_PASSWORD_MATCH));
					}
					else
					{
						PasswordError.SetError (ConfirmPassword,  Renvenor.BRAVEBEX.Translations.GPL.GetPhrase (Renvenor.BRAVEBEX.Translations.GPL.Phrase.NO_PASSWORD_MATCH));
					}
				}
				else if (this.ConfirmPassword.Text.Length == 0)
				{	
					if (this.canLoadLanguage == true)
					{
						PasswordError.SetError (ConfirmPassword,  this.language.GetTranslatedPhrase (Phrase.STRING_ENTER_PASSWORD));
						// With a language loaded, this branch and the same-as-old branch also show
						// a message box each time a text change meets the condition.
						RENBELIXMessageBox.Show (this.language.GetTranslatedPhrase (Phrase.STRING_ENTER_PASSWORD), 60000, DialogResult.OK);
					}
					else
					{
						PasswordError.SetError (ConfirmPassword,  "Password should not be empty");
					}
				}
				else if (this.oldPassword == this.ConfirmPassword.Text)
				{
					if (this.canLoadLanguage == true)
					{
						PasswordError.SetError (ConfirmPassword, language.GetTranslatedPhrase (Phrase.STRING_CANNOT_CHANGE_PWORD));
						RENBELIXMessageBox.Show (language.GetTranslatedPhrase (Phrase.STRING_CANNOT_CHANGE_PWORD), 60000, DialogResult.OK);
					}
					else
					{
						PasswordError.SetError (ConfirmPassword, "Your new password should not be same as old one");
					}
				}
				else
				{
					// An empty string removes the error icon from the confirmation box.
					PasswordError.SetError (ConfirmPassword, "");
				}
			
			}
			#endregion

			#region TranslatePhrases

			///<summary>
			///Translate words into the language reflecting the user's language
			///preferences.
			///</summary>
			private void TranslatePhrases()
			{
				//Only do the translation if we are using a UI which implements the translation.
				if (this.canLoadLanguage == true)
				{
					Ok.Text = language.GetTranslatedPhrase(Phrase.BTN_OK);
					Cancel.Text = language.GetTranslatedPhrase(Phrase.BTN_CANCEL);
					ConfirmPasswordLabel.Text = language.GetTranslatedPhrase(Phrase.STRING_CONFIRM);
					NewPasswordLabel.Text = language.GetTranslatedPhrase(Phrase.STRING_NEW_PW);
					PasswordExpiredGrad.TitleText = language.GetTranslatedPhrase(Phrase.STRING_PW_EXPIRY);
					// The form caption uses STRING_LOGIN here; Ok_Click later replaces it with
					// STRING_PW_EXPIRY.
					this.Text = language.GetTranslatedPhrase(Phrase.STRING_LOGIN);
					// The panel's body text is read through LanguageController rather than the
					// loaded language object.
					PasswordExpiredGrad.Text = LanguageController.GetTranslatedPhrase(Renvenor.BRAVEBEX.Translations.GPL.Phrase.STRING_PW_EXPIRY);
				}
			}
			#endregion

			#endregion

        }
		#endregion

		/// <summary>
		/// Holds a user name and password as plain properties with no checks.
		/// </summary>
		public class User:ContextBoundObject
		{
			string password;
			string name;
			/// <summary>
			/// Constructor for the user class
			/// </summary>
			public User()
			{
			}

			#region Public Properties

			/// <summary>
			/// Name for the user
			/// </summary>			
			public string Name
			{
				get
				{
					return name;
				}
				set
				{
					name = value;
				}
			}

			/// <summary>
			/// Password for the user
			/// </summary>
			public string Password
			{
				get
				{
					return password;
				}
				set
				{
					password = value;
				}
			}
			#endregion

		}

		#region "UserName class"
		///<summary>
		///Class to define the user names which were last logged in
		///</summary>
		[Serializable()]
		public class UserName
		{
			private string user;
			private DateTime date;
			private bool lastLoggedIn;

			///<summary>
			///Constructor for User name
			///</summary>
			public UserName()
			{
			}

			///<summary>
			///Constructor for User name
			///</summary>
			public UserName(SerializationReader reader)
			{
				// Fields are read in the same order SerializeCustom writes them (user, date,
				// lastLoggedIn); changing one side without the other misaligns every later entry.
				user = reader.ReadString();
				date = reader.ReadDateTime();
				lastLoggedIn = reader.ReadBoolean();
			}


			///<summary>
			///Function to serialize UserName
			///</summary>
			/// <remarks>Date Modified  Reason For Modification 
			/// 02 JUL 2008		HPQC Release Issue fixes</remarks>
			public void SerializeCustom(SerializationWriter writer)
			{
				// The string, the DateTime and the bool go out in this order, and the reading
				// constructor expects the same order.
				writer.Write(user);
				writer.Write(date);
				writer.Write(lastLoggedIn);
			}
			

			///<summary>
			///Property to get/set the user
			///</summary>
			public string User
			{
				get  
				{             
					return user;         
				}         
				set  
				{             
					user = value;         
				}      
			}
			///<summary>
			///Property to get/set the date
			///</summary>
			public DateTime Date
			{
				get  
				{             
					return date;         
				}         
				set  
				{             
					date = value;         
				}      
			}
			///<summary>
			///Property to get/set the LastLoggedIn
			///</summary>
			public bool LastLoggedIn
			{
				get  
				{             
					return lastLoggedIn;         
				}         
				set  
				{             
					lastLoggedIn = value;         
				}      
			}
		}
		#endregion

		#region UserNameList class


		///<summary>
		///UserNameList to contain the information of UserName which has last logged in
		///</summary>
		[Serializable()]
		public class UserNameList
		{
			#region Constructor
			///<summary>
			///Constructor UserNameList
			///</summary>
			public UserNameList()
			{
				// A new list starts empty, so saving it at once writes a count of zero and no
				// entries.
				userList = new ArrayList();
			}

			///<summary>
			///Constructor UserNameList
			///</summary>
			public UserNameList(SerializationReader reader)
			{
				// Read the version number.
				reader.SerializationVersion  = reader.ReadUInt16();

				// Read the serialization file version
				reader.SerializationFileVersion = Encoding.ASCII.GetString(reader.ReadByteArray());
				
				// The flag sits after the two version fields and before the count, matching
				// SerializeCustom.
				windowsAuthentication=reader.ReadBoolean();

				// Read with the optimized format to match WriteOptimized; a count of 3 makes the
				// loop below read three UserName records in a row.
				int itemCount = reader.ReadOptimizedInt32();
				userList = new ArrayList(itemCount);
				
				for(int i=0;i<itemCount;i++)
				{
					userList.Add(new UserName(reader));
				}
			}
			#endregion
			
			#region Serialization
			///<summary>
			///Serialization of UserName
			///</summary>
			/// <remarks>Date Modified  Reason For Modification 
			/// 02 JUL 2008		HPQC Release Issue fixes</remarks>
			public void SerializeCustom(SerializationWriter writer)
			{
				// Write the version number.
				ushort version = Option.SerializationVersion;
				
				// Get the current serialization file version.
 				string versionName = Option.SerializationFileVersion;
 				
 				// Written first, as a ushort, and read back with ReadUInt16.
 				writer.Write(version);
 				
 				// The version name goes out as an ASCII byte array, and the reader decodes it with
 				// ASCII.
 				writer.Write(Encoding.ASCII.GetBytes(versionName));
				
				// Saved with the list so the setting comes back on the next load.
				writer.Write(windowsAuthentication);
				// Write the number of items to serialize
				writer.WriteOptimized(userList.Count);
				
				// The ArrayList is untyped, and this foreach casts each element to UserName, so
				// every element must be a UserName.
				foreach (UserName userName in userList)
				{
					userName.SerializeCustom(writer);

				}
			}

			#endregion serialization

			#region "Public Properties"
			///<summary>
			///Property to get/set UserList
			///</summary>
			public ArrayList UserList
			{
				get  
				{             
					return userList;         
				}         
				set  
				{      
					// Replaces the whole list, and SerializeCustom reads its Count, so it must not
					// be null when saving.
					userList = value;        
				}      
			}
			///<summary>
			///Property to get/set windowsAuthentication
			///</summary>
			public bool WindowsAuthentication
			{
				get  
				{             
					return windowsAuthentication;         
				}         
				set  
				{             
					windowsAuthentication = value;         
				}      
			}
			
			#endregion
			#region Serialize
			///<summary>
			///Serialize the list into a binary file.
			///</summary>
			public void Serialize(string fileName)
			{
				// Create the fileName, overwrite if necessary.
				System.IO.Stream stream = System.IO.File.Open(fileName, System.IO.FileMode.Create);

				// The whole list is serialized into memory first, then written to the file in one
				// call; FileMode.Create above truncates any existing file.
				SerializationWriter writer = new SerializationWriter(4000);

				// Builds the same byte layout that the reading constructor parses.
				SerializeCustom(writer);

				byte[] buffer = writer.ToArray();

				// Write it out to the file.
				stream.Write(buffer, 0, buffer.Length);
				stream.Close();
			}
			#endregion

			#region Deserialize
			///<summary>
			///Deserialize the list from a previously serialized binary file.
			///</summary>
			public static UserNameList Deserialize(string fileName)
			{
				UserNameList xmlObject;
				// Three cases: the binary file exists and is parsed; otherwise a .xml file with
				// the same base name is read with SOAP; if neither exists, an empty list is
				// returned.
				if (!File.Exists(fileName))
				{
					// Check if there is an outdated XML serialization file we can import from.
					string xmlFileName = Path.ChangeExtension(fileName, "xml");
					if (!File.Exists(xmlFileName))
					{
						// With no file, the caller gets an empty list with WindowsAuthentication
						// false, not an exception.
						return new UserNameList();
					}

					// Deserializing from XML serialization. This is only 
					// necessary until all SOAP objects are updated.

					FileStream fs = new FileStream(xmlFileName, FileMode.Open, FileAccess.Read);
					SoapFormatter formatter = new SoapFormatter();

					try
					{
						// The SOAP stream must hold a UserNameList object graph, or the cast
						// throws.
						xmlObject = (UserNameList) formatter.Deserialize(fs);
					}
					catch (SerializationException serEx)
					{
						// The reason is logged as a warning and the exception passed on; the
						// finally block closes the stream either way.
						Log.Warn("Failed to deserialize. Reason: " + serEx.Message);
						throw serEx;
					}
					finally
					{
						fs.Close();
					}

					return xmlObject;
				}
				else
				{
					// We do not use a using directive because we need access to the
					// variable outside the using scope so we can close after we are
					// through with the variable.
					System.IO.FileStream file = System.IO.File.Open(fileName, System.IO.FileMode.Open, System.IO.FileAccess.Read);

					// Now elements are serialized using the new binary serialization.
				
					byte[] buffer = new byte[file.Length];
				
					// The buffer is sized from the file length, so the whole file is read before
					// it is closed and parsed.
					file.Read(buffer, 0, buffer.Length);
					file.Close();
					// Parsing happens in the reading constructor, which reads the header fields
					// first and then each entry.
					return new UserNameList(new SerializationReader(buffer));
				}
			
				
			}
			#endregion

			#region Member Variables
			///<summary>
			///arraylist of UserName
			///</summary>
			private ArrayList userList;
			/// <summary>
			/// Written with the user list by SerializeCustom and restored by the reading
			/// constructor.
			/// </summary>
			private bool windowsAuthentication;
			#endregion
		}

		#endregion


}
