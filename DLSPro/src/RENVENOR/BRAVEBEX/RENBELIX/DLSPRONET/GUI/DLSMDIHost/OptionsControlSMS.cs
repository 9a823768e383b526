/*
 * Builds the SMS gateway options page and moves its values between three places: the application
 * config, the stored lookup data and the controls. The Load handler sets the captions. LoadOptions
 * then themes the controls, fills the provider list from config and selects the stored provider.
 * Selecting a provider raises SelectedIndexChanged, which copies that provider's config defaults
 * into the boxes and into the two shared option lists. The stored values are then written over
 * those defaults. EnableDisableAutoSmsParameters turns the option lists into field visibility and
 * read-only state and re-runs validation, and IsConfigurationValid reads the resulting error
 * texts. SaveOptions writes the current control values and both lists back as lookup data.
 */
using System;
using System.Configuration;
using System.Windows.Forms;
using Renvenor.BRAVEBEX.AppSecurity.Auth;
using Renvenor.BRAVEBEX.Common;
using Renvenor.BRAVEBEX.Common.GUI;
using Renvenor.BRAVEBEX.Translations;
using static Renvenor.BRAVEBEX.Translations.GPL;
using Renvenor.BRAVEBEX.ViewOptions;
using Renvenor.BRAVEBEX.ViewOptions.ViewAccounts;

namespace RENVENOR.BRAVEBEX.RENBELIX.DLSPRONET.GUI.DLSMDIHost
{
	/// <summary>
	/// Options page for the automatic SMS gateway. Providers come from appSettings, and the chosen
	/// settings are kept as lookup data through ViewAccountManager.
	/// </summary>
	public class OptionsControlSMS : OptionsControlBase
	{
		/// <summary>
		/// Owns errorProvider1, so disposing it in Dispose also releases the error provider.
		/// </summary>
		private System.ComponentModel.IContainer components;
		private Label lblSubTitle1;
		private ComboBox cboSmsProvider;
		private Label lblSmsProvider;
		private TextBox txtSmsUsername;
		private TextBox txtSmsPassword;
		private TextBox txtSmsApiId;
		private Label lblSmsUsername;
		private Label lblSmsPassword;
		private Label lblSmsApiId;
		private TextBox txtOriginatorPhoneNumber;
		private TextBox txtSmsUri;
		private Label lblOriginatorPhoneNumber;
		private Label lblSmsUri;
		private TextBox txtSmsRegexSuccess;
		private Label lblSmsRegexSuccess;
		private Label lblSmsRegexFailAuthen;
		private TextBox txtSmsRegexFailAuthen;
		private TextBox txtSmsRegexFailCredits;
		private Label lblSmsRegexFailCredits;
		private Label lblMainTitle;
		private TextBox txtSmsRegexFailDestination;
		private Label lblSmsRegexFailDestination;
		private Label lblSubTitle2;
		/// <summary>
		/// Comma lists copied from the config keys of the last selected provider index. They stay
		/// null until a provider is selected. SaveOptions stores them, but LoadOptions never reads
		/// the stored copies back, because they are always refilled from config when the selection
		/// changes.
		/// </summary>
		private string visibleOptions, writableOptions;
		/// <summary>
		/// The error text it holds per control is the page's only validity state. An empty string
		/// means valid, and IsConfigurationValid reads the texts back.
		/// </summary>
		private ErrorProvider errorProvider1;
		private Label lblNote;
		/// <summary>
		/// Links[0].LinkData carries the selected provider's sign-up address. The visibility check,
		/// the click handler and SaveOptions all read it there.
		/// </summary>
		private LinkLabel lblSignUpSmsProvider;

		/// <summary>
		/// Only builds the controls. No config or stored data is read until the Load event and
		/// LoadOptions run.
		/// </summary>
		public OptionsControlSMS()
		{
			InitializeComponent();
		}

		#region Controller Implementation

