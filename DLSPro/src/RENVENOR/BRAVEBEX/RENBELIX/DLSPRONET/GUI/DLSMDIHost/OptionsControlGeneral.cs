/*
 * Loads the general settings page from two stores, lets the user edit them, and writes them back.
 * Per-user values go through Preference keyed by the local user identity; global password and
 * error-check values go through ViewAccountManager lookup data, which falls back to app config
 * when the lookup reports useDefault. LoadOptions fills each control on its own, so a failed read
 * only resets that control to a fixed fallback. SaveOptions writes both stores and, when the
 * expire box changed since the last load, runs a bulk change over normal users. The Load handler
 * sets translated captions and theme colors and removes sections that app config switches off, and
 * the reset button clears every preference and then reruns LoadOptions.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Renvenor.BRAVEBEX.AppSecurity.Auth;
using Renvenor.BRAVEBEX.Common;
using Renvenor.BRAVEBEX.ViewOptions;
using Renvenor.BRAVEBEX.ViewOptions.ViewAccounts;
using Renvenor.BRAVEBEX.UserManager;
using Renvenor.BRAVEBEX.Translations;
using Renvenor.BRAVEBEX.Common.GUI;
using System.Configuration;
using Phrase = Renvenor.BRAVEBEX.Translations.GPL.Phrase;
namespace RENVENOR.BRAVEBEX.RENBELIX.DLSPRONET.GUI.DLSMDIHost
{
    public partial class OptionsControlGeneral : OptionsControlBase
    {
        /// <summary>
        /// Holds the expire setting exactly as LoadOptions read it. SaveOptions compares the box
        /// against it, so the bulk per-user expiry change runs only when the box was toggled after
        /// the last load. A reset reloads the page and refreshes this value too.
        /// </summary>
        bool passwordsExpireOriginalValue;

        /// <summary>
        /// InitializeComponent also subscribes the Load, CheckedChanged and Click handlers, so the
        /// strong-password rule on the length box is active as soon as the control exists.
        /// </summary>
        public OptionsControlGeneral()
        {
            InitializeComponent();
        }

        /// <summary>
        /// The page name comes from the translation table, so it follows the current language.
        /// </summary>
        public override string GetName()
        {
            return LanguageController.GetTranslatedPhrase(Phrase.General);
        }

        /// <summary>
        /// Always true: nothing on this page is checked before saving, and the only range limits
        /// are the Minimum and Maximum of the numeric boxes.
        /// </summary>
        public override bool IsConfigurationValid
        {
            get { return true; }
        }

        public override void LoadOptions()
        {
            object pageSizePref;
            try
            {
                // The page size is stored as text. Text that is not a number, or a number outside
                // the box's 0 to 1000 range, throws in Convert.ToInt32 or in the Value setter, and
                // the catch sets 100; a stored "1500" ends as 100.
                pageSizePref = Preference.Get("AccountSearchPageSize", typeof(string), Authen.GetInstance.LocalUserIdentity) as string;
                if (pageSizePref != null)
                {
                    pageSize.Value = Convert.ToInt32(pageSizePref);
                }
                else
                {
                    pageSize.Value = 100;
                }
            }
            catch
            {
                pageSize.Value = 100;
            }


            object toolbarpref;
            try
            {
                // No stored value (null) and a failed read or cast both leave the toolbar box
                // unchecked.
                toolbarpref = Preference.Get("toolbarVisible", typeof(bool), Authen.GetInstance.LocalUserIdentity);
                if (toolbarpref != null)
                {
                    toolBarsCheckbox.Checked = (bool)toolbarpref;
                }
                else
                {
                    toolBarsCheckbox.Checked = false;
                }
            }
            catch
            {
                toolBarsCheckbox.Checked = false;
            }


            object quickpref;
            try
            {
                quickpref = Preference.Get("quickLaunchVisible", typeof(bool), Authen.GetInstance.LocalUserIdentity);
                if (quickpref != null)
                {
                    quickLaunchCheckbox.Checked = (bool)quickpref;
                }
                else
                {
                    quickLaunchCheckbox.Checked = false;
                }
            }
            catch
            {
                quickLaunchCheckbox.Checked = false;
            }


            object batchpref;
            try
            {
                // The value is read through its string form, so a boxed int and a whole decimal
                // both parse. The box only accepts 1 to 10, so a stored 0 or 12 throws in the
                // Value setter and the catch gives 5.
                batchpref = Preference.Get("batchProgrammingThreadsCount", typeof(int), Authen.GetInstance.LocalUserIdentity);
                if (batchpref != null)
                {
                    batchProgrammingThreads.Value = int.Parse(batchpref.ToString());
                }
                else
                {
                    batchProgrammingThreads.Value = 5;
                }
            }
            catch
            {
                batchProgrammingThreads.Value = 5;
            }


            string lookupValue;
            bool useDefault;
            bool enablePasswordStrength = false;
            // With useDefault set, the app config value is used, and TryParse leaves false when
            // the key is missing or malformed. Otherwise Boolean.Parse reads the stored text,
            // which must be true or false in any case, and this call has no catch around it.
            ViewAccountManager.GetInstance().RetrieveLookupData("StrongPasswords", out lookupValue, out useDefault);
            if (useDefault)
                Boolean.TryParse(ConfigurationManager.AppSettings["StrongPasswords"], out enablePasswordStrength);
            else
                enablePasswordStrength = Boolean.Parse(lookupValue);
            strongPasswords.Checked = enablePasswordStrength;
            // Called by hand because setting Checked fires the handler only when the value
            // changes. This forces the length box into the right state even when the box already
            // held the loaded value. When the box is checked the handler also overwrites passLen
            // with 6, and when it is unchecked with 0. The stored length assigned to
            // passwordLength below then replaces that value.
            strongPasswords_CheckedChanged(null, null);

            bool visibility = false;
            // This value is loaded and saved like the others, but the box is always hidden, so it
            // can't be changed here and SaveOptions writes back what was read.
            ViewAccountManager.GetInstance().RetrieveLookupData("SARolesVisible", out lookupValue, out useDefault);
            if (useDefault)
                Boolean.TryParse(ConfigurationManager.AppSettings["SARolesVisible"], out visibility);
            else
                visibility = Boolean.Parse(lookupValue);
            webSARolesVisibleCheckbox.Checked = visibility;
            webSARolesVisibleCheckbox.Visible = false;

            bool enablePasswordsExpire = false;
            ViewAccountManager.GetInstance().RetrieveLookupData("PasswordsExpire", out lookupValue, out useDefault);
            if (useDefault)
                Boolean.TryParse(ConfigurationManager.AppSettings["PasswordsExpire"], out enablePasswordsExpire);
            else
                enablePasswordsExpire = Boolean.Parse(lookupValue);
            passwordsExpire.Checked = enablePasswordsExpire;
            // Taken from the same value just put into the box, so an untouched box compares equal
            // in SaveOptions and no bulk change runs.
            passwordsExpireOriginalValue = enablePasswordsExpire;

            // Starts at 0, and Int32.TryParse also writes 0 when the config key is missing or not
            // a number.
            int passLen = 0;
            ViewAccountManager.GetInstance().RetrieveLookupData("PasswordMinLength", out lookupValue, out useDefault);
            if (useDefault)
                Int32.TryParse(ConfigurationManager.AppSettings["PasswordMinLength"], out passLen);
            else
                passLen = Int32.Parse(lookupValue);
            // From here on the box accepts 0 to 20, so a stored length outside that range throws
            // from the Value setter, and no catch surrounds it.
            passwordLength.Maximum = 20;
            // This assignment fires the strongPasswords handler and replaces the value it set
            // above with the stored length. While strong passwords are on, the field shows the
            // stored length, not 6, but stays disabled.
            passwordLength.Value = passLen;


            object sectnumberpref;
            try
            {
                // Unlike the other checkboxes, section numbers are shown when nothing is stored or
                // the read fails.
                sectnumberpref = Preference.Get("sectionNumbersVisible", typeof(bool), Authen.GetInstance.LocalUserIdentity);
                if (sectnumberpref != null)
                {
                    sectionNumbersCheckbox.Checked = (bool)sectnumberpref;
                }
                else
                {
                    sectionNumbersCheckbox.Checked = true;
                }
            }
            catch
            {
                sectionNumbersCheckbox.Checked = true;
            }

            bool autoErrorCheckDisable = false;
            // Uses the same lookup-then-config pattern as the password settings, and its result is
            // off when the config key is missing or malformed.
            ViewAccountManager.GetInstance().RetrieveLookupData("DisableAutoErrorCheck", out lookupValue, out useDefault);
            if (useDefault)
                Boolean.TryParse(ConfigurationManager.AppSettings["DisableAutoErrorCheck"], out autoErrorCheckDisable);
            else
                autoErrorCheckDisable = Boolean.Parse(lookupValue);
            disableAutoErrorCheck.Checked = autoErrorCheckDisable;

            object sectionViewPref;
            try
            {
                // The stored key is sectionView while the box is worksheetView, and SaveOptions
                // uses the same key. The Load handler may take this box off the panel, but it
                // keeps its value and is still loaded and saved.
                sectionViewPref = Preference.Get("sectionView", typeof(bool), Authen.GetInstance.LocalUserIdentity);
                if (sectionViewPref != null)
                {
                    worksheetView.Checked = (bool)sectionViewPref;
                }
                else
                {
                    worksheetView.Checked = false;
                }
            }
            catch
            {
                worksheetView.Checked = false;
            }

            bool isSASession;
            try
            {
                // Any exception thrown here leaves every password control at its designer default
                // of enabled. The strongPasswords handler called above may already have disabled
                // the length box.
                Authen.GetInstance.GetRENBELIXPrincipal();
                // Only an operator whose maintenance state is Manage may edit the global password
                // settings. The length box also stays locked while strong passwords are on, which
                // matches the rule in strongPasswords_CheckedChanged; for example, a Manage
                // session with strong passwords checked gets an enabled checkbox but a disabled
                // length box.
                isSASession = OperatorRoleHelper.OperatorMaintenance == OperatorRoleStates.Manage;
                strongPasswords.Enabled = isSASession;
                webSARolesVisibleCheckbox.Enabled = isSASession;
                passwordsExpire.Enabled = isSASession;
                passwordLength.Enabled = isSASession && !strongPasswords.Checked;
                label6.Enabled = isSASession;
            }
            catch { }
            
            // The true initializer never survives, because bool.TryParse writes false when the key
            // is missing or unreadable. So the COM port option shows only when
            // ComportDetectSupported is set to true.
            bool comportdetectsupported = true;
            bool.TryParse(ConfigurationManager.AppSettings["ComportDetectSupported"], out comportdetectsupported);
            detectNewComport.Visible = comportdetectsupported;
            if (comportdetectsupported)
            {
                object comportpref;
                try
                {
                    // Checked when nothing is stored or the read fails. When the option is hidden,
                    // the box keeps its designer state of unchecked, and SaveOptions still writes
                    // that state.
                    comportpref = Preference.Get("comportDetectEnabled", typeof(bool), Authen.GetInstance.LocalUserIdentity);
                    if (comportpref != null)
                    {
                        detectNewComport.Checked = (bool)comportpref;
                    }
                    else
                    {
                        detectNewComport.Checked = true;
                    }
                }
                catch
                {
                    detectNewComport.Checked = true;
                }
            }

            // As above, a missing config key hides the option. The preference key has the same
            // name as the config key but holds the user's on/off choice.
            bool autoDetectPCLinkSupported = true;
            bool.TryParse(ConfigurationManager.AppSettings["AutoDetectPCLinkSupported"], out autoDetectPCLinkSupported);
            autoDetectPanel.Visible = autoDetectPCLinkSupported;
            if (autoDetectPCLinkSupported)
            {
                try
                {
                    object autoDetectPref = Preference.Get("autoDetectPCLinkSupported", typeof(bool), Authen.GetInstance.LocalUserIdentity);
                    if (autoDetectPref != null)
                    {
                        autoDetectPanel.Checked = (bool)autoDetectPref;
                    }
                    else
                    {
                        autoDetectPanel.Checked = true;
                    }
                }
                catch
                {
                    autoDetectPanel.Checked = true;
                }
            }

            // The manufacturer filter follows the auto-detect option: it is shown and loaded only
            // when AutoDetectPCLinkSupported is true.
            filterSerialPortByManufacturerCheckBox.Visible = autoDetectPanel.Visible;
            if (autoDetectPCLinkSupported)
            {

                try
                {
                    var storedonoff = Preference.Get("filterSerialPortByManufacturer", typeof(bool), Authen.GetInstance.LocalUserIdentity);
                    if (storedonoff != null)
                    {
                        filterSerialPortByManufacturerCheckBox.Checked = (bool)storedonoff;
                    }
                    else
                    {
                        filterSerialPortByManufacturerCheckBox.Checked = true;
                    }
                }
                catch
                {
                    filterSerialPortByManufacturerCheckBox.Checked = true;
                }

            }
            // When neither serial-port option is visible, the whole section, header included, is
            // removed from the panel so no empty heading remains. Controls sit at fixed locations,
            // so the removed rows leave a gap instead of moving later controls up.
            if (!autoDetectPanel.Visible && !detectNewComport.Visible)
            {
                panel1.Controls.Remove(comportsLabel);
                panel1.Controls.Remove(detectNewComport);
                panel1.Controls.Remove(autoDetectPanel);
                panel1.Controls.Remove(filterSerialPortByManufacturerCheckBox);
            }
        }

        /// <summary>
        /// Per-user preferences and global lookup data are saved in two separate blocks. An
        /// exception stops only the rest of its own block and is logged, not rethrown, so the
        /// caller sees no failure.
        /// </summary>
        public override void SaveOptions()
        {
            try
            {
                // Stored as text, the form LoadOptions reads back with Convert.ToInt32.
                Preference.Set("AccountSearchPageSize", pageSize.Value.ToString(), Authen.GetInstance.LocalUserIdentity);
                Preference.Set("toolbarVisible", toolBarsCheckbox.Checked, Authen.GetInstance.LocalUserIdentity);
                Preference.Set("quickLaunchVisible", quickLaunchCheckbox.Checked, Authen.GetInstance.LocalUserIdentity);
                // The box's decimal Value is passed as it is, and LoadOptions reads it back
                // through ToString and int.Parse.
                Preference.Set("batchProgrammingThreadsCount", batchProgrammingThreads.Value, Authen.GetInstance.LocalUserIdentity);
                Preference.Set("sectionNumbersVisible", sectionNumbersCheckbox.Checked, Authen.GetInstance.LocalUserIdentity);
                Preference.Set("sectionView", worksheetView.Checked, Authen.GetInstance.LocalUserIdentity);
                // The serial-port values are written even when their boxes were hidden or removed,
                // so they save whatever state those boxes hold.
                Preference.Set("comportDetectEnabled", detectNewComport.Checked, Authen.GetInstance.LocalUserIdentity);
                Preference.Set("autoDetectPCLinkSupported", autoDetectPanel.Checked, Authen.GetInstance.LocalUserIdentity);
                Preference.Set("filterSerialPortByManufacturer", filterSerialPortByManufacturerCheckBox.Checked, Authen.GetInstance.LocalUserIdentity);

            }
            catch (Exception ex)
            {
                ex.LogException("Saving user preferences from Options Form");
            }

            try
            {
                // Booleans and the decimal length are stored as text, matching the Parse calls in
                // LoadOptions; a checked box is stored as "True".
                ViewAccountManager.GetInstance().InsertUpdateLookupData("StrongPasswords", strongPasswords.Checked.ToString());
                ViewAccountManager.GetInstance().InsertUpdateLookupData("PasswordsExpire", passwordsExpire.Checked.ToString());
                ViewAccountManager.GetInstance().InsertUpdateLookupData("PasswordMinLength", passwordLength.Value.ToString());
                ViewAccountManager.GetInstance().InsertUpdateLookupData("DisableAutoErrorCheck", disableAutoErrorCheck.Checked.ToString());
                ViewAccountManager.GetInstance().InsertUpdateLookupData("SARolesVisible", webSARolesVisibleCheckbox.Checked.ToString());
                // Sets the helper's flag directly as well as the stored lookup value.
                OperatorRoleHelper.SAGroupsVisible = webSARolesVisibleCheckbox.Checked;

                // Actions to take when value has been toggled
                if (passwordsExpireOriginalValue != passwordsExpire.Checked)
                {
                    // This runs only when the box changed since the load: true to false calls the
                    // disable path with 20, and false to true calls the enable path with 90. Each
                    // call has its own try block, so a failure is logged with its own message and
                    // does not reach the outer catch.
                    if (passwordsExpireOriginalValue) // Currently expiring, so toggle to disable
                    {
                        try
                        {
                            UserManagerController uMgr = new UserManagerController();
                            uMgr.DisablePasswordExpiresForAllNormalUsers(20);
                        }
                        catch (Exception ex)
                        {
                            ex.LogException("DisablePasswordExpiresForAllNormalUsers() in Tools-Options-General");
                        }
                    }
                    else // Not currently expiring, so toggle to enable
                    {
                        try
                        {
                            UserManagerController uMgr = new UserManagerController();
                            uMgr.EnablePasswordExpiresForAllNormalUsers(90);
                        }
                        catch (Exception ex)
                        {
                            ex.LogException("EnablePasswordExpiresForAllNormalUsers() in Tools-Options-General");
                        }
                    }
                }
                
            }
            catch (Exception ex)
            {
                ex.LogException("Saving global password preferences in Tools-Options-General");
            }

        }

        /// <summary>
        /// Runs on the control's Load event to set translated captions, apply theme colors and drop
        /// sections that app config turns off. The password header joins two phrases in the form
        /// "Passwords (tooltip)".
        /// </summary>
        private void OptionsControlGeneral_Load(object sender, EventArgs e)
        {
            label4.Text = LanguageController.GetTranslatedPhrase(Phrase.NumberOfItemsPerPage);
            toolBarsCheckbox.Text = LanguageController.GetTranslatedPhrase(Phrase.ToolBars);
            quickLaunchCheckbox.Text = LanguageController.GetTranslatedPhrase(Phrase.QuickLaunch);
            label1.Text = LanguageController.GetTranslatedPhrase(Phrase.ViewSettings);
            label2.Text = LanguageController.GetTranslatedPhrase(Phrase.GeneralConfigurationInformation);
            label3.Text = LanguageController.GetTranslatedPhrase(Phrase.AccountSearch);
            label5.Text = String.Format("{0} ({1})",LanguageController.GetTranslatedPhrase(Phrase.Passwords),LanguageController.GetTranslatedPhrase(Phrase.PasswordToolTip));
            strongPasswords.Text = LanguageController.GetTranslatedPhrase(Phrase.StrongPasswords);
            passwordsExpire.Text = LanguageController.GetTranslatedPhrase(Phrase.PasswordsExpire);
            label6.Text = LanguageController.GetTranslatedPhrase(Phrase.MinCharacters);
            label7.Text = LanguageController.GetTranslatedPhrase(Phrase.Preference);
            resetPreferences.Text = LanguageController.GetTranslatedPhrase(Phrase.ResetAll);
            label8.Text = LanguageController.GetTranslatedPhrase(Phrase.ResetMessage);
            label9.Text = LanguageController.GetTranslatedPhrase(Phrase.BlockProgramming);
            label10.Text = LanguageController.GetTranslatedPhrase(Phrase.ConcurrentAccounts);
            label11.Text = LanguageController.GetTranslatedPhrase(Phrase.Accounts);
            sectionNumbersCheckbox.Text = LanguageController.GetTranslatedPhrase(Phrase.DisplaySectionNumbers);
            disableAutoErrorCheck.Text = LanguageController.GetTranslatedPhrase(Phrase.DisableAutomaticErrorCheck);
            autoDetectPanel.Text = LanguageController.GetTranslatedPhrase(Phrase.AutoDetectPanel);
            detectNewComport.Text = LanguageController.GetTranslatedPhrase(Phrase.DetectComport);
            filterSerialPortByManufacturerCheckBox.Text = LanguageController.GetTranslatedPhrase(Phrase.FilterSerialPortByManufacturer);
            comportsLabel.Text = LanguageController.GetTranslatedPhrase(Phrase.Comports);

            // Input controls and plain caption labels get the form's gradient end color, while the
            // section headers and label2 and label8 get the group panel background.
            ThemeManager.UpdateControlsTheme(pageSize, ThemeManager.BasicThemeElements.FormBackColorGradientEnd);
            ThemeManager.UpdateControlsTheme(toolBarsCheckbox, ThemeManager.BasicThemeElements.FormBackColorGradientEnd);
            ThemeManager.UpdateControlsTheme(quickLaunchCheckbox, ThemeManager.BasicThemeElements.FormBackColorGradientEnd);
            ThemeManager.UpdateControlsTheme(strongPasswords, ThemeManager.BasicThemeElements.FormBackColorGradientEnd);
            ThemeManager.UpdateControlsTheme(passwordsExpire, ThemeManager.BasicThemeElements.FormBackColorGradientEnd);
            ThemeManager.UpdateControlsTheme(resetPreferences, ThemeManager.BasicThemeElements.FormBackColorGradientEnd);
            ThemeManager.UpdateControlsTheme(sectionNumbersCheckbox, ThemeManager.BasicThemeElements.FormBackColorGradientEnd);
            ThemeManager.UpdateControlsTheme(worksheetView, ThemeManager.BasicThemeElements.FormBackColorGradientEnd);
            ThemeManager.UpdateControlsTheme(passwordLength, ThemeManager.BasicThemeElements.FormBackColorGradientEnd);
            ThemeManager.UpdateControlsTheme(batchProgrammingThreads, ThemeManager.BasicThemeElements.FormBackColorGradientEnd);
            ThemeManager.UpdateControlsTheme(disableAutoErrorCheck, ThemeManager.BasicThemeElements.FormBackColorGradientEnd);
            ThemeManager.UpdateControlsTheme(webSARolesVisibleCheckbox, ThemeManager.BasicThemeElements.FormBackColorGradientEnd);
            ThemeManager.UpdateControlsTheme(detectNewComport, ThemeManager.BasicThemeElements.FormBackColorGradientEnd);
            ThemeManager.UpdateControlsTheme(autoDetectPanel, ThemeManager.BasicThemeElements.FormBackColorGradientEnd);
            ThemeManager.UpdateControlsTheme(filterSerialPortByManufacturerCheckBox, ThemeManager.BasicThemeElements.FormBackColorGradientEnd);
            
            ThemeManager.UpdateControlsTheme(label10, ThemeManager.BasicThemeElements.FormBackColorGradientEnd);
            ThemeManager.UpdateControlsTheme(label6, ThemeManager.BasicThemeElements.FormBackColorGradientEnd);
            ThemeManager.UpdateControlsTheme(label4, ThemeManager.BasicThemeElements.FormBackColorGradientEnd);

            ThemeManager.UpdateControlsTheme(label1, ThemeManager.BasicThemeElements.GroupPanelStyleBackground);
            ThemeManager.UpdateControlsTheme(label2, ThemeManager.BasicThemeElements.GroupPanelStyleBackground);
            ThemeManager.UpdateControlsTheme(label3, ThemeManager.BasicThemeElements.GroupPanelStyleBackground);
            ThemeManager.UpdateControlsTheme(label5, ThemeManager.BasicThemeElements.GroupPanelStyleBackground);
            ThemeManager.UpdateControlsTheme(label7, ThemeManager.BasicThemeElements.GroupPanelStyleBackground);
            ThemeManager.UpdateControlsTheme(label8, ThemeManager.BasicThemeElements.GroupPanelStyleBackground);
            ThemeManager.UpdateControlsTheme(label9, ThemeManager.BasicThemeElements.GroupPanelStyleBackground);
            ThemeManager.UpdateControlsTheme(label11, ThemeManager.BasicThemeElements.GroupPanelStyleBackground);
            ThemeManager.UpdateControlsTheme(comportsLabel, ThemeManager.BasicThemeElements.GroupPanelStyleBackground);
            bool sectionview = false;
            // A missing or non-boolean sectionView setting parses as false, so the worksheet
            // option is removed unless the key reads true in any case.
            bool.TryParse(System.Configuration.ConfigurationManager.AppSettings["sectionView"], out sectionview);
            if (!sectionview)
            {
                panel1.Controls.Remove(worksheetView);
            }
            bool blockprogramming = false;
            // The same holds for blockProgramming: unless it is set to true, the header, caption
            // and thread box are removed. The thread box keeps its value, and SaveOptions still
            // stores it.
            bool.TryParse(System.Configuration.ConfigurationManager.AppSettings["blockProgramming"], out blockprogramming);
            if (!blockprogramming)
            {
                panel1.Controls.Remove(label9);
                panel1.Controls.Remove(label10);
                panel1.Controls.Remove(batchProgrammingThreads);
            }

        }

        /// <summary>
        /// Ties the length box to strong passwords: checking forces 6 and locks the box, while
        /// unchecking unlocks it and sets 0, so any length typed earlier is lost. This handler
        /// ignores the session's role, so LoadOptions sets Enabled again after calling it.
        /// </summary>
        private void strongPasswords_CheckedChanged(object sender, EventArgs e)
        {
            if (strongPasswords.Checked)
            {
                passwordLength.Value = 6;
                passwordLength.Enabled = false;
            }
            else
            {
                passwordLength.Enabled = true;
                passwordLength.Value = 0;
            }
        }

        private void passwordsExpire_CheckedChanged(object sender, EventArgs e)
        {
        }

        private void resetPreferences_Click(object sender, EventArgs e)
        {
            // The prompt and the warning are joined with a blank line between them.
            string resetmessage = LanguageController.GetTranslatedPhrase(Phrase.ResetPromptMessage) + "\r\n\r\n" + LanguageController.GetTranslatedPhrase(Phrase.ResetWarningMessage);
            // Only a Yes result resets; any other result leaves every preference as it is.
            if (DialogResult.Yes == RENBELIXMessageBox.Show(resetmessage, MessageBoxButtons.YesNo, 60000, DialogResult.No))
            {
                // After clearing, LoadOptions rereads every setting, so each control shows what
                // the stores now return or its fallback, and the expire value used by SaveOptions
                // is taken again. Nothing is written back until SaveOptions runs.
                Renvenor.BRAVEBEX.Common.Preference.ResetAll();
                LoadOptions();
            }
        }

    }
}
