/*
 * Edits the remote report thresholds and the automatic approval and export settings, all kept as
 * string lookup data under fixed keys that LoadOptions reads and SaveOptions writes back. Values
 * are stored in a bare form and shown in a display form. Numbers gain a "%" or the translated days
 * phrase on load, and lose everything after their leading digits on save. The two On/Off combos
 * store "True" or "False", while the path and comments are stored as typed. LoadOptions must run
 * after InitializeComponent, because the combos are empty until it adds their standard entries and
 * then selects the stored value.
 */
using System;
using System.Windows.Forms;
using System.Linq;
using Renvenor.BRAVEBEX.AppSecurity.Auth;
using Renvenor.BRAVEBEX.Common.GUI;
using Renvenor.BRAVEBEX.ViewOptions;
using Renvenor.BRAVEBEX.ViewOptions.ViewAccounts;
using LanguageController = Renvenor.BRAVEBEX.Translations.LanguageController;
using Phrase = Renvenor.BRAVEBEX.Translations.GPL.Phrase;
using System.ServiceProcess;
using System.Diagnostics;

namespace RENVENOR.BRAVEBEX.RENBELIX.DLSPRONET.GUI.DLSMDIHost
{
	/// <summary>
	/// Options page for the remote diagnostic report settings. LoadOptions fills and selects the
	/// controls from lookup data, SaveOptions writes them back, and the Load handler gates the
	/// export controls on the integration service.
	/// </summary>
	public class OptionsControlRRI : OptionsControlBase
	{
		#region Private Members

        private const int maxCodeLength = 6;

        private System.ComponentModel.IContainer components;
        private Label lblMainTitle;
        private System.Windows.Forms.ErrorProvider errorProvider1;
        /// <summary>
        /// The six threshold combos each pair with a label. Their items are display strings, and
        /// only the leading number of the chosen item is stored.
        /// </summary>
        private System.Windows.Forms.ComboBox cmbBatteryVoltage;
		private Label lblBatteryVoltage;
        private System.Windows.Forms.ComboBox cmbZoneResistence;
		private Label lblZoneResistance;
        private System.Windows.Forms.ComboBox cmbBatteryCurrent;
		private Label lblBatteryCurrent;
        private System.Windows.Forms.ComboBox cmbScheduleFrequncy;
        private Label lblScheduleFrequency;
		private ComboBox cmbArmDisarm;
		private Label lblArmDisarm;
        private ComboBox cmbZoneActivityThreshold;
        private Label lblZoneActivityThreshold;
        /// <summary>
        /// The path and comments boxes are stored verbatim. The autoExport and autoApprove combos
        /// are stored as whether index 1 is selected.
        /// </summary>
        private TextBox xmlExportPath;
        private TextBox automaticComments;
        private ComboBox autoExport;
        private ComboBox autoApprove;
        private Label pathLabel;
        private Label automaticApproveCommentsLabel;
        private Label automaticExportLabel;
        private Label automaticApproveLabel;
        /// <summary>
        /// The Load handler replaces this label's designer text, position and size.
        /// </summary>
        private Label note;
        private Button browse;
        /// <summary>
        /// Shown only when the Load handler finds the integration service not running, or when
        /// checking it throws InvalidOperationException.
        /// </summary>
        private Label xmlPathWarning;

		#endregion

		#region Constructor

		public OptionsControlRRI()
		{
			// This only creates and lays out the controls and wires their handlers. No combo has
			// items until LoadOptions fills it.
			InitializeComponent();
		}

        /// <summary>
        /// This page never blocks saving through this property; the only check is in the Validating
        /// handler.
        /// </summary>
        public override bool IsConfigurationValid => true;

        public override string GetName()
        {
            // The same phrase forms the first part of the page title that LoadOptions builds.
            return LanguageController.GetTranslatedPhrase(Phrase.OptionsControlRRI);
        }

        #endregion