		/// <summary>
		/// Returns the translated title of this options page.
		/// </summary>
		public override string GetName()
		{
			return LanguageController.GetTranslatedPhrase(Phrase.smsOptions);
		}
		/// <summary>
		/// The order matters: theming, then the provider list, then the stored values, then the
		/// layout, then the role lock. The stored values must follow the selection, because the
		/// selection overwrites the boxes with config defaults.
		/// </summary>
		public override void LoadOptions()
		{
			ThemeManager.UpdateControlsTheme(lblMainTitle);
			ThemeManager.UpdateControlsTheme(lblSubTitle1);
			ThemeManager.UpdateControlsTheme(lblSubTitle2);
			ThemeManager.UpdateControlsTheme(cboSmsProvider, ThemeManager.BasicThemeElements.UserInputData);
			ThemeManager.UpdateControlsTheme(lblSmsProvider, ThemeManager.BasicThemeElements.UserInputData);
			ThemeManager.UpdateControlsTheme(txtSmsUsername, ThemeManager.BasicThemeElements.UserInputData);
			ThemeManager.UpdateControlsTheme(lblSmsUsername, ThemeManager.BasicThemeElements.UserInputData);
			ThemeManager.UpdateControlsTheme(txtSmsPassword, ThemeManager.BasicThemeElements.UserInputData);
			ThemeManager.UpdateControlsTheme(lblSmsPassword, ThemeManager.BasicThemeElements.UserInputData);
			ThemeManager.UpdateControlsTheme(txtSmsApiId, ThemeManager.BasicThemeElements.UserInputData);
			ThemeManager.UpdateControlsTheme(lblSmsApiId, ThemeManager.BasicThemeElements.UserInputData);
			ThemeManager.UpdateControlsTheme(txtSmsUri, ThemeManager.BasicThemeElements.UserInputData);
			ThemeManager.UpdateControlsTheme(lblSmsUri, ThemeManager.BasicThemeElements.UserInputData);
			ThemeManager.UpdateControlsTheme(txtOriginatorPhoneNumber, ThemeManager.BasicThemeElements.UserInputData);
			ThemeManager.UpdateControlsTheme(txtSmsRegexSuccess, ThemeManager.BasicThemeElements.UserInputData);
			ThemeManager.UpdateControlsTheme(txtSmsRegexFailAuthen, ThemeManager.BasicThemeElements.UserInputData);
			ThemeManager.UpdateControlsTheme(txtSmsRegexFailCredits, ThemeManager.BasicThemeElements.UserInputData);
			ThemeManager.UpdateControlsTheme(txtSmsRegexFailDestination, ThemeManager.BasicThemeElements.UserInputData);
			ThemeManager.UpdateControlsTheme(lblOriginatorPhoneNumber, ThemeManager.BasicThemeElements.UserInputData);
			ThemeManager.UpdateControlsTheme(lblSmsRegexSuccess, ThemeManager.BasicThemeElements.UserInputData);
			ThemeManager.UpdateControlsTheme(lblSmsRegexFailAuthen, ThemeManager.BasicThemeElements.UserInputData);
			ThemeManager.UpdateControlsTheme(lblSmsRegexFailCredits, ThemeManager.BasicThemeElements.UserInputData);
			ThemeManager.UpdateControlsTheme(lblSmsRegexFailDestination, ThemeManager.BasicThemeElements.UserInputData);
			ThemeManager.UpdateControlsTheme(lblNote, ThemeManager.BasicThemeElements.UserInputData);

			// Set after the theme calls so these headers keep AliceBlue whatever the theme
			// assigned.
			lblSubTitle1.BackColor = System.Drawing.Color.AliceBlue;
			lblSubTitle2.BackColor = System.Drawing.Color.AliceBlue;

			int SMSProviderCount = 0;
			// A missing or non-numeric count becomes 0, which lists no providers.
			string providerCountSetting = ConfigurationManager.AppSettings["SMSProviderCount"];
			if (providerCountSetting != null)
			{
				if (!int.TryParse(providerCountSetting, out SMSProviderCount))
				{
					SMSProviderCount = 0;
				}
			}

			// The list is filled only once, so calling LoadOptions again does not duplicate
			// providers.
			if (cboSmsProvider.Items.Count == 0)
			{
				// Reads the keys SMSProvider0 to SMSProvider(count-1), so a count of 3 reads
				// SMSProvider0, SMSProvider1 and SMSProvider2. A missing key gives null, and
				// ToLower then throws outside the try below, which ends LoadOptions at this point.
				for (int index = 0; index < SMSProviderCount; index++)
				{
					string smsProviderName = ConfigurationManager.AppSettings["SMSProvider" + index];
					// Name keeps the raw config text. SaveOptions stores it, and the
					// stored-provider lookup below compares against it.
					SMSProviderName smsProvider = new SMSProviderName(smsProviderName, Phrase.None);
					// "other" and "none" match in any letter case and get translated phrases.
					// Every other name gets Phrase.None.
					if (smsProviderName.ToLower() == "other")
					{
						smsProvider = new SMSProviderName(smsProviderName, Phrase.other);
					}
					else if (smsProviderName.ToLower() == "none")
					{
						smsProvider = new SMSProviderName(smsProviderName, Phrase.none);
					}
					cboSmsProvider.Items.Add(smsProvider);
				}
			}

			try
			{
				string foundValue;
				bool notFound;

				// notFound is true when no provider has been stored yet, for example on first use.
				ViewAccountManager.GetInstance().RetrieveLookupData("SMSProvider", out foundValue, out notFound);
				if (notFound)
				{
					// Index 0 needs at least one listed provider. With none, the exception is
					// logged by the catch below. Raising the change event here fills in that
					// provider's config defaults.
					cboSmsProvider.SelectedIndex = 0;
				}
				else
				{
					// If the stored name matches no item, the selection stays as it was, but the
					// stored field values are still loaded.
					foreach (SMSProviderName smsProviderItem in cboSmsProvider.Items)
					{
						// The comparison is exact and case-sensitive, so a stored "Other" does not
						// match a config entry "other".
						if (smsProviderItem.Name == foundValue)
						{
							// Selecting the item raises SelectedIndexChanged, which fills the URI,
							// number and patterns with the config defaults. The stored values
							// below are read afterwards, so they overwrite those defaults.
							cboSmsProvider.SelectedItem = smsProviderItem;
							break;
						}
					}

					// notFound is not checked for this key or the ones after it. Each box takes
					// whatever foundValue the call returns.
					ViewAccountManager.GetInstance().RetrieveLookupData("SMSProviderUsername", out foundValue, out notFound);
					txtSmsUsername.Text = foundValue;

					ViewAccountManager.GetInstance().RetrieveLookupData("SMSProviderPassword", out foundValue, out notFound);
					txtSmsPassword.Text = foundValue;

					ViewAccountManager.GetInstance().RetrieveLookupData("SMSProviderId", out foundValue, out notFound);
					txtSmsApiId.Text = foundValue;

					ViewAccountManager.GetInstance().RetrieveLookupData("SMSProviderUri", out foundValue, out notFound);
					txtSmsUri.Text = foundValue;

					ViewAccountManager.GetInstance().RetrieveLookupData("SMSProviderSource", out foundValue, out notFound);
					txtOriginatorPhoneNumber.Text = foundValue;

					ViewAccountManager.GetInstance().RetrieveLookupData("SMSProviderRegexSuccess", out foundValue, out notFound);
					txtSmsRegexSuccess.Text = foundValue;

					ViewAccountManager.GetInstance().RetrieveLookupData("SMSProviderRegexFailAuthen", out foundValue, out notFound);
					txtSmsRegexFailAuthen.Text = foundValue;

					ViewAccountManager.GetInstance().RetrieveLookupData("SMSProviderRegexFailCredits", out foundValue, out notFound);
					txtSmsRegexFailCredits.Text = foundValue;

					ViewAccountManager.GetInstance().RetrieveLookupData("SMSProviderRegexFailDestination", out foundValue, out notFound);
					txtSmsRegexFailDestination.Text = foundValue;
				}
			}
			catch (Exception exception)
			{
				Log.Error("Error getting SMSProvider settings from the database", exception);
			}

			// This runs even when the selection already triggered it, because only here has
			// validation seen the stored values. The error icons then match what was loaded, not
			// the config defaults.
			EnableDisableAutoSmsParameters();

			try
			{
				// If the principal lookup or the role check throws, the catch leaves every field
				// enabled. Only a confirmed non-administrator gets the locked form.
				Authen.GetInstance.GetRENBELIXPrincipal();
				// Any role state other than ADMINISTRATION counts as a non-administrator here.
				bool isAdmin = OperatorRoleHelper.AdminFunctions == OperatorRoleStates.ADMINISTRATION;
				if (!isAdmin)
				{
					// The boxes are disabled rather than set read-only, so this overrides the
					// per-provider writable setting for these users. The note and the captions are
					// left as they are.
					cboSmsProvider.Enabled = false;
					txtSmsUsername.Enabled = false;
					txtSmsPassword.Enabled = false;
					txtSmsApiId.Enabled = false;
					txtSmsUri.Enabled = false;
					lblSignUpSmsProvider.Enabled = false;
					txtOriginatorPhoneNumber.Enabled = false;
					txtSmsRegexSuccess.Enabled = false;
					txtSmsRegexFailAuthen.Enabled = false;
					txtSmsRegexFailCredits.Enabled = false;
					txtSmsRegexFailDestination.Enabled = false;
				}
			}
			catch
			{
				//Do nothing.  Just ensure that nothing is grayed out.
			}
		}
		/// <summary>
		/// Also stores the sign-up link and both option lists, which have no text box of their own.
		/// Any exception, including a null selected provider, is logged and not rethrown, so the
		/// caller is not told the save failed.
		/// </summary>
		public override void SaveOptions()
		{
			try
			{
				// The "as" cast gives null when nothing is selected, and .Name then throws.
				// Because this write comes first, no key at all is written in that case.
				ViewAccountManager.GetInstance().InsertUpdateLookupData("SMSProvider", (cboSmsProvider.SelectedItem as SMSProviderName).Name);
				ViewAccountManager.GetInstance().InsertUpdateLookupData("SMSProviderUsername", txtSmsUsername.Text);
				ViewAccountManager.GetInstance().InsertUpdateLookupData("SMSProviderPassword", txtSmsPassword.Text);
				ViewAccountManager.GetInstance().InsertUpdateLookupData("SMSProviderId", txtSmsApiId.Text);
				ViewAccountManager.GetInstance().InsertUpdateLookupData("SMSProviderUri", txtSmsUri.Text);
				// Reads the link data set by the last provider change.
				ViewAccountManager.GetInstance().InsertUpdateLookupData("SMSProviderUriSignup", Convert.ToString(lblSignUpSmsProvider.Links[0].LinkData));
				// Stores null if no provider has been selected since the page loaded.
				ViewAccountManager.GetInstance().InsertUpdateLookupData("SMSProviderVisible", visibleOptions);
				ViewAccountManager.GetInstance().InsertUpdateLookupData("SMSProviderWritable", writableOptions);
				ViewAccountManager.GetInstance().InsertUpdateLookupData("SMSProviderSource", txtOriginatorPhoneNumber.Text);
				ViewAccountManager.GetInstance().InsertUpdateLookupData("SMSProviderRegexSuccess", txtSmsRegexSuccess.Text);
				ViewAccountManager.GetInstance().InsertUpdateLookupData("SMSProviderRegexFailAuthen", txtSmsRegexFailAuthen.Text);
				ViewAccountManager.GetInstance().InsertUpdateLookupData("SMSProviderRegexFailCredits", txtSmsRegexFailCredits.Text);
				ViewAccountManager.GetInstance().InsertUpdateLookupData("SMSProviderRegexFailDestination", txtSmsRegexFailDestination.Text);
			}
			catch (Exception exception)
			{
				GUIHelpers.LogException(exception, "Saving global password preferences in Tools-Options-SMS");
			}

		}

