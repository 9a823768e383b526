/*
 * Adds the main window's developer checks, its tool windows and several menu commands. A
 * device-link check groups the supported devices by type, compares the child devices each one can
 * link, and shows the result as text in a modal window. A market-defaults comparison loads a
 * baseline vin file and the matching vin files in the same folder, lists the option values that
 * differ, and saves the list as XML. The tool windows are single instances kept in form fields,
 * and their open flags and window positions are stored as per-user preferences so LoadToolWindows
 * can reopen them. Two role checks decide whether the database-backup and routing-editor menu
 * items are shown.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Configuration;
using System.Data;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.ServiceProcess;
using System.Text;
using System.Windows.Forms;
using DevComponents.DotNetBar;
using Renvenor.BRAVEBEX.AppSecurity;
using Renvenor.BRAVEBEX.AppSecurity.Auth;
using Renvenor.BRAVEBEX.AppSecurity.SecurityEntities;
using Renvenor.BRAVEBEX.Common;
using Renvenor.BRAVEBEX.Common.GUI;
using Renvenor.BRAVEBEX.Options;
using Renvenor.BRAVEBEX.Translations;
using static Renvenor.BRAVEBEX.Translations.GPL;
using Renvenor.BRAVEBEX.UserManagerInterface;
using Renvenor.BRAVEBEX.ViewOptions;
using System.Data.SqlClient;
using Renvenor.BRAVEBEX.RENBELIX.DLSPRONET.GUI.BatchProgramming;
using Renvenor.BRAVEBEX.RENBELIX.DLSPRONET.GUI.StartPage;
using Renvenor.BRAVEBEX.Communications;
using Renvenor.BRAVEBEX.RENBELIX.DLSPRONET.GUI.UserManagerGUI.UserManagerGUI;
using Renvenor.BRAVEBEX.RENBELIX.RENBELIXProNET.GUI.StartPageDashboard;
using Renvenor.BRAVEBEX.RENBELIX.DLSPRONET.GUI.AdminTool;
using System.Drawing.Printing;
using Microsoft.Win32;
using Renvenor.BRAVEBEX.Devices;
using Renvenor.BRAVEBEX.RENBELIX.DLSPRONET.OpsLog;
using System.Text.RegularExpressions;
using ViewAccounts = Renvenor.BRAVEBEX.ViewOptions.ViewAccounts;
using StartPagePanels = Renvenor.BRAVEBEX.RENBELIX.DLSProNet.Plugins.StartPagePanels;

namespace RENVENOR.BRAVEBEX.RENBELIX.DLSPRONET.GUI.DLSMDIHost 
{
	public partial class frmMain : Renvenor.BRAVEBEX.Common.GUI.RENBELIXBaseForm
    {
        /// <summary>
        /// Builds a map from each supported device to the child devices it can link, then compares
        /// every device with each device of the same DeviceType. Children are matched on
        /// DeviceType, DeviceVersion and DeviceVariant together. For example, if d has children A
        /// v1 and B v2 and sim has A v1 and C v1, then B v2 is listed as added to d and C v1 as
        /// missing from d.
        /// </summary>
        private void CheckDeviceLinks()
        {
            DeviceManager dm = new DeviceManager();
            List<Device> devices = dm.GetSupportedDevices();
            Dictionary<Device, List<Device>> deviceMap = new Dictionary<Device, List<Device>>();
            // Devices whose child list is null or empty are collected here; only devices in
            // deviceMap appear in the report.
            List<Device> noChildren = new List<Device>();

            foreach (Device device in devices)
            {
                ArrayList ar = dm.GetLinkableChildDevices(device);
                if (ar==null || ar.Count ==0)
                {
                    noChildren.Add(device);
                } else
                {
                    // The ContainsKey guard stops Add from throwing if GetSupportedDevices returns
                    // the same device key twice; that device's children are then appended to one
                    // list.
                    if (!deviceMap.ContainsKey(device))
                    {
                        deviceMap.Add(device, new List<Device>());
                    }
                    foreach(Device child in ar)
                    {
                        deviceMap[device].Add(child);
                    }
                }

            }
            StringBuilder sb = new StringBuilder();
            // Holds the DeviceType values whose child list has already been printed, so each
            // type's list appears once, under the first device of that type.
            List<string> processed = new List<string>();
            foreach(Device d in deviceMap.Keys)
            {
                if (!processed.Contains(d.DeviceType))
                {
                    processed.Add(d.DeviceType);
                    sb.AppendLine(string.Format("Children for {0}", d.DeviceType));
                    foreach(Device child in deviceMap[d])
                    {
                        sb.AppendLine(string.Format("\t{0}",child.ToString()));
                    }
                }
                sb.AppendLine(string.Format("Testing {0}:",d.ToString()));
                // The comparison set includes d itself, and comparing d with itself adds no lines
                // because both lists are identical.
                IEnumerable<Device> sims = deviceMap.Keys.Where(simDev => simDev.DeviceType == d.DeviceType);
                foreach(Device sim in sims)
                {
                    List<Device> leftoverChildren = new List<Device>();
                    List<Device> leftoverSimChildren = new List<Device>();

                    // Looks for children of d that have no match among sim's children.
                    foreach(Device child in deviceMap[d])
                    {
                        if (deviceMap[sim].Find(c => c.DeviceType == child.DeviceType && c.DeviceVersion == child.DeviceVersion && c.DeviceVariant == child.DeviceVariant) == null)
                        {
                            leftoverChildren.Add(child);
                        }
                    }
                    // Looks for children of sim that have no match among d's children.
                    foreach (Device child in deviceMap[sim])
                    {
                        if (deviceMap[d].Find(c => c.DeviceType == child.DeviceType && c.DeviceVersion == child.DeviceVersion && c.DeviceVariant == child.DeviceVariant) == null)
                        {
                            leftoverSimChildren.Add(child);
                        }
                    }
                    if (leftoverChildren.Count > 0)
                    {
                        sb.AppendLine(string.Format("\t{0} has children that {1} does not to {1}", d.ToString(), sim.ToString()));
                        foreach (Device child in leftoverChildren)
                        {
                            sb.AppendLine(string.Format("\t\t{0} added to {1}", child.ToString(), d.ToString()));
                        }
                    }
                    if (leftoverSimChildren.Count > 0)
                    {
                        sb.AppendLine(string.Format("\t{0} Does not have some children that {1} DOES have", d.ToString(),sim.ToString()));
                        foreach (Device child in leftoverSimChildren)
                        {
                            sb.AppendLine(string.Format("\t\t{0} missing to {1}", child.ToString(), d.ToString()));
                        }
                    }

                }
            }
            DisplayReport(sb.ToString());
        }
        /// <summary>
        /// Shows the text in a resizable RichTextBox on a 600 by 800 window, modal to the main
        /// form. The window is cleared and disposed once ShowDialog returns.
        /// </summary>
        private void DisplayReport(string report)
        {
            Form f = new RENBELIXBaseForm();
            RichTextBox rich = new RichTextBox();

            f.Size = new Size(600, 800);
            rich.Dock = DockStyle.Fill;
            f.Controls.Add(rich);
            f.StartPosition = FormStartPosition.CenterParent;
            rich.AppendText(report);
            
            f.ShowDialog(this);

            rich = null;
            f.Controls.Clear();
            f.Dispose();
            f = null;
        }

        private void toolCheckDeviceLinks_Click(object sender, EventArgs e)
        {
            CheckDeviceLinks();
        }

        /// <summary>
        /// Asks for a GUID and reports the OptionID description it stands for. The input is trimmed
        /// before use. Any exception from building the OptionID or reading its Description is
        /// reported as an invalid GUID.
        /// </summary>
        private void optionIDGUIDLookup_Click(object sender, EventArgs e)
        {
            string GUIDStr = "";
            if (frmMain.InputBox("GUID ENtry", "Enter the GUID", ref GUIDStr) == DialogResult.Cancel)
            {
                return; // cancelled so exit
            }
            try
            {
                OptionID option = new OptionID(GUIDStr.Trim());
                MessageBox.Show(string.Format("{0} is OptionID {1}", GUIDStr.Trim(), option.Description));
            } catch
            {
                MessageBox.Show(string.Format("{0} provided is not a valid OptionID GUID", GUIDStr.Trim()));
            }
        }
        /// <summary>
        /// Lets the user pick one vin file whose name contains "_v". The dialog starts in the
        /// Archives folder next to the running assembly. If the dialog is cancelled, FileName stays
        /// an empty string, which CompareMarketDefaults treats as a cancel.
        /// </summary>
        private string GetViewVinFileName(string Title)
        {
            OpenFileDialog dlg = new OpenFileDialog();
            dlg.Title = Title;
            dlg.InitialDirectory = Path.Combine(Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location), "Archives");
            dlg.Multiselect = false;
            dlg.Filter = "Vin Files|*_v*.vin";
            dlg.ShowDialog();
            return dlg.FileName;
        }
        /// <summary>
        /// Compares a baseline vin file with each other vin file in the same folder whose name
        /// matches the baseline's device type and version. Each compared file gets a header row
        /// with both file names, one row per option whose value differs, and a blank separator row.
        /// Options found only in the baseline are not reported, because the loop walks the compared
        /// device's options.
        /// </summary>
        private void CompareMarketDefaults(string baselineFile)
        {
            ViewAccounts.ViewDevice baselineDevice = null;
            ViewAccounts.ViewDevice viewDevice = null;

            if (string.IsNullOrEmpty(baselineFile))
            {
                return; //user canceled
            }
            try
            {
                // If the baseline cannot be loaded, nothing is compared and no report is offered.
                baselineDevice = ViewAccounts.ViewDeviceLoader.LoadDeviceDirect(baselineFile);
            } catch (Exception)
            {
                MessageBox.Show("An error occured trying to load the baseline, please make sure to select a view vin file.");
                return;
            }

            String type = baselineDevice.DeviceType;
            String version = baselineDevice.DeviceVersion;

            DataTable report = new DataTable("Report");
            report.Columns.Add("Option");
            report.Columns.Add("Baseline Value");
            report.Columns.Add("Comparison Value");

            if (new DirectoryInfo(Path.GetDirectoryName(baselineFile)).EnumerateFiles("*.vin", SearchOption.TopDirectoryOnly) != null)
            {
                foreach (FileInfo fileInfo in new DirectoryInfo(Path.GetDirectoryName(baselineFile)).EnumerateFiles("*.vin", SearchOption.TopDirectoryOnly))
                {
                    // The pattern needs the type, then the version, then "vin" in that order
                    // within the name. For example, type ABC and version 2 give
                    // "(ABC).*(2).*(vin)", which matches "ABC_v2.vin" but not "2_ABC.vin".
                    Regex regex = new Regex(string.Format(@"({0}).*({1}).*(vin)", type, version));
                    // The baseline is skipped by comparing full path strings, so it is not
                    // compared with itself.
                    if (!(fileInfo.FullName == baselineFile))
                    {
                        if (regex.IsMatch(fileInfo.Name))
                        {

                            // The please-wait box is opened once, at the first matching file, and
                            // only its text changes for the later files.
                            if (!RENBELIXPleaseWaitController.IsVisible)
                            {
                                RENBELIXPleaseWaitController.ShowPleaseWait(0, "");
                            }
                            RENBELIXPleaseWaitController.UpdateText("Checking " + fileInfo.Name);

                            try
                            {
                                viewDevice = ViewAccounts.ViewDeviceLoader.LoadDeviceDirect(fileInfo.FullName);
                            }
                            catch (Exception)
                            {
                                // A file that cannot be loaded is named in the report and skipped.
                                report.Rows.Add(new object[] { "", Path.GetFileName(baselineDevice.FileName), "Unable to load " + fileInfo.Name });
                                report.Rows.Add(new object[] { "", "", "" });
                                continue;
                            }
                            //add in row for device being compared
                            report.Rows.Add(new object[] { "", Path.GetFileName(baselineDevice.FileName), Path.GetFileName(viewDevice.FileName) });
                            //go through each option from the vin being compared to the baseline
                            foreach (ViewOption viewOption in viewDevice.GetViewOptions())
                            {
                                // Options are paired by OptionID. A null result means the baseline
                                // does not contain this option.
                                ViewOption compareOption = baselineDevice.GetViewOption(viewOption.OptionID);
                                if (compareOption == null)
                                {//New option: add to report and carry on with next option
                                    report.Rows.Add(new object[] { LanguageController.GetTranslatedPhrase(viewOption.LongPhrase, viewOption.GetPhraseArgs()), "Option Not Found", viewOption.GetCurrentValueAsString(LanguageController.currentLanguage) });
                                    continue;
                                }

                                // Values are compared as strings in the current language, so two
                                // values that format to the same text count as equal.
                                if (viewOption.GetCurrentValueAsString(LanguageController.currentLanguage) != compareOption.GetCurrentValueAsString(LanguageController.currentLanguage))
                                {
                                    report.Rows.Add(new object[] { LanguageController.GetTranslatedPhrase(viewOption.LongPhrase, viewOption.GetPhraseArgs()), compareOption.GetCurrentValueAsString(LanguageController.currentLanguage), viewOption.GetCurrentValueAsString(LanguageController.currentLanguage) });
                                }
                            }
                            report.Rows.Add(new object[] { "", "", "" });
                        }

                    }
                }
            }
            try
            {
                // The please-wait box is closed before the save dialog is shown, so it does not
                // stay over the dialog. This also runs when no file matched.
                Renvenor.BRAVEBEX.Common.GUI.RENBELIXPleaseWaitController.ClosePleaseWait();
                SaveFileDialog reportDialog = new SaveFileDialog();
                reportDialog.Title = "Enter report file name";
                reportDialog.DefaultExt = ".xml";
                reportDialog.Filter = "XML files|*.xml";

                // Only a cancelled save dialog skips writing. Any other result writes the table to
                // the chosen file.
                if (reportDialog.ShowDialog() != System.Windows.Forms.DialogResult.Cancel)
                {
                    GUIHelpers.SaveExportedTable(report, reportDialog.FileName);
                }
            } catch (Exception e)
            {
                MessageBox.Show("Unable to save report file: " + e.ToString());
                return;
            }
            
        }

        /// <summary>
        /// Builds a small modal prompt with a label, a text box and translated OK and Cancel
        /// buttons. The text box is written back to value whatever button was used, so callers must
        /// check the returned DialogResult.
        /// </summary>
        private static DialogResult InputBox(string title, string promptText, ref string value)
        {
            Form form = new RENBELIXBaseForm();
            System.Windows.Forms.Label label = new System.Windows.Forms.Label();
            System.Windows.Forms.TextBox textBox = new System.Windows.Forms.TextBox();
            System.Windows.Forms.Button buttonOk = new System.Windows.Forms.Button();
            System.Windows.Forms.Button buttonCancel = new System.Windows.Forms.Button();

            form.Text = title;
            label.Text = promptText;
            textBox.Text = value;
            buttonOk.Text = LanguageController.GetTranslatedPhrase(Phrase.Message_Ok);
            buttonCancel.Text = LanguageController.GetTranslatedPhrase(Phrase.Message_Cancel);

            // Setting DialogResult on each button lets ShowDialog return as soon as that button is
            // clicked, with no click handlers.
            buttonOk.DialogResult = DialogResult.OK;
            buttonCancel.DialogResult = DialogResult.Cancel;

            label.SetBounds(9, 16, 372, 13);
            textBox.SetBounds(12, 36, 372, 20);
            buttonOk.SetBounds(228, 72, 75, 23);
            buttonCancel.SetBounds(309, 72, 75, 23);

            label.AutoSize = true;
            textBox.Anchor |= AnchorStyles.Right;
            buttonOk.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            buttonCancel.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;

            form.ClientSize = new System.Drawing.Size(396, 107);
            form.Controls.AddRange(new Control[] { label, textBox, buttonOk, buttonCancel });
            // The width is set after the controls are added, because the AutoSize label's Right
            // edge is known only then. The width is at least 300: a label ending at 250 gives 300,
            // and one ending at 400 gives 410.
            form.ClientSize = new System.Drawing.Size(Math.Max(300, label.Right + 10), form.ClientSize.Height);
            form.FormBorderStyle = FormBorderStyle.FixedDialog;
            form.StartPosition = FormStartPosition.CenterScreen;
            form.MinimizeBox = false;
            form.MaximizeBox = false;
            // Enter works as OK and Escape as Cancel.
            form.AcceptButton = buttonOk;
            form.CancelButton = buttonCancel;

            DialogResult dialogResult = form.ShowDialog();
            value = textBox.Text;
            form.Dispose();
            return dialogResult;
        }
        /// <summary>
        /// Brings an existing recent-activity window to the front, or creates one. The stored open
        /// flag lets LoadToolWindows reopen it at the next start.
        /// </summary>
        private void recentActivityToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // The IsDisposed check is needed because a closed modeless form is disposed while the
            // field still holds it. Without it, Show would be called on a dead form.
            if (recentActivityForm != null && !recentActivityForm.IsDisposed)
            {
                recentActivityForm.Show();
                recentActivityForm.Focus();
                return;
            }
            recentActivityForm = new RENBELIXBaseForm();
            recentActivityForm.Icon = this.Icon;
            ShowToolsForm(new OperationsLogFormDesigner(), recentActivityForm, "recentActivity", LanguageController.GetTranslatedPhrase(Phrase.RecentActivity_FormCaption));
            Preference.Set("recentActivityFormOpen", true, Authen.GetInstance.LocalUserIdentity);
        }

        /// <summary>
        /// Docks the control in the form, attaches the closing handler and shows the form as a
        /// modeless tool window owned by the main form. The start position is set to Manual before
        /// the stored size and position are applied, so the stored location is used. keyPrefix must
        /// be the same prefix that SaveOpenToolWindows uses for that window.
        /// </summary>
        private void ShowToolsForm(Control control, RENBELIXBaseForm form, String keyPrefix, String formTitle)
        {
            control.Dock = DockStyle.Fill;
            form.Controls.Add(control);
            form.FormBorderStyle = FormBorderStyle.SizableToolWindow;
            form.Text = formTitle;
            form.Icon = Renvenor.BRAVEBEX.Common.ImageFactory.MainFormIcon;
            form.FormClosing += new FormClosingEventHandler(form_FormClosing);
            form.StartPosition = FormStartPosition.Manual;
            form.ShowInTaskbar = false;
            GUIHelpers.GetWindowSizePostitionFromPreferences(form, keyPrefix, Authen.GetInstance.LocalUserIdentity);
            form.Show(this);
        }

        /// <summary>
        /// Saves the closing window's position and clears its open flag. The handler then removes
        /// itself from that form's FormClosing event.
        /// </summary>
        private void form_FormClosing(object sender, FormClosingEventArgs e)
        {
            SaveOpenToolWindows(sender as Form);
            (sender as Form).FormClosing -= form_FormClosing;
        }

        /// <summary>
        /// Same single-instance pattern as the recent-activity window, for the
        /// active-communications view, with the preference key "activeCommsFormOpen".
        /// </summary>
        private void activeCommunicationsToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if (activeCommunicationsForm != null && !activeCommunicationsForm.IsDisposed)
            {
                activeCommunicationsForm.Show();
                activeCommunicationsForm.Focus();
                return;
            }
            activeCommunicationsForm = new RENBELIXBaseForm();
            activeCommunicationsForm.Icon = this.Icon;
            ShowToolsForm(new ActiveCommsDesigner(), activeCommunicationsForm, "activeComms", LanguageController.GetTranslatedPhrase(Phrase.ActiveDevices_Caption));
            Preference.Set("activeCommsFormOpen", true, Authen.GetInstance.LocalUserIdentity);
        }

        /// <summary>
        /// For this window the same name, "openAccountsForm", is used both as the position prefix
        /// and as the open flag key. The control is initialised with the current language before it
        /// is shown.
        /// </summary>
        private void openAccountsToolstripMenuItem_Click(object sender, EventArgs e)
        {
            if (openAccountsForm != null && !openAccountsForm.IsDisposed)
            {
                openAccountsForm.Show();
                openAccountsForm.Focus();
                return;
            }
            openAccountsForm = new RENBELIXBaseForm();
            openAccountsForm.Icon = this.Icon;
            OpenAccountUserControl control = new OpenAccountUserControl();
            control.Init(LanguageController.currentLanguage);
            ShowToolsForm(control, openAccountsForm, "openAccountsForm", LanguageController.GetTranslatedPhrase(Phrase.OpenAccounts_Title));
            Preference.Set("openAccountsForm",true, Authen.GetInstance.LocalUserIdentity);
        }

        /// <summary>
        /// This window and the recycle bin below set no open flag. They are not reopened by
        /// LoadToolWindows, and SaveOpenToolWindows does not store their position.
        /// </summary>
        private void dls2002ImportToolstripMenuItem_Click(object sender, EventArgs e)
        {
            if (dls2002ImportForm != null && !dls2002ImportForm.IsDisposed)
            {
                dls2002ImportForm.Show();
                dls2002ImportForm.Focus();
                return;
            }
            dls2002ImportForm = new RENBELIXBaseForm();
            dls2002ImportForm.Icon = this.Icon;
            ShowToolsForm(new StartPagePanels.AdminTools.RENBELIXImportUtilityWizard(), dls2002ImportForm, "dls2002ImportForm", LanguageController.GetTranslatedPhrase(Phrase.RENBELIX_ImportUtilityWizardFormCaption));
        }

        private void recycleBinToolstripMenuItem_Click(object sender, EventArgs e)
        {
            if (recycleBinForm != null && !recycleBinForm.IsDisposed)
            {
                recycleBinForm.Show();
                recycleBinForm.Focus();
                return;
            }
            recycleBinForm = new RENBELIXBaseForm();
            recycleBinForm.Icon = this.Icon;
            RemoveAccountUserControl control = new RemoveAccountUserControl();
            // The control is initialised with the current language and two flags before it is
            // placed in the tool window.
            control.Init(LanguageController.currentLanguage, false, true);
            ShowToolsForm(control, recycleBinForm, "recycleBinForm", LanguageController.GetTranslatedPhrase(Phrase.RecyleBinAccounts_Title));
        }

        /// <summary>
        /// Same single-instance pattern, for the online-users view, with the preference key
        /// "usersOnlineFormOpen".
        /// </summary>
        private void usersOnlineToolstripMenuItem_Click(object sender, EventArgs e)
        {
            if (usersOnlineForm != null && !usersOnlineForm.IsDisposed)
            {
                usersOnlineForm.Show();
                usersOnlineForm.Focus();
                return;
            }
            usersOnlineForm = new RENBELIXBaseForm();
            usersOnlineForm.Icon = this.Icon;
            ShowToolsForm(new OnlineUserUserControl(), usersOnlineForm, "usersOnline", LanguageController.GetTranslatedPhrase(Phrase.Menu_OnlineUsers));
            Preference.Set("usersOnlineFormOpen", true, Authen.GetInstance.LocalUserIdentity);
        }
        /// <summary>
        /// Reopens, for the local user, each tool window whose open flag is stored as true by
        /// calling its menu handler. The handlers do not use sender or e, so null is passed. A flag
        /// that was never stored comes back null and leaves the window closed. Each window has its
        /// own try block, so one failure is logged and the remaining windows still load.
        /// </summary>
        private void LoadToolWindows()
        {
            object pref;
            try
            {
                pref = Preference.Get("openAccountsForm", typeof(bool), Authen.GetInstance.LocalUserIdentity);
                if (pref != null)
                {
                    if ((bool)pref)
                    {
                        openAccountsToolstripMenuItem_Click(null, null);
                    }
                }
            }
            catch (Exception ex)
            {
                GUIHelpers.LogException(ex, "Loading openAccountsForm tool window");
            }

            try
            {
                pref = Preference.Get("usersOnlineFormOpen", typeof(bool), Authen.GetInstance.LocalUserIdentity);
                if (pref != null)
                {
                    if ((bool)pref)
                    {
                        usersOnlineToolstripMenuItem_Click(null, null);
                    }
                }
            }
            catch (Exception ex)
            {
                GUIHelpers.LogException(ex, "Loading usersonline tool window");
            }

            try
            {
                pref = Preference.Get("activeCommsFormOpen", typeof(bool), Authen.GetInstance.LocalUserIdentity);
                if (pref != null)
                {
                    if ((bool)pref)
                    {
                        activeCommunicationsToolStripMenuItem_Click(null, null);
                    }
                }
            }
            catch (Exception ex)
            {
                GUIHelpers.LogException(ex, "Loading activecomms tool window");
            }

            try
            {
                pref = Preference.Get("recentActivityFormOpen", typeof(bool), Authen.GetInstance.LocalUserIdentity);
                if (pref != null)
                {
                    if ((bool)pref)
                    {
                        recentActivityToolStripMenuItem_Click(null, null);
                    }
                }

            }
            catch (Exception ex)
            {
                GUIHelpers.LogException(ex, "Loading recentactivity tool window");
            }
        }

        /// <summary>
        /// Finds which tool window is closing by comparing references with the form fields. It
        /// stores that window's size and position under the prefix used by ShowToolsForm and sets
        /// its open flag to false. A form that matches no field is ignored.
        /// </summary>
        private void SaveOpenToolWindows(Form closingForm)
        {

            if (closingForm == this.usersOnlineForm)
            {
                GUIHelpers.SetWindowSizePostitionToPreferences(closingForm, "usersOnline", Authen.GetInstance.LocalUserIdentity);
                Preference.Set("usersOnlineFormOpen", false, Authen.GetInstance.LocalUserIdentity);
            }
            else if (closingForm == openAccountsForm)
            {
                GUIHelpers.SetWindowSizePostitionToPreferences(closingForm, "openAccountsForm", Authen.GetInstance.LocalUserIdentity);
                Preference.Set("openAccountsForm", false, Authen.GetInstance.LocalUserIdentity);
            }
            else if (closingForm == activeCommunicationsForm)
            {
                GUIHelpers.SetWindowSizePostitionToPreferences(closingForm, "activeComms", Authen.GetInstance.LocalUserIdentity);
                Preference.Set("activeCommsFormOpen", false, Authen.GetInstance.LocalUserIdentity);
            }
            else if (closingForm == recentActivityForm)
            {
                GUIHelpers.SetWindowSizePostitionToPreferences(closingForm, "recentActivity", Authen.GetInstance.LocalUserIdentity);
                Preference.Set("recentActivityFormOpen", false, Authen.GetInstance.LocalUserIdentity);
            }

        }
        /// <summary>
        /// The options dialog is modal. Quick-launch and toolbar visibility are reapplied after it
        /// closes, so changed settings take effect at once.
        /// </summary>
        private void settingsToolStripMenuItem_Click(object sender, EventArgs e)
        {
            Form optionForm = new OptionsForm();
            optionForm.Icon = this.Icon;
            optionForm.ShowDialog(this);
            ShowOrHideQuickLaunch();
            ShowOrHideToolbar();
        }
        private void bulkProgramming_Click(object sender, EventArgs e)
        {
            // If a wizard whose handle is still created is held in the field, it is focused
            // instead of opening a second one. Since the wizard is shown modally, this mostly
            // guards against re-entry while it is open.
            if (batchProgrammingWizard != null && batchProgrammingWizard.IsHandleCreated)
            {
                batchProgrammingWizard.Focus();
                return;
            }
            try
            {
                batchProgrammingWizard = new BatchProgrammingWizard();
                batchProgrammingWizard.Icon = this.Icon;
                batchProgrammingWizard.ShowDialog();

            }
            catch (Exception ex)
            {
                // Only the exception message is logged; the user sees nothing.
                Log.Error(ex.Message);
            }

        }

        private void statisticsViewToolStripMenuItem_Click(object sender, EventArgs e)
        {

        }

        private void tbtnOptionChangeLog_Click(object sender, EventArgs e)
        {

        }

        private void checkForUpdatesToolStripMenuItem_Click_1(object sender, EventArgs e)
        {
            CheckForUpdateThread(true);
        }

        /// <summary>
        /// Installs driver packs from local files. The file filter depends on the configured
        /// marketing type, and several files can be picked at once.
        /// </summary>
        private void manuallyInstallUpdateToolStripMenuItem_Click(object sender, EventArgs e)
        {
            OpenFileDialog fileDialog = new OpenFileDialog();
            fileDialog.RestoreDirectory = true;
            fileDialog.Multiselect = true;
            if (ConfigurationHelper.MarketingType == MarketingType.Ixdalin)
            {
                fileDialog.Filter = "BOSS Driver Packs (BOSS_*.xml)|BOSS_*.xml";
                fileDialog.DefaultExt = "BOSS_*.xml";
            }
            else
            {
                fileDialog.Filter = "DLS 5 Driver Packs (DLS_5*.xml)|DLS_5*.xml";
                fileDialog.DefaultExt = "DLS_5*.xml";
            }
            fileDialog.Title = this.Text;
            if (fileDialog.ShowDialog() == System.Windows.Forms.DialogResult.Cancel)
            {
                return;
            }
            // The disclaimer names the configured marketing name. It is shown with 60000 and a
            // DialogResult.No argument, and only a Yes answer goes on to the install.
            if (System.Windows.Forms.DialogResult.Yes == RENBELIXMessageBox.Show(LanguageController.GetTranslatedPhrase(Phrase.Message_DriverPackInstallDisclaimer, ConfigurationHelper.MarketingName), System.Windows.Forms.MessageBoxButtons.YesNo, 60000, System.Windows.Forms.DialogResult.No))
            {
                // The main window closes when the install call returns true.
                if(AvailableUpdatesForm.InstallLocalDriverPacks(fileDialog.FileNames, this))
                    this.Close();
            }
        }

        /// <summary>
        /// Starts the feedback program from the application folder only if that file exists, and
        /// keeps the process in feedbackProcess. Launch errors are logged and not shown.
        /// </summary>
        private void sendFeedbackToolStripMenuItem_Click(object sender, EventArgs e)
        {
            try
            {
                if (File.Exists(Path.Combine(Application.StartupPath, "DLSFeedbackStandalone.exe")))
                {
                    feedbackProcess = Process.Start(Path.Combine(Application.StartupPath, "DLSFeedbackStandalone.exe"));
                }
            } catch (Exception ex)
            {
                GUIHelpers.LogException(ex, "Launching feedback");
            }
            
        }

        /// <summary>
        /// Shows the database-backup menu item only if the user has system-maintenance rights and a
        /// SQLite database exists. The AllowSQLiteBackupRestore setting must also be missing or
        /// parse as true. A present value that does not parse makes TryParse write false, which
        /// hides the item. This method only ever makes the item visible, never hides it.
        /// </summary>
        private void ShowSQLiteBackupRestoreMenuItem()
        {
            // The principal is fetched before OperatorRoleHelper is read; its return value is not
            // used here.
            Authen.GetInstance.GetRENBELIXPrincipal();
            bool systemMaintenanceAllowed = OperatorRoleHelper.SystemMaintenance == OperatorRoleStates.Allowed;

            if (systemMaintenanceAllowed)
            {
                if (SQLiteDbExists())
                {
                    bool allowSQLiteAppConfig = true;

                    if (!string.IsNullOrEmpty(ConfigurationManager.AppSettings["AllowSQLiteBackupRestore"]))
                    {
                        bool.TryParse(ConfigurationManager.AppSettings["AllowSQLiteBackupRestore"], out allowSQLiteAppConfig);
                    }

                    if (allowSQLiteAppConfig)
                    {
                        backupDatabaseToolStripMenuItem.Visible = true;
                    }
                }
            }
        }

        /// <summary>
        /// The routing-table menu item is shown only when the user has admin rights and
        /// AllowConfigurationManagerRoutingEditor parses as true. Unlike the backup item, a missing
        /// setting leaves it hidden, because the default is false. The text and visibility are set
        /// on every call, so calling it again can hide the item.
        /// </summary>
        private void ShowConfigurationManagerRoutingEditor()
        {
            bool allowConfigManagerRoutingEditor = false;
            Authen.GetInstance.GetRENBELIXPrincipal();
            bool isAdmin = OperatorRoleHelper.AdminFunctions == OperatorRoleStates.Allowed;

            if (isAdmin)
            {
                if (!string.IsNullOrEmpty(ConfigurationManager.AppSettings["AllowConfigurationManagerRoutingEditor"]))
                {
                    bool.TryParse(ConfigurationManager.AppSettings["AllowConfigurationManagerRoutingEditor"], out allowConfigManagerRoutingEditor);
                }
            }

            this.communicationsRoutingTableToolStripMenuItem.Text = LanguageController.GetTranslatedPhrase(Phrase.MDI_ConfigManagerRouting);
            this.communicationsRoutingTableToolStripMenuItem.Visible = allowConfigManagerRoutingEditor;
        }
    }
}
