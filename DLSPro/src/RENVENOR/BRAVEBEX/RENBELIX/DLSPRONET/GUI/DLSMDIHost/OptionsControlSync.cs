/*
 * Loads, validates and saves the synchronization settings page, keeping each value as lookup data
 * through ViewAccountManager under the keys DACSyncOption, InstallerCodeSyncOption, GlobalDAC1,
 * GlobalDAC2, GlobalInstallerCode and AutoSyncDLSAccountWithPanel. LoadOptions fills translated
 * texts and combo items, reads each key back and enables a code box only while its combo sits on
 * index 1. It then locks the code settings unless the current operator is an administrator.
 * SaveOptions writes all six keys back. Codes are checked per box by the Validating handlers and
 * for the whole page by IsConfigurationValid, with bad boxes flagged on errorProvider1.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Renvenor.BRAVEBEX.AppSecurity.Auth;
using Renvenor.BRAVEBEX.RENBELIX.DLSPRONET.DAL.DLSPRODataFactory.StrongTypedDataSet;
using Renvenor.BRAVEBEX.Common.GUI;
using Renvenor.BRAVEBEX.Translations;
using Renvenor.BRAVEBEX.ViewOptions.ViewAccounts;
using Renvenor.BRAVEBEX.ViewOptions;
using System.Text.RegularExpressions;
using Renvenor.BRAVEBEX.Common;
using static Renvenor.BRAVEBEX.Translations.GPL;


namespace RENVENOR.BRAVEBEX.RENBELIX.DLSPRONET.GUI.DLSMDIHost
{
    public partial class OptionsControlSync : OptionsControlBase
    {
        /// <summary>
        /// Replaces the designer's MaxLength of 2000 in LoadOptions for the first access code box
        /// and the installer box; the second access code box keeps 2000.
        /// </summary>
        private const int maxCodeLength = 6;

        #region Constructor

        public OptionsControlSync()
        {
            InitializeComponent();
        }

        #endregion

        #region Public properties

        /// <summary>
        /// The &amp;&amp; chain stops at the first failure, so if the first access code is bad, the
        /// second code and the installer code are not rechecked and keep whatever error marks they
        /// already had.
        /// </summary>
        public override bool IsConfigurationValid
        {
            get
            {
                return ValidateDownloadingAccessCode(txtDownloadingAccessCode) && ValidateDownloadingAccessCode(txtDownloadingAccessCode2) &&
                    ValidateInstallerCode();
            }
        }

        #endregion

        #region Public methods

        public override string GetName()
        {
            return LanguageController.GetTranslatedPhrase(Phrase.SYNC_OPTIONS_CONTROL_NAME);
        }

        public override void LoadOptions()
        {
            // Six is the longest length either validator accepts, so typing stops before a code
            // can only fail on length.
            txtDownloadingAccessCode.MaxLength = maxCodeLength;
            txtInstallerCode.MaxLength = maxCodeLength;

            lblMainTitle.Text = LanguageController.GetTranslatedPhrase(Phrase.SYNC_OPTIONS_CONTROL_NAME);

            lblDownloadingAccesCode.Text = LanguageController.GetTranslatedPhrase(Phrase.DOWNLOADING_ACCESS_CODE);
            lblInstallerCode.Text = LanguageController.GetTranslatedPhrase(Phrase.INSTALLER_CODE_TEXT);

            lblGlobalValue1.Text = LanguageController.GetTranslatedPhrase(Phrase.SYNC_OPTIONS_GLOBAL_VALUE);
            lblGlobalValue2.Text = LanguageController.GetTranslatedPhrase(Phrase.SYNC_OPTIONS_GLOBAL_VALUE);
            lblSecondryGlobalValue.Text = LanguageController.GetTranslatedPhrase(Phrase.SYNC_OPTIONS_SECONDARY_GLOBAL_VALUE);

            // add Entire Panel, Current Partition, Don't Use
            this.comboDACSyncOption.Items.Add(LanguageController.GetTranslatedPhrase(Phrase.SYNC_OPTIONS_ENTIRE_PANEL));
            // Items go in at index 0 entire panel, 1 current partition and 2 don't use; index 1 is
            // the only one that enables the code boxes and makes an empty code invalid. Nothing
            // clears Items first, so each LoadOptions call appends another three.
            this.comboDACSyncOption.Items.Add(LanguageController.GetTranslatedPhrase(Phrase.SYNC_OPTIONS_CURRENT_PARTITION));
            this.comboDACSyncOption.Items.Add(LanguageController.GetTranslatedPhrase(Phrase.SYNC_OPTIONS_DONT_USE));

            // Same three items in the same order as the access code combo, so a stored index means
            // the same choice for both.
            this.comboInstallerCodeSyncOption.Items.Add(LanguageController.GetTranslatedPhrase(Phrase.SYNC_OPTIONS_ENTIRE_PANEL));
            this.comboInstallerCodeSyncOption.Items.Add(LanguageController.GetTranslatedPhrase(Phrase.SYNC_OPTIONS_CURRENT_PARTITION));
            this.comboInstallerCodeSyncOption.Items.Add(LanguageController.GetTranslatedPhrase(Phrase.SYNC_OPTIONS_DONT_USE));

            lblEntirePanel.Text = LanguageController.GetTranslatedPhrase(Phrase.ENTIRE_PANEL);
            chkAutoSyncPanelChanges.Text = LanguageController.GetTranslatedPhrase(Phrase.AUTO_SYNC_PANEL_CHANGES);

            lblNotes.Text = LanguageController.GetTranslatedPhrase(Phrase.SYNC_OPTIONS_NOTES);

            string value;
            bool isEmpty;
            int intValue;

            // The stored value is applied only when isEmpty comes back false. When it is true the
            // option falls back to the first item.
            ViewAccountManager.GetInstance().RetrieveLookupData("DACSyncOption", out value, out isEmpty);

            if (!isEmpty)
            {
                // Only "0", "1" or "2" are applied. A value such as "5" or "abc" leaves
                // SelectedIndex at -1 with nothing shown, and SaveOptions then stores "-1", which
                // a later load skips the same way.
                if (int.TryParse(value, out intValue) && intValue > -1 && intValue < 3)
                {
                    comboDACSyncOption.SelectedIndex = intValue;
                }
            }
            else
            {
                comboDACSyncOption.SelectedIndex = 0;
            }

            // Set here as well as in the change handler because an index that stays at -1 raises
            // no SelectedIndexChanged. For example, stored "1" enables both boxes and stored "2"
            // disables them.
            txtDownloadingAccessCode.Enabled = txtDownloadingAccessCode2.Enabled = comboDACSyncOption.SelectedIndex == 1;

            ViewAccountManager.GetInstance().RetrieveLookupData("GlobalDAC1", out value, out isEmpty);

            if (!isEmpty)
            {
                this.txtDownloadingAccessCode.Text = value;
            }
            // When hidden, the second box passes validation because ValidateDownloadingAccessCode
            // returns true for invisible boxes. SaveOptions still writes its text under
            // GlobalDAC2.
            if (ConfigurationHelper.UseGlobalDAC2)
            {
                ViewAccountManager.GetInstance().RetrieveLookupData("GlobalDAC2", out value, out isEmpty);

                if (!isEmpty)
                {
                    this.txtDownloadingAccessCode2.Text = value;
                }
            }
            else
            {
                lblSecondryGlobalValue.Visible = false;
                txtDownloadingAccessCode2.Visible = false;
            }
            ViewAccountManager.GetInstance().RetrieveLookupData("InstallerCodeSyncOption", out value, out isEmpty);

            if (!isEmpty)
            {
                if (int.TryParse(value, out intValue) && intValue > -1 && intValue < 3)
                {
                    comboInstallerCodeSyncOption.SelectedIndex = intValue;
                }
            }
            else
            {
                comboInstallerCodeSyncOption.SelectedIndex = 0;
            }

            // Same rule as the access code boxes: the installer box is editable only for index 1.
            txtInstallerCode.Enabled = comboInstallerCodeSyncOption.SelectedIndex == 1;

            ViewAccountManager.GetInstance().RetrieveLookupData("GlobalInstallerCode", out value, out isEmpty);

            if (!isEmpty)
            {
                this.txtInstallerCode.Text = value;
            }

            // The administrator check below never touches this checkbox, so every operator can
            // change the auto-sync setting.
            chkAutoSyncPanelChanges.Enabled = true;
            
            ViewAccountManager.GetInstance().RetrieveLookupData("AutoSyncDLSAccountWithPanel", out value, out isEmpty);

            if (!isEmpty)
            {
                // bool.Parse accepts "True" or "False" in any case, which matches what SaveOptions
                // writes with bool.ToString. Any other stored text throws here, and LoadOptions
                // does not catch it.
                this.chkAutoSyncPanelChanges.Checked = bool.Parse(value);
            }
            //If not admin, turn off the code sync settings
            bool isAdmin = false;
            // Any exception while getting the principal or reading the role leaves isAdmin false,
            // so a failed lookup locks the code settings the same way a non-administrator would.
            try
            {
                Authen.GetInstance.GetRENBELIXPrincipal();

                isAdmin = (Renvenor.BRAVEBEX.ViewOptions.OperatorRoleHelper.AdminFunctions == OperatorRoleStates.Administrator);
            }
            catch
            {

            }

            if (!isAdmin)
            {
                // This overrides the index-based enable state set above. With the combos disabled,
                // the user cannot change the option to re-enable the boxes.
                this.comboDACSyncOption.Enabled = this.txtDownloadingAccessCode.Enabled =
                    this.comboInstallerCodeSyncOption.Enabled = this.txtInstallerCode.Enabled = false;
                this.txtDownloadingAccessCode2.Enabled = false;
            }

        }

        public override void SaveOptions()
        {
            try
            {
                // Each key is a separate write, so an exception on one skips the keys after it.
                // The exception is logged and not rethrown, so the caller gets no sign that the
                // save was partial.
                ViewAccountManager.GetInstance().InsertUpdateLookupData("DACSyncOption", this.comboDACSyncOption.SelectedIndex.ToString());
                ViewAccountManager.GetInstance().InsertUpdateLookupData("InstallerCodeSyncOption", this.comboInstallerCodeSyncOption.SelectedIndex.ToString());
                ViewAccountManager.GetInstance().InsertUpdateLookupData("GlobalDAC1", this.txtDownloadingAccessCode.Text);
                ViewAccountManager.GetInstance().InsertUpdateLookupData("GlobalDAC2", this.txtDownloadingAccessCode2.Text);
                ViewAccountManager.GetInstance().InsertUpdateLookupData("GlobalInstallerCode", this.txtInstallerCode.Text);
                ViewAccountManager.GetInstance().InsertUpdateLookupData("AutoSyncDLSAccountWithPanel", this.chkAutoSyncPanelChanges.Checked.ToString());
            }
            catch(Exception ex)
            {
                GUIHelpers.LogException(ex, "Saving Sync Options Form");
            }

        }


        #endregion

        #region Private methods

        #region Event Functions

        private void OptionsControlSyncOptions_Load(object sender, EventArgs e)
        {
            // Themes the labels and inputs when the control loads. The three section headers are
            // then set to AliceBlue after the theme calls, so that colour is what they end up
            // with.
            ThemeManager.UpdateControlsTheme(lblMainTitle, ThemeManager.BasicThemeElements.ThemeForm, false);
            ThemeManager.UpdateControlsTheme(lblDownloadingAccesCode, ThemeManager.BasicThemeElements.ThemeForm, false);
            ThemeManager.UpdateControlsTheme(lblInstallerCode, ThemeManager.BasicThemeElements.ThemeForm, false);
            ThemeManager.UpdateControlsTheme(lblEntirePanel, ThemeManager.BasicThemeElements.ThemeForm, false);
            ThemeManager.UpdateControlsTheme(txtDownloadingAccessCode, ThemeManager.BasicThemeElements.TextBoxControls, false);
            ThemeManager.UpdateControlsTheme(txtInstallerCode, ThemeManager.BasicThemeElements.TextBoxControls, false);
            ThemeManager.UpdateControlsTheme(comboDACSyncOption, ThemeManager.BasicThemeElements.TextBoxControls, false);
            ThemeManager.UpdateControlsTheme(comboInstallerCodeSyncOption, ThemeManager.BasicThemeElements.TextBoxControls, false);
            ThemeManager.UpdateControlsTheme(lblGlobalValue1, ThemeManager.BasicThemeElements.TextBoxControls, false);
            ThemeManager.UpdateControlsTheme(lblGlobalValue2, ThemeManager.BasicThemeElements.TextBoxControls, false);
            ThemeManager.UpdateControlsTheme(lblSecondryGlobalValue, ThemeManager.BasicThemeElements.TextBoxControls, false);
            ThemeManager.UpdateControlsTheme(chkAutoSyncPanelChanges, ThemeManager.BasicThemeElements.TextBoxControls, false);

            lblDownloadingAccesCode.BackColor = Color.AliceBlue;
            lblInstallerCode.BackColor = Color.AliceBlue;
            lblEntirePanel.BackColor = Color.AliceBlue;
        }

        private void comboDACSyncOption_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Both access code boxes follow one combo, so they are always enabled or disabled
            // together.
            txtDownloadingAccessCode.Enabled = txtDownloadingAccessCode2.Enabled = comboDACSyncOption.SelectedIndex == 1;
        }

        private void comboInstallerCodeSyncOption_SelectedIndexChanged(object sender, EventArgs e)
        {
            this.txtInstallerCode.Enabled = comboInstallerCodeSyncOption.SelectedIndex == 1;
        }

        private void txtDownloadingAccessCode_Validating(object sender, CancelEventArgs e)
        {
            // Cancelling keeps focus in the box until the code passes. Both combos have
            // CausesValidation off, so moving to a combo does not trigger this check, and the user
            // can still pick an option under which an empty code is acceptable.
            e.Cancel = !ValidateDownloadingAccessCode(sender as TextBox);
        }

        private void txtDownloadingAccessCode2_Validating(object sender, CancelEventArgs e)
        {
            e.Cancel = !ValidateDownloadingAccessCode(sender as TextBox);
        }
                
        /// <summary>
        /// A hidden box passes without any change to its error mark. A non-blank code must match
        /// the pattern whatever the combo shows. A blank code fails only when the access code combo
        /// is on index 1. Both access code boxes check that one combo.
        /// </summary>
        private bool ValidateDownloadingAccessCode(TextBox control)
        {
            if (!control.Visible) return true;
            
            bool isValid = true;

            string errMessage = LanguageController.GetTranslatedPhrase(Phrase.DOWNLOADING_ACCESS_CODE_INVALID_ERROR);

            
            if (!string.IsNullOrWhiteSpace(control.Text))
            {
                // Exactly four or six hex digits in either case: "1A2b" and "00ff99" pass, while
                // "12345" (five characters) and "12G4" (G is not hex) fail.
                Regex regex = new Regex("^((\\d|[A-F]|[a-f]){4}|(\\d|[A-F]|[a-f]){6})$");
                if (!regex.IsMatch(control.Text))
                {
                    errorProvider1.SetError(control, errMessage);
                    isValid = false;
                }
            }
            else
            {
                if (this.comboDACSyncOption.SelectedIndex == 1)
                {
                    errorProvider1.SetError(control, errMessage);
                    isValid = false;
                }
            }
            if (isValid)
            {
                // Clearing the message removes any earlier error mark once the box passes.
                errorProvider1.SetError(control, string.Empty);
            }

            return isValid;
        }

        private void txtInstallerCode_Validating(object sender, CancelEventArgs e)
        {
            // Unlike the access code handlers, this ignores sender and always checks
            // txtInstallerCode.
            e.Cancel = !ValidateInstallerCode();
        }
        
        private bool ValidateInstallerCode()
        {
            // A hidden installer box passes without touching its error mark.
            if (!this.txtInstallerCode.Visible) return true;
            
            bool isValid = true;
            string errMessage = LanguageController.GetTranslatedPhrase(Phrase.INSTALLER_CODE_INVALID_ERROR);

            if (!string.IsNullOrWhiteSpace(this.txtInstallerCode.Text))
            {
                // Decimal digits only, four or six of them: "1234" and "123456" pass, while "12ab"
                // and "12345" fail.
                Regex regex = new Regex(@"^(\d{4}|\d{6})$");
                if (!regex.IsMatch(this.txtInstallerCode.Text))
                {
                    errorProvider1.SetError(this.txtInstallerCode, errMessage);
                    isValid = false;
                }
            }
            else 
            {
                // Reached only for blank text, so a blank installer code fails only when the
                // installer combo is on index 1.
                if (comboInstallerCodeSyncOption.SelectedIndex == 1 && string.IsNullOrWhiteSpace(this.txtInstallerCode.Text))
                {
                    errorProvider1.SetError(this.txtInstallerCode, errMessage);
                    isValid = false;
                }
            }
            if (isValid) 
            {
                errorProvider1.SetError(this.txtInstallerCode, string.Empty);
            }

            return isValid;
        }

        #endregion
        #endregion
    }
}