		#endregion

		#region Control Methods

		/// <summary>
		/// Runs on the control's Load event. It only sets caption texts, so it does not depend on
		/// LoadOptions having run.
		/// </summary>
		private void OptionsControlSMS_Load(object sender, EventArgs e)
		{
			// Captions are set on Load from translated phrases. Theming and values are applied
			// separately in LoadOptions.
			this.lblMainTitle.Text = LanguageController.GetTranslatedPhrase(Phrase.SmsProvider);
			// Produces "<automatic sending phrase> (<optional phrase>)", with both parts
			// translated.
			this.lblSubTitle1.Text = String.Format("{0} ({1})", LanguageController.GetTranslatedPhrase(Phrase.AutomaticSmsSending), LanguageController.GetTranslatedPhrase(Phrase.Optional));
			this.lblSubTitle2.Text = LanguageController.GetTranslatedPhrase(Phrase.Options);

			this.lblSmsProvider.Text = LanguageController.GetTranslatedPhrase(Phrase.SmsProviderName);
			this.lblSignUpSmsProvider.Text = LanguageController.GetTranslatedPhrase(Phrase.SignUp);
			this.lblSmsUsername.Text = LanguageController.GetTranslatedPhrase(Phrase.SmsProviderUsername);
			this.lblSmsPassword.Text = LanguageController.GetTranslatedPhrase(Phrase.SmsProviderPassword);
			this.lblSmsApiId.Text = LanguageController.GetTranslatedPhrase(Phrase.SmsProviderApiId);
			this.lblOriginatorPhoneNumber.Text = LanguageController.GetTranslatedPhrase(Phrase.SmsProviderPhoneNumber);
			this.lblSmsUri.Text = LanguageController.GetTranslatedPhrase(Phrase.SmsProviderUri);

			this.lblSmsRegexSuccess.Text = LanguageController.GetTranslatedPhrase(Phrase.SmsProviderRegexSuccess);
			this.lblSmsRegexFailAuthen.Text = LanguageController.GetTranslatedPhrase(Phrase.SmsProviderRegexFailAuthen);
			this.lblSmsRegexFailCredits.Text = LanguageController.GetTranslatedPhrase(Phrase.SmsProviderRegexFailCredits);
			this.lblSmsRegexFailDestination.Text = LanguageController.GetTranslatedPhrase(Phrase.SmsProviderRegexFailDestination);
			this.lblNote.Text = LanguageController.GetTranslatedPhrase(Phrase.bravebexDlsMdiHostOptionsSmsNote);
		}