        #region Internal Methods
        /// <summary>
        /// The lists must be filled before the stored values are selected. Each selection step
        /// relies on the entries already being in place, and falls back to index 0.
        /// </summary>
        public override void LoadOptions()
        {
            // These translations replace the English placeholder texts set by the designer.
            lblBatteryCurrent.Text = LanguageController.GetTranslatedPhrase(Renvenor.BRAVEBEX.Translations.GPL.Phrase.RRIBatteryCurrentWarning);
            lblBatteryVoltage.Text = LanguageController.GetTranslatedPhrase(Renvenor.BRAVEBEX.Translations.GPL.Phrase.RRIBatteryVoltageWarning);
            // Gives the translated page name followed by the translated Options word in
            // parentheses.
            lblMainTitle.Text = string.Format("{0} ({1})", LanguageController.GetTranslatedPhrase(Phrase.OptionsControlRRI), LanguageController.GetTranslatedPhrase(Phrase.Options));
            lblScheduleFrequency.Text = LanguageController.GetTranslatedPhrase(Renvenor.BRAVEBEX.Translations.GPL.Phrase.RRIScheduleFrequency);
            lblZoneResistance.Text = LanguageController.GetTranslatedPhrase(Renvenor.BRAVEBEX.Translations.GPL.Phrase.RRIZoneResistanceWarning);
            lblArmDisarm.Text = LanguageController.GetTranslatedPhrase(Renvenor.BRAVEBEX.Translations.GPL.Phrase.ArmDisarmActivityWarning);
            lblZoneActivityThreshold.Text = LanguageController.GetTranslatedPhrase(Renvenor.BRAVEBEX.Translations.GPL.Phrase.PartitionZoneActivityThreshold);
            xmlPathWarning.Text = LanguageController.GetTranslatedPhrase(Renvenor.BRAVEBEX.Translations.GPL.Phrase.XmlPathWarningMessage);

            // Each percentage combo gets ten items: NoAlerts at index 0, then 10% to 90% at
            // indices 1 to 9.
            AddStandardPercentageEntries(cmbBatteryCurrent);
            AddStandardPercentageEntries(cmbBatteryVoltage);
            AddStandardPercentageEntries(cmbZoneResistence);

            // Each days combo gets five items: NoAlerts, then the days phrase for 30, 60, 90 and
            // 180.
            AddStandardDaysEntries(cmbArmDisarm);
            AddStandardDaysEntries(cmbScheduleFrequncy);
            AddStandardDaysEntries(cmbZoneActivityThreshold);

            // OFF is index 0 and ON is index 1. SaveOptions and autoApprove_SelectedIndexChanged
            // both treat index 1 as on.
            autoApprove.Items.Add(LanguageController.GetTranslatedPhrase(Phrase.OFF));
            autoApprove.Items.Add(LanguageController.GetTranslatedPhrase(Phrase.ON));

            // The same index order applies here. Selecting index 1 later in this method fires
            // autoExport_SelectedIndexChanged, which enables the path box.
            autoExport.Items.Add(LanguageController.GetTranslatedPhrase(Phrase.OFF));
            autoExport.Items.Add(LanguageController.GetTranslatedPhrase(Phrase.ON));

            browse.Text = LanguageController.GetTranslatedPhrase(Phrase.Browse);

            // The two out values are overwritten by each RetrieveLookupData call below, so every
            // block reads only its own key.
            ViewAccountManager accMngr = ViewAccountManager.GetInstance();
            string retrievedValue;
            bool isLookupDataEmpty;

            // The stored value is a bare number. It is run through the same GenericNextDays phrase
            // as AddStandardDaysEntries so that Contains can match a standard entry. For example,
            // a stored "60" becomes the same text as the 60-day item.
            accMngr.RetrieveLookupData("RRIScheduleFrequency", out retrievedValue, out isLookupDataEmpty);
            if (!isLookupDataEmpty)
            {
                retrievedValue = string.Format(LanguageController.GetTranslatedPhrase(Phrase.GenericNextDays), retrievedValue);
                // A stored value that is not one of the standard entries is added as an extra item
                // so it can still be selected. A stored "45" shows as a sixth entry instead of
                // being lost.
                if (!cmbScheduleFrequncy.Items.Contains(retrievedValue))
                {
                    cmbScheduleFrequncy.Items.Add(retrievedValue);
                }
                // SelectedItem finds its target in Items by equality. The formatted string must
                // therefore match an entry exactly, translation and spacing included, or the Add
                // above supplies it.
                cmbScheduleFrequncy.SelectedItem = retrievedValue;
            }
            else
            {
                // Index 0 is the NoAlerts entry added first by AddStandardDaysEntries.
                cmbScheduleFrequncy.SelectedIndex = 0;
            }

            // Arm/disarm uses the same days mapping as the schedule frequency. A stored "90"
            // selects the 90-day entry.
            accMngr.RetrieveLookupData("RRIPartitionArmEventThreshold", out retrievedValue, out isLookupDataEmpty);
            if (!isLookupDataEmpty)
            {
                retrievedValue = string.Format(LanguageController.GetTranslatedPhrase(Phrase.GenericNextDays), retrievedValue);
                if (!cmbArmDisarm.Items.Contains(retrievedValue))
                {
                    cmbArmDisarm.Items.Add(retrievedValue);
                }
                cmbArmDisarm.SelectedItem = retrievedValue;
            }
            else
            {
                cmbArmDisarm.SelectedIndex = 0;
            }

            accMngr.RetrieveLookupData("RRIZoneResistanceWarningTolerance", out retrievedValue, out isLookupDataEmpty);
            if (!isLookupDataEmpty)
            {
                // Percent values are stored without the sign. Appending "%" matches the entries
                // from AddStandardPercentageEntries, so "20" selects "20%" and "25" is added as a
                // new "25%" item.
                retrievedValue = retrievedValue + "%";
                if (!cmbZoneResistence.Items.Contains(retrievedValue))
                {
                    cmbZoneResistence.Items.Add(retrievedValue);
                }
                cmbZoneResistence.SelectedItem = retrievedValue;
            }
            else
            {
                // Index 0 is the NoAlerts entry added first by AddStandardPercentageEntries.
                cmbZoneResistence.SelectedIndex = 0;
            }

            // Battery current uses the same percentage mapping. A stored "30" selects "30%".
            accMngr.RetrieveLookupData("RRIBatteryCurrentWarningTolerance", out retrievedValue, out isLookupDataEmpty);
            if (!isLookupDataEmpty)
            {
                retrievedValue = retrievedValue + "%";
                if (!cmbBatteryCurrent.Items.Contains(retrievedValue))
                {
                    cmbBatteryCurrent.Items.Add(retrievedValue);
                }
                cmbBatteryCurrent.SelectedItem = retrievedValue;
            }
            else
            {
                cmbBatteryCurrent.SelectedIndex = 0;
            }

            // Battery voltage follows the same percentage mapping as the two combos above.
            accMngr.RetrieveLookupData("RRIBatteryVoltageWarningTolerance", out retrievedValue, out isLookupDataEmpty);
            if (!isLookupDataEmpty)
            {
                retrievedValue = retrievedValue + "%";
                if (!cmbBatteryVoltage.Items.Contains(retrievedValue))
                {
                    cmbBatteryVoltage.Items.Add(retrievedValue);
                }
                cmbBatteryVoltage.SelectedItem = retrievedValue;
            }
            else
            {
                cmbBatteryVoltage.SelectedIndex = 0;
            }

            // Zone activity uses the days mapping. A stored "180" selects the last standard entry.
            accMngr.RetrieveLookupData("RRIPartitionZoneActivityThreshold", out retrievedValue, out isLookupDataEmpty);
            if (!isLookupDataEmpty)
            {
                retrievedValue = string.Format(LanguageController.GetTranslatedPhrase(Phrase.GenericNextDays), retrievedValue);
                if (!cmbZoneActivityThreshold.Items.Contains(retrievedValue))
                {
                    cmbZoneActivityThreshold.Items.Add(retrievedValue);
                }
                cmbZoneActivityThreshold.SelectedItem = retrievedValue;
            }
            else
            {
                cmbZoneActivityThreshold.SelectedIndex = 0;
            }

            // Setting SelectedIndex here fires autoApprove_SelectedIndexChanged, so the comments
            // box starts disabled unless the stored value reads as true.
            accMngr.RetrieveLookupData("AutomaticRSMapprovalEnabled", out retrievedValue, out isLookupDataEmpty);
            if (isLookupDataEmpty)
            {
                autoApprove.SelectedIndex = 0;
            }
            else
            {
                // SaveOptions writes bool.ToString ("True" or "False"), so the comparison ignores
                // case to read either spelling back.
                autoApprove.SelectedIndex = retrievedValue.Equals("true", StringComparison.InvariantCultureIgnoreCase) ? 1 : 0;
            }

            accMngr.RetrieveLookupData("AutomaticRSMexportEnabled", out retrievedValue, out isLookupDataEmpty);
            if (isLookupDataEmpty)
            {
                autoExport.SelectedIndex = 0;
            }
            else
            {
                autoExport.SelectedIndex = retrievedValue.Equals("true", StringComparison.InvariantCultureIgnoreCase) ? 1 : 0;
            }

            // The path and comments are free text with no display form, so they are shown exactly
            // as stored.
            accMngr.RetrieveLookupData("AutomaticRSMexportPath", out retrievedValue, out isLookupDataEmpty);
            if (isLookupDataEmpty)
            {
                // An absent path shows as an empty box rather than leaving designer text in place.
                xmlExportPath.Text = "";
            }
            else
            {
                xmlExportPath.Text = retrievedValue;
            }

            accMngr.RetrieveLookupData("AutomaticRSMapprovalComments", out retrievedValue, out isLookupDataEmpty);
            if (isLookupDataEmpty)
            {
                automaticComments.Text = "";
            }
            else
            {
                automaticComments.Text = retrievedValue;
            }

            try
            {
                // The principal is fetched before the role check. If either call throws, the empty
                // catch leaves the combos in their current enabled state.
                Authen.GetInstance.GetRENBELIXPrincipal();
                // Any role state other than FulfilsRequirement counts as lacking admin functions.
                bool adminFunctions = OperatorRoleHelper.AdminFunctions == OperatorRoleStates.FulfilsRequirement;

                // Only the threshold and schedule combos are locked for operators without admin
                // functions. Approval, export, path and comments stay editable.
                if (!adminFunctions)
                {
                    cmbBatteryCurrent.Enabled = false;
                    cmbBatteryVoltage.Enabled = false;
                    cmbScheduleFrequncy.Enabled = false;
                    cmbZoneResistence.Enabled = false;
                    cmbZoneActivityThreshold.Enabled = false;
                    cmbArmDisarm.Enabled = false;
                }
            }
            catch 
            {
            }
        }

