/*
 * Shows an open account as a form. The constructor lists the account's panels, applies the stored
 * section-number preference and selects the first panel, which fills the options list through the
 * selection event. ShowOptions rebuilds that list and turns option groups into ListView groups.
 * ShowOption lets other code jump to a panel and option, and OnLoad and OnFormClosed mark the
 * account open and closed with ViewAccountManager for the life of the form.
 */
using System;
using System.Windows.Forms;
using Renvenor.BRAVEBEX.AppSecurity.Auth;
using Renvenor.BRAVEBEX.Common;
using Renvenor.BRAVEBEX.Common.GUI;
using Renvenor.BRAVEBEX.Translations;
using Renvenor.BRAVEBEX.ViewOptions;
using Renvenor.BRAVEBEX.ViewOptions.ViewAccounts;
using static Renvenor.BRAVEBEX.Translations.GPL;

namespace Renvenor.BRAVEBEX.RENBELIX.DLSPRONET
{
    /// <summary>
    /// An open account: its panels on the left and, for the panel picked, its options with their
    /// values and section numbers. The account counts as open while the form is.
    /// </summary>
    public class Account : RENBELIXBaseForm
    {
        internal readonly ListBox panels = new ListBox();
        internal readonly ListView options = new ListView();
        private readonly ColumnHeader sectionColumn;

        public Account(ViewAccount account)
        {
            ViewAccount = account;
            Text = account.AccountName;
            panels.Dock = DockStyle.Left;
            panels.Width = 180;
            panels.DisplayMember = "Device";
            // Every selection change rebuilds the options list, so setting SelectedIndex below
            // fills it for the first time.
            panels.SelectedIndexChanged += delegate { ShowOptions(); };
            options.Dock = DockStyle.Fill;
            options.View = View.Details;
            options.FullRowSelect = true;
            options.Columns.Add(LanguageController.GetTranslatedPhrase(Phrase.OptionColumn), 260);
            options.Columns.Add(LanguageController.GetTranslatedPhrase(Phrase.ValueColumn), 120);
            // The column is kept in a field so UpdateSectionNumbersVisible can remove it and add
            // the same header back.
            sectionColumn = options.Columns.Add(LanguageController.GetTranslatedPhrase(Phrase.SectionColumn), 120);
            // Docked controls are laid out from the last added to the first, so the Left-docked
            // panel list takes its strip before the options list fills what remains.
            Controls.Add(options);
            Controls.Add(panels);
            foreach (ViewAccountDevice device in account.AccountDevices)
            {
                panels.Items.Add(device);
            }
            // An operator's stored value wins over the machine-wide one; with neither stored the
            // result is null and the column stays visible.
            object visible = Preference.Get("sectionNumbersVisible", typeof(bool), Authen.GetInstance.LocalUserIdentity);
            UpdateSectionNumbersVisible(visible == null || (bool)visible);
            if (panels.Items.Count > 0)
            {
                panels.SelectedIndex = 0;
            }
        }

        public ViewAccount ViewAccount { get; private set; }

        /// <summary>
        /// Shows or hides the section numbers column.
        /// </summary>
        public void UpdateSectionNumbersVisible(bool visible)
        {
            if (!visible)
            {
                options.Columns.Remove(sectionColumn);
            }
            else if (!options.Columns.Contains(sectionColumn))
            {
                // Added at the end, where it was created, so the columns stay Option, Value,
                // Section; the Contains check keeps repeated calls from adding it twice.
                options.Columns.Add(sectionColumn);
            }
        }

        /// <summary>
        /// Picks the account's panel of the same type as the one given and selects the option
        /// given on it; null leaves the selection as it is.
        /// </summary>
        internal void ShowOption(ViewAccountDevice device, ViewOption option)
        {
            if (device != null)
            {
                // Matching on the definition file name lets a device from another account select
                // this account's panel of the same type; a changed selection rebuilds the list
                // before the loop below.
                panels.SelectedItem = ViewAccount.AccountDevices.Find(d => d == device || d.Device.FileName == device.Device.FileName);
            }
            foreach (ListViewItem item in options.Items)
            {
                // Options are matched by OptionID, which compares GUIDs; with option null every
                // item ends up unselected.
                item.Selected = option != null && ((ViewOption)item.Tag).OptionID.Equals(option.OptionID);
            }
        }

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            ViewAccountManager.GetInstance().SetAccountOpen(ViewAccount.AccountID, true);
        }

        protected override void OnFormClosed(FormClosedEventArgs e)
        {
            ViewAccountManager.GetInstance().SetAccountOpen(ViewAccount.AccountID, false);
            base.OnFormClosed(e);
        }

        private void ShowOptions()
        {
            options.BeginUpdate();
            options.Items.Clear();
            options.Groups.Clear();
            ViewAccountDevice device = (ViewAccountDevice)panels.SelectedItem;
            ViewOptionGroup group = null;
            foreach (ViewOption option in device == null ? new ViewOption[0] : device.ViewDevice.GetViewOptions())
            {
                string name = option.GetLongPhrase(LanguageController.currentLanguage);
                if (option is ViewOptionGroup)
                {
                    group = (ViewOptionGroup)option;
                    options.Groups.Add(name, name);
                    continue;
                }
                // SectionInfo is used as a format string with '-' for {0} and '&' for {1}, so a
                // pattern like 1{0}2 shows as 1-2.
                ListViewItem item = new ListViewItem(new[] { name, option.GetCurrentValueAsString(LanguageController.currentLanguage), string.Format(option.SectionInfo, '-', '&') });
                item.Tag = option;
                // The group added last is the one for the current ViewOptionGroup; an option it
                // does not contain stays ungrouped.
                item.Group = group != null && group.Options.Contains(option) ? options.Groups[options.Groups.Count - 1] : null;
                options.Items.Add(item);
            }
            options.EndUpdate();
        }
    }
}