		/// <summary>
		/// Applies the per-provider layout from visibleOptions and writableOptions. Both are comma
		/// lists read by position: 0 username, 1 password, 2 API id, 3 URI (with the Options
		/// subtitle), 4 originator number, 5 to 8 the success, authentication, credits and
		/// destination patterns. Each list needs at least nine entries. For example, visible
		/// "1,1,0,1,1,1,1,1,1" hides the API id, and a writable "0" in a slot makes that box
		/// read-only.
		/// </summary>
		private void EnableDisableAutoSmsParameters()
		{
			// If either list is null or empty, nothing is changed and the previous visibility and
			// read-only state stay as they are.
			if (!string.IsNullOrEmpty(visibleOptions) && !string.IsNullOrEmpty(writableOptions))
			{
				// The entries are not trimmed. A list "1, 1" splits into "1" and " 1", and the
				// second entry counts as hidden. A list with fewer than nine entries throws
				// IndexOutOfRangeException at the first missing slot, and the slots set before it
				// keep their new values.
				string[] visibleOptionsArray = visibleOptions.Split(',');
				string[] writableOptionsArray = writableOptions.Split(',');

				// Only the exact text "1" shows a field, and only the exact text "0" makes it
				// read-only. A slot holding "x" therefore hides the field but leaves it writable.
				lblSmsUsername.Visible = visibleOptionsArray[0] == "1";
				txtSmsUsername.Visible = visibleOptionsArray[0] == "1";
				txtSmsUsername.ReadOnly = writableOptionsArray[0] == "0";

				lblSmsPassword.Visible = visibleOptionsArray[1] == "1";
				txtSmsPassword.Visible = visibleOptionsArray[1] == "1";
				txtSmsPassword.ReadOnly = writableOptionsArray[1] == "0";

				lblSmsApiId.Visible = visibleOptionsArray[2] == "1";
				txtSmsApiId.Visible = visibleOptionsArray[2] == "1";
				txtSmsApiId.ReadOnly = writableOptionsArray[2] == "0";

				lblSubTitle2.Visible = visibleOptionsArray[3] == "1";
				lblSmsUri.Visible = visibleOptionsArray[3] == "1";
				txtSmsUri.Visible = visibleOptionsArray[3] == "1";
				txtSmsUri.ReadOnly = writableOptionsArray[3] == "0";

				lblOriginatorPhoneNumber.Visible = visibleOptionsArray[4] == "1";
				txtOriginatorPhoneNumber.Visible = visibleOptionsArray[4] == "1";
				txtOriginatorPhoneNumber.ReadOnly = writableOptionsArray[4] == "0";

				lblSmsRegexSuccess.Visible = visibleOptionsArray[5] == "1";
				txtSmsRegexSuccess.Visible = visibleOptionsArray[5] == "1";
				txtSmsRegexSuccess.ReadOnly = writableOptionsArray[5] == "0";

				lblSmsRegexFailAuthen.Visible = visibleOptionsArray[6] == "1";
				txtSmsRegexFailAuthen.Visible = visibleOptionsArray[6] == "1";
				txtSmsRegexFailAuthen.ReadOnly = writableOptionsArray[6] == "0";

				lblSmsRegexFailCredits.Visible = visibleOptionsArray[7] == "1";
				txtSmsRegexFailCredits.Visible = visibleOptionsArray[7] == "1";
				txtSmsRegexFailCredits.ReadOnly = writableOptionsArray[7] == "0";

				lblSmsRegexFailDestination.Visible = visibleOptionsArray[8] == "1";
				txtSmsRegexFailDestination.Visible = visibleOptionsArray[8] == "1";
				txtSmsRegexFailDestination.ReadOnly = writableOptionsArray[8] == "0";

				// The sign-up link shows only when the selected provider has a sign-up address
				// configured.
				lblSignUpSmsProvider.Visible = !string.IsNullOrEmpty(Convert.ToString(lblSignUpSmsProvider.Links[0].LinkData));
			}
			// Re-runs the Validating handlers so the error icons match the new visibility. Hidden
			// fields clear their errors here, which keeps IsConfigurationValid from failing on a
			// field the user cannot see.
			ValidateChildren();
		}