        /// <summary>
        /// Entry order is relied on elsewhere: index 0 must be NoAlerts because it is the fallback
        /// selection. NoAlerts has no leading digits, so ExtractDecimalDigits saves it as an empty
        /// string.
        /// </summary>
        private static void AddStandardPercentageEntries(ComboBox cmbToBeFilled)
        {
            cmbToBeFilled.Items.Add(LanguageController.GetTranslatedPhrase(Phrase.NoAlerts));
            // These literals have no space before "%". LoadOptions builds its match by appending
            // "%" directly to the stored number, so both sides must keep this form.
            cmbToBeFilled.Items.Add("10%");
            cmbToBeFilled.Items.Add("20%");
            cmbToBeFilled.Items.Add("30%");
            cmbToBeFilled.Items.Add("40%");
            cmbToBeFilled.Items.Add("50%");
            cmbToBeFilled.Items.Add("60%");
            cmbToBeFilled.Items.Add("70%");
            cmbToBeFilled.Items.Add("80%");
            cmbToBeFilled.Items.Add("90%");
        }

        /// <summary>
        /// The same GenericNextDays phrase is used by LoadOptions to rebuild stored values.
        /// Changing the format here without changing it there would stop stored values matching
        /// these entries.
        /// </summary>
        private static void AddStandardDaysEntries(ComboBox cmbToBeFilled)
        {
            cmbToBeFilled.Items.Add(LanguageController.GetTranslatedPhrase(Phrase.NoAlerts));
            string translatedString;
            // The number is passed as a string into the translated format. LoadOptions passes the
            // stored string the same way, so both produce identical text.
            translatedString = string.Format(LanguageController.GetTranslatedPhrase(Phrase.GenericNextDays), "30");
            cmbToBeFilled.Items.Add(translatedString);
            translatedString = string.Format(LanguageController.GetTranslatedPhrase(Phrase.GenericNextDays), "60");
            cmbToBeFilled.Items.Add(translatedString);
            translatedString = string.Format(LanguageController.GetTranslatedPhrase(Phrase.GenericNextDays), "90");
            cmbToBeFilled.Items.Add(translatedString);
            translatedString = string.Format(LanguageController.GetTranslatedPhrase(Phrase.GenericNextDays), "180");
            cmbToBeFilled.Items.Add(translatedString);
        }

