using System;
using System.Drawing;
using System.Windows.Forms;
using Renvenor.BRAVEBEX.Common.GUI;
using Renvenor.BRAVEBEX.Translations;
using static Renvenor.BRAVEBEX.Translations.GPL;

namespace RENVENOR.BRAVEBEX.RENBELIX.DLSPRONET.GUI.DLSMDIHost
{
    /// <summary>
    /// Tools > Options: a label on the left for each options page switches the page shown on the
    /// right. A page loads its options the first time it is shown. OK saves every page shown so
    /// far once all of them are valid; Cancel discards the changes.
    /// </summary>
    public class OptionsForm : RENBELIXBaseForm
    {
        private readonly OptionsControlBase[] pages = { new OptionsControlGeneral(), new OptionsControlSync(), new OptionsControlRRI(), new OptionsControlSMS() };
        private readonly OptionsGroupLabel[] labels;
        private readonly Panel pagePanel = new Panel { Dock = DockStyle.Fill, AutoScroll = true };

        public OptionsForm()
        {
            Text = LanguageController.GetTranslatedPhrase(Phrase.Options);
            Size = new Size(720, 600);
            StartPosition = FormStartPosition.CenterParent;
            MinimizeBox = MaximizeBox = ShowInTaskbar = false;

            Button ok = new Button { Text = LanguageController.GetTranslatedPhrase(Phrase.OK) };
            ok.Click += ok_Click;
            // Cancel leaves at once, even while a page holds a value that does not validate.
            Button cancel = new Button { Text = LanguageController.GetTranslatedPhrase(Phrase.Cancel), DialogResult = DialogResult.Cancel, CausesValidation = false };
            FlowLayoutPanel buttons = new FlowLayoutPanel { Dock = DockStyle.Bottom, FlowDirection = FlowDirection.RightToLeft, AutoSize = true };
            buttons.Controls.Add(cancel);
            buttons.Controls.Add(ok);
            AcceptButton = ok;
            CancelButton = cancel;

            Panel groupPanel = new Panel { Dock = DockStyle.Left, Width = 160 };
            labels = new OptionsGroupLabel[pages.Length];
            // The labels dock at the top, so the last one added shows first.
            for (int i = pages.Length - 1; i >= 0; i--)
            {
                labels[i] = new OptionsGroupLabel { Text = pages[i].GetName(), Height = 32, TextAlign = ContentAlignment.MiddleLeft, BackColor = Color.Transparent };
                labels[i].Click += delegate(object sender, EventArgs e) { ShowPage(Array.IndexOf(labels, sender)); };
                groupPanel.Controls.Add(labels[i]);
            }
            Controls.Add(pagePanel);
            Controls.Add(groupPanel);
            Controls.Add(buttons);
            Shown += delegate { ShowPage(0); };
        }

        /// <summary>
        /// Shows the page, loading its options the first time. A page loads while it is shown,
        /// because the pages read back which of their controls are visible.
        /// </summary>
        private void ShowPage(int index)
        {
            OptionsControlBase page = pages[index];
            for (int i = 0; i < pages.Length; i++)
            {
                labels[i].Selected = i == index;
                pages[i].Visible = i == index;
            }
            if (page.Parent == null)
            {
                pagePanel.Controls.Add(page);
                page.LoadOptions();
            }
        }

        /// <summary>
        /// Checks each page shown so far while it is on screen; the first invalid page stays shown
        /// and nothing is saved. Otherwise every one of them is saved and the form closes.
        /// </summary>
        private void ok_Click(object sender, EventArgs e)
        {
            for (int i = 0; i < pages.Length; i++)
            {
                if (pages[i].Parent != null)
                {
                    ShowPage(i);
                    if (!pages[i].IsConfigurationValid)
                    {
                        return;
                    }
                }
            }
            foreach (OptionsControlBase page in pages)
            {
                if (page.Parent != null)
                {
                    page.SaveOptions();
                }
            }
            DialogResult = DialogResult.OK;
        }
    }
}