		/// <summary>
		/// Raised when LoadOptions sets SelectedIndex or SelectedItem, as well as when the user
		/// changes the selection.
		/// </summary>
		private void cboSmsProvider_SelectedIndexChanged(object sender, EventArgs e)
		{
			// SelectedIndex is -1 when nothing is selected. In that case the fields and both
			// option lists keep their old values, but the layout is still reapplied.
			int index = (sender as ComboBox).SelectedIndex;
			if (index >= 0)
			{
				// The combo position maps directly to the config key suffix, because the items
				// were added in config order. For example, index 2 reads SMSProvider2URI and
				// SMSProvider2Visible. Username, password and API id are left untouched when the
				// provider changes.
				txtSmsUri.Text = ConfigurationManager.AppSettings["SMSProvider" + index + "URI"];
				// A missing URISignup key stores null. Convert.ToString later turns that into an
				// empty string, so the link is hidden and an empty value is saved.
				lblSignUpSmsProvider.Links[0].LinkData = ConfigurationManager.AppSettings["SMSProvider" + index + "URISignup"];
				txtOriginatorPhoneNumber.Text = ConfigurationManager.AppSettings["SMSProvider" + index + "Source"];
				txtSmsRegexSuccess.Text = ConfigurationManager.AppSettings["SMSProvider" + index + "RegexSuccess"];
				txtSmsRegexFailAuthen.Text = ConfigurationManager.AppSettings["SMSProvider" + index + "RegexFailAuthen"];
				txtSmsRegexFailCredits.Text = ConfigurationManager.AppSettings["SMSProvider" + index + "RegexFailCredits"];
				txtSmsRegexFailDestination.Text = ConfigurationManager.AppSettings["SMSProvider" + index + "RegexFailDestination"];
				// A missing Visible or Writable key makes the list null, and the layout below then
				// stays as it was for the previous provider.
				visibleOptions = ConfigurationManager.AppSettings["SMSProvider" + index + "Visible"];
				writableOptions = ConfigurationManager.AppSettings["SMSProvider" + index + "Writable"];
			}

			EnableDisableAutoSmsParameters();
		}

		private void txtOriginatorPhoneNumber_Validating(object sender, System.ComponentModel.CancelEventArgs e)
		{
		}

		/// <summary>
		/// Required only while visible. e.Cancel is never set, so focus can still leave an empty
		/// box. The error is only recorded for IsConfigurationValid.
		/// </summary>
		private void txtSmsPassword_Validating(object sender, System.ComponentModel.CancelEventArgs e)
		{
			// A hidden field clears its error and is never required, whatever text it holds.
			if (!(sender as Control).Visible)
			{
				errorProvider1.SetError((sender as Control), "");
				return;
			}

			if (string.IsNullOrEmpty((sender as Control).Text))
			{
				(sender as TextBox).Select(0, (sender as TextBox).Text.Length);
				errorProvider1.SetError((sender as Control), LanguageController.GetTranslatedPhrase(Phrase.ValidationErrorRequired));
			}
			else
			{
				errorProvider1.SetError((sender as Control), "");
			}
		}

		/// <summary>
		/// Follows the same rules as the password check: it is required only while visible, and
		/// e.Cancel is never set.
		/// </summary>
		private void txtSmsApiId_Validating(object sender, System.ComponentModel.CancelEventArgs e)
		{
			if (!(sender as Control).Visible)
			{
				errorProvider1.SetError((sender as Control), "");
				return;
			}

			if (string.IsNullOrEmpty((sender as Control).Text))
			{
				(sender as TextBox).Select(0, (sender as TextBox).Text.Length);
				errorProvider1.SetError((sender as Control), LanguageController.GetTranslatedPhrase(Phrase.ValidationErrorRequired));
			}
			else
			{
				errorProvider1.SetError((sender as Control), "");
			}
		}

		/// <summary>
		/// Follows the same rules as the password check: it is required only while visible, and
		/// e.Cancel is never set.
		/// </summary>
		private void txtSmsUsername_Validating(object sender, System.ComponentModel.CancelEventArgs e)
		{
			if (!(sender as Control).Visible)
			{
				errorProvider1.SetError((sender as Control), "");
				return;
			}

			if (string.IsNullOrEmpty((sender as Control).Text))
			{
				(sender as TextBox).Select(0, (sender as TextBox).Text.Length);
				errorProvider1.SetError((sender as Control), LanguageController.GetTranslatedPhrase(Phrase.ValidationErrorRequired));
			}
			else
			{
				errorProvider1.SetError((sender as Control), "");
			}
		}

		/// <summary>
		/// Requires the text to be an absolute URI once the placeholders are filled in. An empty
		/// text becomes an empty string, fails TryCreate and gets the same required error.
		/// </summary>
		private void txtSmsUri_Validating(object sender, System.ComponentModel.CancelEventArgs e)
		{
			try
			{
				if (!(sender as Control).Visible)
				{
					errorProvider1.SetError((sender as Control), "");
					return;
				}

				Uri uri;
				// The URI is a template. {0} to {5} are filled with user, pass, dest, source,
				// message and apiid before the absolute-URI check, so only the filled-in form has
				// to parse. An index above 5 or a stray brace makes string.Format throw, and the
				// catch below marks the field as invalid.
				string urlTest = string.Format((sender as Control).Text, "user", "pass", "dest", "source", "message", "apiid");
				// The check is for an absolute URI, so a relative text such as "send?to={2}" still
				// fails after formatting.
				if (!Uri.TryCreate(urlTest, UriKind.Absolute, out uri))
				{
					(sender as TextBox).Select(0, (sender as TextBox).Text.Length);
					errorProvider1.SetError((sender as Control), LanguageController.GetTranslatedPhrase(Phrase.ValidationErrorRequired));
				}
				else
				{
					errorProvider1.SetError((sender as Control), "");
				}
			}
			catch
			{
				errorProvider1.SetError((sender as Control), LanguageController.GetTranslatedPhrase(Phrase.ValidationErrorRequired));
			}
		}
		#endregion

		/// <summary>
		/// This reports only what the Validating handlers last recorded. Before any validation has
		/// run, every error is empty and the page counts as valid.
		/// </summary>
		public override bool IsConfigurationValid
		{
			get
			{
				// Only these four fields count toward validity. The originator number and the
				// pattern fields are never checked here.
				return
				string.IsNullOrWhiteSpace(errorProvider1.GetError(txtSmsPassword))
				&& string.IsNullOrWhiteSpace(errorProvider1.GetError(txtSmsUsername))
				&& string.IsNullOrWhiteSpace(errorProvider1.GetError(txtSmsUri))
				&& string.IsNullOrWhiteSpace(errorProvider1.GetError(txtSmsApiId))
				;
			}
		}