		/// <summary>
		/// Writes happen one key at a time. If one throws, it is logged, the keys after it are not
		/// written, and those written before it stay changed.
		/// </summary>
		public override void SaveOptions()
		{
            try
            {
                {
                    // Both locals are reused for every key below. Each pair of assignments
                    // replaces the values from the key before it.
                    string selectedText = string.Empty;
                    string numericValue = string.Empty;

                    ViewAccountManager accMngr = ViewAccountManager.GetInstance();

                    // Items are always added as strings, so the cast reads back the same display
                    // text that LoadOptions built.
                    selectedText = (string)cmbArmDisarm.SelectedItem;
                    // Only the leading number of the displayed text is stored. For example, "30%"
                    // is stored as "30".
                    numericValue = ExtractDecimalDigits(selectedText);
                    accMngr.InsertUpdateLookupData("RRIPartitionArmEventThreshold", numericValue);

                    // A selected "30%" is stored as "30". The NoAlerts entry has no leading
                    // digits, so it is stored as an empty string.
                    selectedText = (string)cmbBatteryCurrent.SelectedItem;
                    numericValue = ExtractDecimalDigits(selectedText);
                    accMngr.InsertUpdateLookupData("RRIBatteryCurrentWarningTolerance", numericValue);

                    selectedText = (string)cmbBatteryVoltage.SelectedItem;
                    numericValue = ExtractDecimalDigits(selectedText);
                    accMngr.InsertUpdateLookupData("RRIBatteryVoltageWarningTolerance", numericValue);

                    // For a days combo, the number is kept only if the translated GenericNextDays
                    // text begins with it. A phrase rendered as "60 ..." stores "60".
                    selectedText = (string)cmbScheduleFrequncy.SelectedItem;
                    numericValue = ExtractDecimalDigits(selectedText);
                    accMngr.InsertUpdateLookupData("RRIScheduleFrequency", numericValue);

                    selectedText = (string)cmbZoneResistence.SelectedItem;
                    numericValue = ExtractDecimalDigits(selectedText);
                    accMngr.InsertUpdateLookupData("RRIZoneResistanceWarningTolerance", numericValue);
                    
                    selectedText = (string)cmbZoneActivityThreshold.SelectedItem;
                    numericValue = ExtractDecimalDigits(selectedText);
                    accMngr.InsertUpdateLookupData("RRIPartitionZoneActivityThreshold", numericValue);

                    // Index 1 is stored as "True". LoadOptions maps "true" back to index 1, so the
                    // two must change together.
                    accMngr.InsertUpdateLookupData("AutomaticRSMapprovalEnabled", (autoApprove.SelectedIndex == 1).ToString());
                    // These keys are written from the selected index, even when the Load handler
                    // has disabled autoExport. The loaded selection is therefore written back
                    // unchanged.
                    accMngr.InsertUpdateLookupData("AutomaticRSMexportEnabled", (autoExport.SelectedIndex == 1).ToString());

                    // The path is saved as typed, even while the box is disabled.
                    accMngr.InsertUpdateLookupData("AutomaticRSMexportPath", xmlExportPath.Text);
                    // The comments are written as typed, even while the box is disabled because
                    // approval is OFF.
                    accMngr.InsertUpdateLookupData("AutomaticRSMapprovalComments", automaticComments.Text);
                }
            }
            catch (Exception ex)
			{
                // The exception is logged and not rethrown, so the caller gets no sign that some
                // keys were left unwritten.
                GUIHelpers.LogException(ex, "Error in Saving RRI Configurations Options Form");
            }
		}

        /// <summary>
        /// The pattern is anchored at the start, so only digits at the very beginning count. "90%"
        /// gives "90", while text whose number comes later, or none, gives an empty string. A
        /// failed match returns an empty string, not null.
        /// </summary>
        private static string ExtractDecimalDigits(string stringToParse)
        {
            string toReturn = string.Empty;
            // In .NET, \d matches any Unicode decimal digit, not just 0 to 9, and + takes the
            // whole leading run. "180 ..." therefore gives "180".
            System.Text.RegularExpressions.Regex regEx = new System.Text.RegularExpressions.Regex(@"^\d+");

            System.Text.RegularExpressions.Match match = regEx.Match(stringToParse);
            if (match.Success)
            {
                toReturn = match.Value;
            }

            return toReturn;
        }

        /// <summary>
        /// The service list is queried afresh on each call. The Load handler and the Validating
        /// handler can therefore see different states if the service starts or stops in between.
        /// </summary>
        private bool IsIntegrationServiceRunning()
        {
            // Mono cannot list services off Windows (GetServices is not implemented), and the
            // Windows service cannot run there.
            if (Environment.OSVersion.Platform == PlatformID.Unix) return false;
            // The service name is lowercased before comparing, so any casing of the installed name
            // matches. A service that is not installed gives null, which counts as not running.
            var integrationService = ServiceController.GetServices().FirstOrDefault(s => s.ServiceName.ToLower() == "dlspro integration service");

            // Any state other than Running, including StartPending, counts as not running.
            return integrationService != null && integrationService.Status.Equals(ServiceControllerStatus.Running);
        }
        #endregion

