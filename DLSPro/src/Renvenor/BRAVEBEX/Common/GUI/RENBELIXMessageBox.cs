using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Renvenor.BRAVEBEX.Translations;
using Phrase = Renvenor.BRAVEBEX.Translations.GPL.Phrase;

namespace Renvenor.BRAVEBEX.Common.GUI
{
    /// <summary>
    /// The buttons of a message box; the values are those of MessageBoxButtons.
    /// </summary>
    public enum RENBELIXMessageBoxButtons
    {
        OK = MessageBoxButtons.OK,
        OKCancel = MessageBoxButtons.OKCancel,
        YesNoCancel = MessageBoxButtons.YesNoCancel,
        YesNo = MessageBoxButtons.YesNo
    }

    /// <summary>
    /// The program's modal message box. A timeout in milliseconds closes it with the default
    /// result (-1: no timeout); closing it without a button also gives the default result.
    /// </summary>
    public static class RENBELIXMessageBox
    {
        private static Form parent;

        /// <summary>
        /// The main window, which owns the boxes while it is shown.
        /// </summary>
        public static void InitializeParent(Form form)
        {
            parent = form;
        }

        public static DialogResult Show(string text, int timeout, DialogResult defaultResult)
        {
            return Show(text, ConfigurationHelper.MarketingName, MessageBoxButtons.OK, timeout, defaultResult);
        }

        public static DialogResult Show(string text, string caption, int timeout, DialogResult defaultResult)
        {
            return Show(text, caption, MessageBoxButtons.OK, timeout, defaultResult);
        }

        public static DialogResult Show(string text, MessageBoxButtons buttons, int timeout, DialogResult defaultResult)
        {
            return Show(text, ConfigurationHelper.MarketingName, buttons, timeout, defaultResult);
        }

        public static DialogResult Show(string text, string caption, MessageBoxButtons buttons)
        {
            return Show(text, caption, buttons, -1, ButtonResults(buttons)[0]);
        }

        public static DialogResult Show(string text, string caption, MessageBoxButtons buttons, int timeout, DialogResult defaultResult)
        {
            return Show(text, caption, buttons, timeout, defaultResult, null, false);
        }

        /// <summary>
        /// A box that also shows a check box when checkBoxText is not empty.
        /// </summary>
        public static DialogResult Show(string text, string caption, RENBELIXMessageBoxButtons buttons, int timeout, DialogResult defaultResult,
            string checkBoxText, bool checkBoxChecked, bool topMost)
        {
            CheckBox checkBox = string.IsNullOrEmpty(checkBoxText) ? null : new CheckBox { Text = checkBoxText, Checked = checkBoxChecked, AutoSize = true };
            return Show(text, caption, (MessageBoxButtons)buttons, timeout, defaultResult, checkBox, topMost);
        }

        /// <summary>
        /// A box with the phrases in the language given, or in English when it is null.
        /// </summary>
        public static DialogResult Show(Language language, Phrase text, Phrase caption, int timeout, DialogResult defaultResult)
        {
            return Show(Translate(language, text), Translate(language, caption), timeout, defaultResult);
        }

        public static DialogResult Show(Language language, Phrase text, int timeout, DialogResult defaultResult)
        {
            return Show(Translate(language, text), timeout, defaultResult);
        }

        private static string Translate(Language language, Phrase phrase)
        {
            return language == null ? GPL.GetPhrase(phrase) : language.GetTranslatedPhrase(phrase);
        }

        /// <summary>
        /// Shows the box on the main window's thread, with the check box given (or none) under the
        /// text, over the owner given, else over the main window while it is shown.
        /// </summary>
        internal static DialogResult Show(string text, string caption, MessageBoxButtons buttons, int timeout, DialogResult defaultResult,
            CheckBox checkBox, bool topMost, IWin32Window owner = null)
        {
            if (parent != null && parent.IsHandleCreated && parent.InvokeRequired)
            {
                return (DialogResult)parent.Invoke(new Func<DialogResult>(() => Show(text, caption, buttons, timeout, defaultResult, checkBox, topMost, owner)));
            }
            using (Form box = new RENBELIXBaseForm())
            using (Timer timer = new Timer())
            {
                box.Text = caption;
                box.TopMost = topMost;
                box.FormBorderStyle = FormBorderStyle.FixedDialog;
                box.MinimizeBox = box.MaximizeBox = box.ShowInTaskbar = false;
                box.AutoSize = true;
                box.AutoSizeMode = AutoSizeMode.GrowAndShrink;
                box.StartPosition = FormStartPosition.CenterScreen;
                FlowLayoutPanel layout = new FlowLayoutPanel { FlowDirection = FlowDirection.TopDown, WrapContents = false, AutoSize = true, Padding = new Padding(10) };
                layout.Controls.Add(new Label { Text = text, AutoSize = true, MaximumSize = new System.Drawing.Size(450, 0), Margin = new Padding(3, 3, 3, 12) });
                if (checkBox != null)
                {
                    layout.Controls.Add(checkBox);
                }
                FlowLayoutPanel buttonRow = new FlowLayoutPanel { AutoSize = true, Anchor = AnchorStyles.Right };
                foreach (DialogResult result in ButtonResults(buttons))
                {
                    Button button = new Button { Text = result.ToString(), DialogResult = result };
                    buttonRow.Controls.Add(button);
                    if (result == defaultResult || box.AcceptButton == null)
                    {
                        box.AcceptButton = button;
                    }
                }
                layout.Controls.Add(buttonRow);
                box.Controls.Add(layout);

                bool timedOut = false;
                if (timeout >= 0)
                {
                    timer.Interval = Math.Max(1, timeout);
                    timer.Tick += delegate { timer.Stop(); timedOut = true; box.Close(); };
                    box.Shown += delegate { timer.Start(); };
                }
                if (owner == null && parent != null && !parent.IsDisposed && parent.Visible)
                {
                    owner = parent;
                }
                DialogResult pressed = box.ShowDialog(owner);
                return timedOut || !ButtonResults(buttons).Contains(pressed) ? defaultResult : pressed;
            }
        }

        private static List<DialogResult> ButtonResults(MessageBoxButtons buttons)
        {
            switch (buttons)
            {
                case MessageBoxButtons.OKCancel:
                    return new List<DialogResult> { DialogResult.OK, DialogResult.Cancel };
                case MessageBoxButtons.AbortRetryIgnore:
                    return new List<DialogResult> { DialogResult.Abort, DialogResult.Retry, DialogResult.Ignore };
                case MessageBoxButtons.YesNoCancel:
                    return new List<DialogResult> { DialogResult.Yes, DialogResult.No, DialogResult.Cancel };
                case MessageBoxButtons.YesNo:
                    return new List<DialogResult> { DialogResult.Yes, DialogResult.No };
                case MessageBoxButtons.RetryCancel:
                    return new List<DialogResult> { DialogResult.Retry, DialogResult.Cancel };
                default:
                    return new List<DialogResult> { DialogResult.OK };
            }
        }
    }
}