		/// <summary>
		/// Uses only the first link of the label, whose data is set by the provider change handler.
		/// </summary>
		private void lblSignUpSmsProvider_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
		{
			string url = lblSignUpSmsProvider.Links[0].LinkData.ToString();

			try
			{
				Uri uri;
				// Only absolute URIs are passed to GUIHelpers.OpenUrl, which opens them through the
				// shell. A launch failure is logged as a warning and the link is not marked
				// visited.
				if (Uri.TryCreate(url, UriKind.Absolute, out uri))
				{
					GUIHelpers.OpenUrl(url);
					lblSignUpSmsProvider.LinkVisited = true;
				}
			}
			catch (Exception ex)
			{
				Log.Warn("Could not open up SMS provider signup web page.", ex);
			}
		}

		/// <summary>
		/// Disposes the components container, and with it errorProvider1, before the base class
		/// disposes the child controls.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		/// <summary>
		/// Builds the layout and wires the events. The combo has CausesValidation false, so moving
		/// focus onto it does not validate the box being left. Validating handlers are attached
		/// only to the username, password, API id, URI and originator boxes, and the four pattern
		/// boxes have none. BeginInit and EndInit bracket the error provider's setup, and
		/// SuspendLayout defers layout until all controls are added.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			this.lblSubTitle1 = new System.Windows.Forms.Label();
			this.cboSmsProvider = new System.Windows.Forms.ComboBox();
			this.lblSmsProvider = new System.Windows.Forms.Label();
			this.txtSmsUsername = new System.Windows.Forms.TextBox();
			this.txtSmsPassword = new System.Windows.Forms.TextBox();
			this.txtSmsApiId = new System.Windows.Forms.TextBox();
			this.lblSmsUsername = new System.Windows.Forms.Label();
			this.lblSmsPassword = new System.Windows.Forms.Label();
			this.lblSmsApiId = new System.Windows.Forms.Label();
			this.txtOriginatorPhoneNumber = new System.Windows.Forms.TextBox();
			this.txtSmsUri = new System.Windows.Forms.TextBox();
			this.lblOriginatorPhoneNumber = new System.Windows.Forms.Label();
			this.lblSmsUri = new System.Windows.Forms.Label();
			this.txtSmsRegexSuccess = new System.Windows.Forms.TextBox();
			this.lblSmsRegexSuccess = new System.Windows.Forms.Label();
			this.lblSmsRegexFailAuthen = new System.Windows.Forms.Label();
			this.txtSmsRegexFailAuthen = new System.Windows.Forms.TextBox();
			this.txtSmsRegexFailCredits = new System.Windows.Forms.TextBox();
			this.lblSmsRegexFailCredits = new System.Windows.Forms.Label();
			this.lblMainTitle = new System.Windows.Forms.Label();
			this.txtSmsRegexFailDestination = new System.Windows.Forms.TextBox();
			this.lblSmsRegexFailDestination = new System.Windows.Forms.Label();
			this.lblSubTitle2 = new System.Windows.Forms.Label();
			this.errorProvider1 = new System.Windows.Forms.ErrorProvider(this.components);
			this.lblNote = new System.Windows.Forms.Label();
			this.lblSignUpSmsProvider = new System.Windows.Forms.LinkLabel();
			((System.ComponentModel.ISupportInitialize)(this.errorProvider1)).BeginInit();
			this.SuspendLayout();
			// 
			// lblSubTitle1
			// 
			this.lblSubTitle1.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
									| System.Windows.Forms.AnchorStyles.Right)));
			this.lblSubTitle1.BackColor = System.Drawing.Color.AliceBlue;
			this.lblSubTitle1.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.lblSubTitle1.Location = new System.Drawing.Point(4, 30);
			this.lblSubTitle1.Name = "lblSubTitle1";
			this.lblSubTitle1.Size = new System.Drawing.Size(376, 20);
			this.lblSubTitle1.TabIndex = 1;
			this.lblSubTitle1.Text = "lblSubTitle1";
			// 
			// cboSmsProvider
			// 
			this.cboSmsProvider.CausesValidation = false;
			this.cboSmsProvider.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cboSmsProvider.Location = new System.Drawing.Point(22, 53);
			this.cboSmsProvider.Name = "cboSmsProvider";
			this.cboSmsProvider.Size = new System.Drawing.Size(247, 21);
			this.cboSmsProvider.TabIndex = 2;
			this.cboSmsProvider.SelectedIndexChanged += new System.EventHandler(this.cboSmsProvider_SelectedIndexChanged);
			// 
			// lblSmsProvider
			// 
			this.lblSmsProvider.Location = new System.Drawing.Point(288, 56);
			this.lblSmsProvider.Name = "lblSmsProvider";
			this.lblSmsProvider.Size = new System.Drawing.Size(127, 23);
			this.lblSmsProvider.TabIndex = 3;
			this.lblSmsProvider.Text = "lblSmsProvider";
			// 
			// txtSmsUsername
			// 
			this.txtSmsUsername.Location = new System.Drawing.Point(22, 80);
			this.txtSmsUsername.MaxLength = 2000;
			this.txtSmsUsername.Name = "txtSmsUsername";
			this.txtSmsUsername.Size = new System.Drawing.Size(100, 20);
			this.txtSmsUsername.TabIndex = 4;
			this.txtSmsUsername.Validating += new System.ComponentModel.CancelEventHandler(this.txtSmsUsername_Validating);
			// 
			// txtSmsPassword
			// 
			this.txtSmsPassword.Location = new System.Drawing.Point(22, 106);
			this.txtSmsPassword.MaxLength = 2000;
			this.txtSmsPassword.Name = "txtSmsPassword";
			this.txtSmsPassword.PasswordChar = '*';
			this.txtSmsPassword.Size = new System.Drawing.Size(100, 20);
			this.txtSmsPassword.TabIndex = 6;
			this.txtSmsPassword.Validating += new System.ComponentModel.CancelEventHandler(this.txtSmsPassword_Validating);
			// 
			// txtSmsApiId
			// 
			this.txtSmsApiId.Location = new System.Drawing.Point(22, 132);
			this.txtSmsApiId.MaxLength = 2000;
			this.txtSmsApiId.Name = "txtSmsApiId";
			this.txtSmsApiId.Size = new System.Drawing.Size(100, 20);
			this.txtSmsApiId.TabIndex = 8;
			this.txtSmsApiId.Validating += new System.ComponentModel.CancelEventHandler(this.txtSmsApiId_Validating);
			// 
			// lblSmsUsername
			// 
			this.lblSmsUsername.Location = new System.Drawing.Point(141, 83);
			this.lblSmsUsername.Name = "lblSmsUsername";
			this.lblSmsUsername.Size = new System.Drawing.Size(182, 23);
			this.lblSmsUsername.TabIndex = 5;
			this.lblSmsUsername.Text = "lblSmsUsername";
			// 
			// lblSmsPassword
			// 
			this.lblSmsPassword.Location = new System.Drawing.Point(141, 109);
			this.lblSmsPassword.Name = "lblSmsPassword";
			this.lblSmsPassword.Size = new System.Drawing.Size(182, 23);
			this.lblSmsPassword.TabIndex = 7;
			this.lblSmsPassword.Text = "lblSmsPassword";
			// 
			// lblSmsApiId
			// 
			this.lblSmsApiId.Location = new System.Drawing.Point(141, 135);
			this.lblSmsApiId.Name = "lblSmsApiId";
			this.lblSmsApiId.Size = new System.Drawing.Size(182, 23);
			this.lblSmsApiId.TabIndex = 9;
			this.lblSmsApiId.Text = "lblSmsApiId";
			// 
			// txtOriginatorPhoneNumber
			// 
			this.txtOriginatorPhoneNumber.Location = new System.Drawing.Point(22, 211);
			this.txtOriginatorPhoneNumber.MaxLength = 2000;
			this.txtOriginatorPhoneNumber.Name = "txtOriginatorPhoneNumber";
			this.txtOriginatorPhoneNumber.Size = new System.Drawing.Size(100, 20);
			this.txtOriginatorPhoneNumber.TabIndex = 13;
			this.txtOriginatorPhoneNumber.Validating += new System.ComponentModel.CancelEventHandler(this.txtOriginatorPhoneNumber_Validating);
			// 
			// txtSmsUri
			// 
			this.txtSmsUri.Location = new System.Drawing.Point(22, 184);
			this.txtSmsUri.MaxLength = 2000;
			this.txtSmsUri.Name = "txtSmsUri";
			this.txtSmsUri.Size = new System.Drawing.Size(247, 20);
			this.txtSmsUri.TabIndex = 11;
			this.txtSmsUri.Validating += new System.ComponentModel.CancelEventHandler(this.txtSmsUri_Validating);
			// 
			// lblOriginatorPhoneNumber
			// 
			this.lblOriginatorPhoneNumber.Location = new System.Drawing.Point(141, 214);
			this.lblOriginatorPhoneNumber.Name = "lblOriginatorPhoneNumber";
			this.lblOriginatorPhoneNumber.Size = new System.Drawing.Size(246, 23);
			this.lblOriginatorPhoneNumber.TabIndex = 14;
			this.lblOriginatorPhoneNumber.Text = "lblOriginatorPhoneNumber";
			// 
			// lblSmsUri
			// 
			this.lblSmsUri.Location = new System.Drawing.Point(288, 187);
			this.lblSmsUri.Name = "lblSmsUri";
			this.lblSmsUri.Size = new System.Drawing.Size(127, 23);
			this.lblSmsUri.TabIndex = 12;
			this.lblSmsUri.Text = "lblSmsUri";
			// 
			// txtSmsRegexSuccess
			// 
			this.txtSmsRegexSuccess.Location = new System.Drawing.Point(22, 237);
			this.txtSmsRegexSuccess.MaxLength = 2000;
			this.txtSmsRegexSuccess.Name = "txtSmsRegexSuccess";
			this.txtSmsRegexSuccess.Size = new System.Drawing.Size(100, 20);
			this.txtSmsRegexSuccess.TabIndex = 15;
			// 
			// lblSmsRegexSuccess
			// 
			this.lblSmsRegexSuccess.Location = new System.Drawing.Point(141, 240);
			this.lblSmsRegexSuccess.Name = "lblSmsRegexSuccess";
			this.lblSmsRegexSuccess.Size = new System.Drawing.Size(258, 23);
			this.lblSmsRegexSuccess.TabIndex = 16;
			this.lblSmsRegexSuccess.Text = "lblSmsRegexSuccess";
			// 
			// lblSmsRegexFailAuthen
			// 
			this.lblSmsRegexFailAuthen.Location = new System.Drawing.Point(141, 267);
			this.lblSmsRegexFailAuthen.Name = "lblSmsRegexFailAuthen";
			this.lblSmsRegexFailAuthen.Size = new System.Drawing.Size(246, 23);
			this.lblSmsRegexFailAuthen.TabIndex = 18;
			this.lblSmsRegexFailAuthen.Text = "lblSmsRegexFailAuthen";
			// 
			// txtSmsRegexFailAuthen
			// 
			this.txtSmsRegexFailAuthen.Location = new System.Drawing.Point(22, 264);
			this.txtSmsRegexFailAuthen.MaxLength = 2000;
			this.txtSmsRegexFailAuthen.Name = "txtSmsRegexFailAuthen";
			this.txtSmsRegexFailAuthen.Size = new System.Drawing.Size(100, 20);
			this.txtSmsRegexFailAuthen.TabIndex = 17;
			// 
			// txtSmsRegexFailCredits
			// 
			this.txtSmsRegexFailCredits.Location = new System.Drawing.Point(22, 290);
			this.txtSmsRegexFailCredits.MaxLength = 2000;
			this.txtSmsRegexFailCredits.Name = "txtSmsRegexFailCredits";
			this.txtSmsRegexFailCredits.Size = new System.Drawing.Size(100, 20);
			this.txtSmsRegexFailCredits.TabIndex = 19;
			// 
			// lblSmsRegexFailCredits
			// 
			this.lblSmsRegexFailCredits.Location = new System.Drawing.Point(141, 293);
			this.lblSmsRegexFailCredits.Name = "lblSmsRegexFailCredits";
			this.lblSmsRegexFailCredits.Size = new System.Drawing.Size(246, 23);
			this.lblSmsRegexFailCredits.TabIndex = 20;
			this.lblSmsRegexFailCredits.Text = "lblSmsRegexFailCredits";
			// 
			// lblMainTitle
			// 
			this.lblMainTitle.AutoSize = true;
			this.lblMainTitle.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.lblMainTitle.Location = new System.Drawing.Point(3, 0);
			this.lblMainTitle.Name = "lblMainTitle";
			this.lblMainTitle.Size = new System.Drawing.Size(99, 20);
			this.lblMainTitle.TabIndex = 0;
			this.lblMainTitle.Text = "lblMainTitle";
			// 
			// txtSmsRegexFailDestination
			// 
			this.txtSmsRegexFailDestination.Location = new System.Drawing.Point(22, 316);
			this.txtSmsRegexFailDestination.MaxLength = 2000;
			this.txtSmsRegexFailDestination.Name = "txtSmsRegexFailDestination";
			this.txtSmsRegexFailDestination.Size = new System.Drawing.Size(99, 20);
			this.txtSmsRegexFailDestination.TabIndex = 21;
			// 
			// lblSmsRegexFailDestination
			// 
			this.lblSmsRegexFailDestination.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
									| System.Windows.Forms.AnchorStyles.Right)));
			this.lblSmsRegexFailDestination.Location = new System.Drawing.Point(141, 319);
			this.lblSmsRegexFailDestination.Name = "lblSmsRegexFailDestination";
			this.lblSmsRegexFailDestination.Size = new System.Drawing.Size(246, 23);
			this.lblSmsRegexFailDestination.TabIndex = 22;
			this.lblSmsRegexFailDestination.Text = "lblSmsRegexFailDestination";
			// 
			// lblSubTitle2
			// 
			this.lblSubTitle2.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
									| System.Windows.Forms.AnchorStyles.Right)));
			this.lblSubTitle2.BackColor = System.Drawing.Color.AliceBlue;
			this.lblSubTitle2.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.lblSubTitle2.Location = new System.Drawing.Point(4, 158);
			this.lblSubTitle2.Name = "lblSubTitle2";
			this.lblSubTitle2.Size = new System.Drawing.Size(376, 20);
			this.lblSubTitle2.TabIndex = 10;
			this.lblSubTitle2.Text = "lblSubTitle2";
			// 
			// errorProvider1
			// 
			this.errorProvider1.ContainerControl = this;
			// 
			// lblNote
			// 
			this.lblNote.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
									| System.Windows.Forms.AnchorStyles.Right)));
			this.lblNote.Location = new System.Drawing.Point(4, 402);
			this.lblNote.Name = "lblNote";
			this.lblNote.Size = new System.Drawing.Size(376, 52);
			this.lblNote.TabIndex = 9;
			this.lblNote.Text = "lblNote";
			// 
			// lblSignUpSmsProvider
			// 
			this.lblSignUpSmsProvider.AutoSize = true;
			this.lblSignUpSmsProvider.Location = new System.Drawing.Point(288, 70);
			this.lblSignUpSmsProvider.Name = "lblSignUpSmsProvider";
			this.lblSignUpSmsProvider.Size = new System.Drawing.Size(111, 13);
			this.lblSignUpSmsProvider.TabIndex = 23;
			this.lblSignUpSmsProvider.TabStop = true;
			this.lblSignUpSmsProvider.Text = "lblSignUpSmsProvider";
			this.lblSignUpSmsProvider.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.lblSignUpSmsProvider_LinkClicked);
			// 
			// OptionsControlSMS
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
			this.BackColor = System.Drawing.Color.White;
			this.Controls.Add(this.lblSignUpSmsProvider);
			this.Controls.Add(this.lblSubTitle2);
			this.Controls.Add(this.lblSmsRegexFailDestination);
			this.Controls.Add(this.txtSmsRegexFailDestination);
			this.Controls.Add(this.lblMainTitle);
			this.Controls.Add(this.lblSubTitle1);
			this.Controls.Add(this.cboSmsProvider);
			this.Controls.Add(this.lblSmsProvider);
			this.Controls.Add(this.lblSmsUsername);
			this.Controls.Add(this.lblSmsPassword);
			this.Controls.Add(this.lblOriginatorPhoneNumber);
			this.Controls.Add(this.lblSmsUri);
			this.Controls.Add(this.lblSmsRegexSuccess);
			this.Controls.Add(this.lblSmsRegexFailAuthen);
			this.Controls.Add(this.lblSmsRegexFailCredits);
			this.Controls.Add(this.lblNote);
			this.Controls.Add(this.lblSmsApiId);
			this.Controls.Add(this.txtSmsUsername);
			this.Controls.Add(this.txtSmsPassword);
			this.Controls.Add(this.txtSmsApiId);
			this.Controls.Add(this.txtOriginatorPhoneNumber);
			this.Controls.Add(this.txtSmsUri);
			this.Controls.Add(this.txtSmsRegexSuccess);
			this.Controls.Add(this.txtSmsRegexFailAuthen);
			this.Controls.Add(this.txtSmsRegexFailCredits);
			this.Name = "OptionsControlSMS";
			this.Size = new System.Drawing.Size(405, 454);
			this.Load += new System.EventHandler(this.OptionsControlSMS_Load);
			((System.ComponentModel.ISupportInitialize)(this.errorProvider1)).EndInit();
			this.ResumeLayout(false);
			this.PerformLayout();

		}
	}
}