        #region Event Handlers

        /// <summary>
        /// Runs on the control's Load event, wired in InitializeComponent. It themes labels and
        /// inputs, sets the remaining translated texts and decides whether the export controls can
        /// be edited.
        /// </summary>
        private void OptionsControlRRI_Load(object sender, EventArgs e)
        {
            // The title uses the Title theme element. The labels and export or approval inputs
            // below use NormalContainer.
            ThemeManager.UpdateControlsTheme(this.lblMainTitle, ThemeManager.BasicThemeElements.Title, false);

            ThemeManager.UpdateControlsTheme(this.lblBatteryCurrent, ThemeManager.BasicThemeElements.NormalContainer, false);
            ThemeManager.UpdateControlsTheme(this.lblBatteryVoltage, ThemeManager.BasicThemeElements.NormalContainer, false);
            ThemeManager.UpdateControlsTheme(this.lblScheduleFrequency, ThemeManager.BasicThemeElements.NormalContainer, false);
            ThemeManager.UpdateControlsTheme(this.lblZoneResistance, ThemeManager.BasicThemeElements.NormalContainer, false);
            ThemeManager.UpdateControlsTheme(this.automaticApproveLabel, ThemeManager.BasicThemeElements.NormalContainer, false);
            ThemeManager.UpdateControlsTheme(this.automaticApproveCommentsLabel, ThemeManager.BasicThemeElements.NormalContainer, false);
            ThemeManager.UpdateControlsTheme(this.automaticExportLabel, ThemeManager.BasicThemeElements.NormalContainer, false);
            ThemeManager.UpdateControlsTheme(this.pathLabel, ThemeManager.BasicThemeElements.NormalContainer, false);

            ThemeManager.UpdateControlsTheme(this.autoApprove, ThemeManager.BasicThemeElements.NormalContainer, false);
            ThemeManager.UpdateControlsTheme(this.automaticComments, ThemeManager.BasicThemeElements.NormalContainer, false);
            ThemeManager.UpdateControlsTheme(this.xmlExportPath, ThemeManager.BasicThemeElements.NormalContainer, false);
            ThemeManager.UpdateControlsTheme(this.autoExport, ThemeManager.BasicThemeElements.NormalContainer, false);

            // These four labels get their translated text here, not in LoadOptions.
            this.pathLabel.Text = LanguageController.GetTranslatedPhrase(Phrase.XmlFilePath);
            this.automaticApproveCommentsLabel.Text = LanguageController.GetTranslatedPhrase(Phrase.Comments);
            this.automaticExportLabel.Text = LanguageController.GetTranslatedPhrase(Phrase.ReportXmlExport);
            this.automaticApproveLabel.Text = LanguageController.GetTranslatedPhrase(Phrase.AutomaticReportApproval);

            // This overrides the designer position and size so the note spans the wider area for
            // its two translated lines.
            note.Location = new System.Drawing.Point(32, 449);
            note.Size = new System.Drawing.Size(429, 22);
            // The "\r\n" puts the two phrases on separate lines inside the resized label.
            note.Text = LanguageController.GetTranslatedPhrase(Phrase.ApplyConfigNote) + "\r\n" + LanguageController.GetTranslatedPhrase(Phrase.ToBeReflectedOnNote);

            try
            {
                // Export settings can only be changed here while the integration service runs.
                // Otherwise the controls are disabled and the warning label is shown instead.
                if (!IsIntegrationServiceRunning())
                {
                    // This disables autoExport but keeps its selection. The browse button stays
                    // disabled, since no other code shown enables it again.
                    browse.Enabled = false;
                    xmlExportPath.Enabled = false;
                    autoExport.Enabled = false;
                    xmlPathWarning.Visible = true;
                }
                else
                {
                    browse.Enabled = true;
                    xmlExportPath.Enabled = true;
                    autoExport.Enabled = true;
                    xmlPathWarning.Visible = false;
                }
            }
            catch (InvalidOperationException)
            {
                browse.Enabled = false;
                xmlExportPath.Enabled = false;
                xmlPathWarning.Visible = true;
                autoExport.Enabled = false;
            }
        }

        /// <summary>
        /// Runs on the control's Validating event. It checks the export directory only when export
        /// is switched on and the service is running.
        /// </summary>
        private void OptionsControlRRI_Validating(object sender, System.ComponentModel.CancelEventArgs e)
        {
            // No check is made unless an export item past index 0 is selected. Index 0 or no
            // selection (-1) returns at once.
            if (autoExport.SelectedIndex <= 0)
            {
                return;
            }

            // With the service stopped the path cannot be edited here, so it is not checked.
            if (!IsIntegrationServiceRunning())
            {
                return;
            }

            // Directory.Exists returns false for an empty or malformed path as well as a missing
            // one. Any of these leads to the create prompt.
            if (!System.IO.Directory.Exists(xmlExportPath.Text))
            {
                // The dialog has a timeout argument and DialogResult.Yes as the default. On Yes the
                // directory is created; on No, validation is cancelled and focus returns to the
                // path box.
                if (RENBELIXMessageBox.Show(LanguageController.GetTranslatedPhrase(Phrase.CreateDirectoryQuestion), 
                    MessageBoxButtons.YesNo, 60000, DialogResult.Yes) == DialogResult.Yes)
                {
                    // CreateDirectory also creates any missing parent folders along the path.
                    System.IO.Directory.CreateDirectory(xmlExportPath.Text);
                }
                else
                {
                    // Cancelling stops focus from leaving the control, so the user must fix the
                    // path or choose Yes.
                    e.Cancel = true;
                    xmlExportPath.Focus();
                }
            }
        }

        /// <summary>
        /// This also fires when LoadOptions sets SelectedIndex in code, not only on user changes.
        /// </summary>
        private void autoApprove_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Comments only apply when index 1 is selected.
            automaticApproveCommentsLabel.Enabled = autoApprove.SelectedIndex == 1;
            // An index of 0, or -1 when nothing is selected, disables both the label and the box.
            automaticComments.Enabled = autoApprove.SelectedIndex == 1;
        }

        /// <summary>
        /// This fires for both code-driven and user changes to autoExport.
        /// </summary>
        private void autoExport_SelectedIndexChanged(object sender, EventArgs e)
        {
            // The path box follows the export choice. This can re-enable it after the Load handler
            // disabled it for a stopped service.
            pathLabel.Enabled = autoExport.SelectedIndex == 1;
            // Index 0 or -1 disables the path label and box, so a path cannot be typed while
            // export is off.
            xmlExportPath.Enabled = autoExport.SelectedIndex == 1;
        }

        /// <summary>
        /// Fills the path box from a folder picker. The Validating handler checks the result only
        /// later.
        /// </summary>
        private void browse_Click(object sender, EventArgs e)
        {
            // The dialog opens at the current path. An empty or missing path opens at the dialog's
            // default location.
            using (var folderBrowserDialog = new FolderBrowserDialog { SelectedPath = xmlExportPath.Text })
            {
                // On Cancel the typed path is kept unchanged.
                if (folderBrowserDialog.ShowDialog() == DialogResult.Cancel)
                {
                    return;
                }

                // Only an OK result reaches here. The chosen folder replaces whatever was typed.
                xmlExportPath.Text = folderBrowserDialog.SelectedPath;
            }
        }

        #endregion

        #region Component Designer generated code

        /// <summary>
        /// The components container owns errorProvider1, so disposing it releases the provider as
        /// well.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Designer layout. It wires the Load, Validating, two SelectedIndexChanged and browse
        /// Click handlers. It also sets cmbBatteryCurrent and its label to Visible false, though
        /// LoadOptions and SaveOptions still read and write that key.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.lblMainTitle = new System.Windows.Forms.Label();
            this.errorProvider1 = new System.Windows.Forms.ErrorProvider(this.components);
            this.lblScheduleFrequency = new System.Windows.Forms.Label();
            this.cmbScheduleFrequncy = new System.Windows.Forms.ComboBox();
            this.cmbBatteryCurrent = new System.Windows.Forms.ComboBox();
            this.lblBatteryCurrent = new System.Windows.Forms.Label();
            this.cmbZoneResistence = new System.Windows.Forms.ComboBox();
            this.lblZoneResistance = new System.Windows.Forms.Label();
            this.lblBatteryVoltage = new System.Windows.Forms.Label();
            this.cmbBatteryVoltage = new System.Windows.Forms.ComboBox();
            this.cmbArmDisarm = new System.Windows.Forms.ComboBox();
            this.lblArmDisarm = new System.Windows.Forms.Label();
            this.cmbZoneActivityThreshold = new System.Windows.Forms.ComboBox();
            this.lblZoneActivityThreshold = new System.Windows.Forms.Label();
            this.automaticApproveLabel = new System.Windows.Forms.Label();
            this.autoApprove = new System.Windows.Forms.ComboBox();
            this.automaticApproveCommentsLabel = new System.Windows.Forms.Label();
            this.automaticComments = new System.Windows.Forms.TextBox();
            this.automaticExportLabel = new System.Windows.Forms.Label();
            this.autoExport = new System.Windows.Forms.ComboBox();
            this.pathLabel = new System.Windows.Forms.Label();
            this.xmlExportPath = new System.Windows.Forms.TextBox();
            this.note = new System.Windows.Forms.Label();
            this.browse = new System.Windows.Forms.Button();
            this.xmlPathWarning = new System.Windows.Forms.Label();
            ((System.ComponentModel.ISupportInitialize)(this.errorProvider1)).BeginInit();
            this.SuspendLayout();
            // 
            // lblMainTitle
            // 
            this.lblMainTitle.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.lblMainTitle.AutoSize = true;
            this.lblMainTitle.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblMainTitle.Location = new System.Drawing.Point(3, 0);
            this.lblMainTitle.Name = "lblMainTitle";
            this.lblMainTitle.Size = new System.Drawing.Size(154, 20);
            this.lblMainTitle.TabIndex = 0;
            this.lblMainTitle.Text = "RRI Configuration";
            // 
            // errorProvider1
            // 
            this.errorProvider1.ContainerControl = this;
            // 
            // lblScheduleFrequency
            // 
            this.lblScheduleFrequency.Location = new System.Drawing.Point(4, 43);
            this.lblScheduleFrequency.Name = "lblScheduleFrequency";
            this.lblScheduleFrequency.Size = new System.Drawing.Size(314, 23);
            this.lblScheduleFrequency.TabIndex = 9;
            this.lblScheduleFrequency.Text = "RRI Schedule Frequency";
            // 
            // cmbScheduleFrequncy
            // 
            this.cmbScheduleFrequncy.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbScheduleFrequncy.FormattingEnabled = true;
            this.cmbScheduleFrequncy.Location = new System.Drawing.Point(341, 45);
            this.cmbScheduleFrequncy.Name = "cmbScheduleFrequncy";
            this.cmbScheduleFrequncy.Size = new System.Drawing.Size(121, 21);
            this.cmbScheduleFrequncy.TabIndex = 12;
            // 
            // cmbBatteryCurrent
            // 
            this.cmbBatteryCurrent.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbBatteryCurrent.FormattingEnabled = true;
            this.cmbBatteryCurrent.Location = new System.Drawing.Point(341, 183);
            this.cmbBatteryCurrent.Name = "cmbBatteryCurrent";
            this.cmbBatteryCurrent.Size = new System.Drawing.Size(121, 21);
            this.cmbBatteryCurrent.TabIndex = 14;
            this.cmbBatteryCurrent.Visible = false;
            // 
            // lblBatteryCurrent
            // 
            this.lblBatteryCurrent.Location = new System.Drawing.Point(3, 185);
            this.lblBatteryCurrent.Name = "lblBatteryCurrent";
            this.lblBatteryCurrent.Size = new System.Drawing.Size(314, 23);
            this.lblBatteryCurrent.TabIndex = 13;
            this.lblBatteryCurrent.Text = "RRI Report Battery Current Warning";
            this.lblBatteryCurrent.Visible = false;
            // 
            // cmbZoneResistence
            // 
            this.cmbZoneResistence.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbZoneResistence.FormattingEnabled = true;
            this.cmbZoneResistence.Location = new System.Drawing.Point(341, 127);
            this.cmbZoneResistence.Name = "cmbZoneResistence";
            this.cmbZoneResistence.Size = new System.Drawing.Size(121, 21);
            this.cmbZoneResistence.TabIndex = 16;
            // 
            // lblZoneResistance
            // 
            this.lblZoneResistance.Location = new System.Drawing.Point(4, 125);
            this.lblZoneResistance.Name = "lblZoneResistance";
            this.lblZoneResistance.Size = new System.Drawing.Size(314, 23);
            this.lblZoneResistance.TabIndex = 15;
            this.lblZoneResistance.Text = "RRI Report Zone Resistance Warning";
            // 
            // lblBatteryVoltage
            // 
            this.lblBatteryVoltage.Location = new System.Drawing.Point(4, 154);
            this.lblBatteryVoltage.Name = "lblBatteryVoltage";
            this.lblBatteryVoltage.Size = new System.Drawing.Size(314, 22);
            this.lblBatteryVoltage.TabIndex = 17;
            this.lblBatteryVoltage.Text = "RRI Report Battery Voltage Warning";
            // 
            // cmbBatteryVoltage
            // 
            this.cmbBatteryVoltage.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbBatteryVoltage.FormattingEnabled = true;
            this.cmbBatteryVoltage.Location = new System.Drawing.Point(341, 154);
            this.cmbBatteryVoltage.Name = "cmbBatteryVoltage";
            this.cmbBatteryVoltage.Size = new System.Drawing.Size(121, 21);
            this.cmbBatteryVoltage.TabIndex = 18;
            // 
            // cmbArmDisarm
            // 
            this.cmbArmDisarm.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbArmDisarm.FormattingEnabled = true;
            this.cmbArmDisarm.Location = new System.Drawing.Point(341, 72);
            this.cmbArmDisarm.Name = "cmbArmDisarm";
            this.cmbArmDisarm.Size = new System.Drawing.Size(121, 21);
            this.cmbArmDisarm.TabIndex = 20;
            // 
            // lblArmDisarm
            // 
            this.lblArmDisarm.Location = new System.Drawing.Point(4, 70);
            this.lblArmDisarm.Name = "lblArmDisarm";
            this.lblArmDisarm.Size = new System.Drawing.Size(314, 23);
            this.lblArmDisarm.TabIndex = 19;
            this.lblArmDisarm.Text = "RRI Report Arm/Disarm Activity Warning";
            // 
            // cmbZoneActivityThreshold
            // 
            this.cmbZoneActivityThreshold.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbZoneActivityThreshold.FormattingEnabled = true;
            this.cmbZoneActivityThreshold.Location = new System.Drawing.Point(340, 99);
            this.cmbZoneActivityThreshold.Name = "cmbZoneActivityThreshold";
            this.cmbZoneActivityThreshold.Size = new System.Drawing.Size(121, 21);
            this.cmbZoneActivityThreshold.TabIndex = 22;
            // 
            // lblZoneActivityThreshold
            // 
            this.lblZoneActivityThreshold.Location = new System.Drawing.Point(4, 98);
            this.lblZoneActivityThreshold.Name = "lblZoneActivityThreshold";
            this.lblZoneActivityThreshold.Size = new System.Drawing.Size(314, 22);
            this.lblZoneActivityThreshold.TabIndex = 21;
            this.lblZoneActivityThreshold.Text = "RRI Zone Activity Threshold";
            // 
            // automaticApproveLabel
            // 
            this.automaticApproveLabel.Location = new System.Drawing.Point(3, 251);
            this.automaticApproveLabel.Name = "automaticApproveLabel";
            this.automaticApproveLabel.Size = new System.Drawing.Size(314, 22);
            this.automaticApproveLabel.TabIndex = 17;
            this.automaticApproveLabel.Text = "Automatic Report Approval *";
            // 
            // autoApprove
            // 
            this.autoApprove.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.autoApprove.FormattingEnabled = true;
            this.autoApprove.Location = new System.Drawing.Point(341, 248);
            this.autoApprove.Name = "autoApprove";
            this.autoApprove.Size = new System.Drawing.Size(121, 21);
            this.autoApprove.TabIndex = 18;
            this.autoApprove.SelectedIndexChanged += new System.EventHandler(this.autoApprove_SelectedIndexChanged);
            // 
            // automaticApproveCommentsLabel
            // 
            this.automaticApproveCommentsLabel.Location = new System.Drawing.Point(3, 273);
            this.automaticApproveCommentsLabel.Name = "automaticApproveCommentsLabel";
            this.automaticApproveCommentsLabel.Size = new System.Drawing.Size(314, 22);
            this.automaticApproveCommentsLabel.TabIndex = 17;
            this.automaticApproveCommentsLabel.Text = "Comments";
            // 
            // automaticComments
            // 
            this.automaticComments.Location = new System.Drawing.Point(7, 294);
            this.automaticComments.Multiline = true;
            this.automaticComments.Name = "automaticComments";
            this.automaticComments.Size = new System.Drawing.Size(455, 47);
            this.automaticComments.TabIndex = 23;
            // 
            // automaticExportLabel
            // 
            this.automaticExportLabel.Location = new System.Drawing.Point(3, 350);
            this.automaticExportLabel.Name = "automaticExportLabel";
            this.automaticExportLabel.Size = new System.Drawing.Size(314, 22);
            this.automaticExportLabel.TabIndex = 17;
            this.automaticExportLabel.Text = "Export Report XML *";
            // 
            // autoExport
            // 
            this.autoExport.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.autoExport.FormattingEnabled = true;
            this.autoExport.Location = new System.Drawing.Point(340, 347);
            this.autoExport.Name = "autoExport";
            this.autoExport.Size = new System.Drawing.Size(121, 21);
            this.autoExport.TabIndex = 18;
            this.autoExport.SelectedIndexChanged += new System.EventHandler(this.autoExport_SelectedIndexChanged);
            // 
            // pathLabel
            // 
            this.pathLabel.Location = new System.Drawing.Point(4, 372);
            this.pathLabel.Name = "pathLabel";
            this.pathLabel.Size = new System.Drawing.Size(314, 22);
            this.pathLabel.TabIndex = 17;
            this.pathLabel.Text = "XML file path";
            // 
            // xmlExportPath
            // 
            this.xmlExportPath.Location = new System.Drawing.Point(7, 397);
            this.xmlExportPath.Name = "xmlExportPath";
            this.xmlExportPath.Size = new System.Drawing.Size(455, 20);
            this.xmlExportPath.TabIndex = 23;
            // 
            // note
            // 
            this.note.Location = new System.Drawing.Point(232, 449);
            this.note.Name = "note";
            this.note.Size = new System.Drawing.Size(229, 22);
            this.note.TabIndex = 17;
            this.note.Text = "* if all tests pass";
            this.note.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // browse
            // 
            this.browse.Location = new System.Drawing.Point(386, 423);
            this.browse.Name = "browse";
            this.browse.Size = new System.Drawing.Size(75, 23);
            this.browse.TabIndex = 24;
            this.browse.Text = "browse";
            this.browse.UseVisualStyleBackColor = true;
            this.browse.Click += new System.EventHandler(this.browse_Click);
            // 
            // xmlPathWarning
            // 
            this.xmlPathWarning.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.xmlPathWarning.Location = new System.Drawing.Point(4, 420);
            this.xmlPathWarning.Name = "xmlPathWarning";
            this.xmlPathWarning.Size = new System.Drawing.Size(376, 22);
            this.xmlPathWarning.TabIndex = 17;
            this.xmlPathWarning.Text = "The XML path can only be set from the server";
            this.xmlPathWarning.Visible = false;
            // 
            // OptionsControlRRI
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.BackColor = System.Drawing.Color.White;
            this.Controls.Add(this.browse);
            this.Controls.Add(this.xmlExportPath);
            this.Controls.Add(this.automaticComments);
            this.Controls.Add(this.cmbZoneActivityThreshold);
            this.Controls.Add(this.lblZoneActivityThreshold);
            this.Controls.Add(this.cmbArmDisarm);
            this.Controls.Add(this.lblArmDisarm);
            this.Controls.Add(this.autoExport);
            this.Controls.Add(this.autoApprove);
            this.Controls.Add(this.cmbBatteryVoltage);
            this.Controls.Add(this.xmlPathWarning);
            this.Controls.Add(this.note);
            this.Controls.Add(this.pathLabel);
            this.Controls.Add(this.automaticApproveCommentsLabel);
            this.Controls.Add(this.automaticExportLabel);
            this.Controls.Add(this.automaticApproveLabel);
            this.Controls.Add(this.lblBatteryVoltage);
            this.Controls.Add(this.cmbZoneResistence);
            this.Controls.Add(this.lblZoneResistance);
            this.Controls.Add(this.cmbBatteryCurrent);
            this.Controls.Add(this.lblBatteryCurrent);
            this.Controls.Add(this.cmbScheduleFrequncy);
            this.Controls.Add(this.lblScheduleFrequency);
            this.Controls.Add(this.lblMainTitle);
            this.Name = "OptionsControlRRI";
            this.Size = new System.Drawing.Size(504, 491);
            this.Load += new System.EventHandler(this.OptionsControlRRI_Load);
            this.Validating += new System.ComponentModel.CancelEventHandler(this.OptionsControlRRI_Validating);
            ((System.ComponentModel.ISupportInitialize)(this.errorProvider1)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion
    }
}
