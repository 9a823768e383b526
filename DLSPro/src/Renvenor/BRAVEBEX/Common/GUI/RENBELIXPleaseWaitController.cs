using System;
using System.Drawing;
using System.Windows.Forms;
using Renvenor.BRAVEBEX.Translations;
using Phrase = Renvenor.BRAVEBEX.Translations.GPL.Phrase;

namespace Renvenor.BRAVEBEX.Common.GUI
{
    /// <summary>
    /// One "please wait" panel with a text and a progress bar, shown in the middle of the panel
    /// given to SetPleaseWaitPanel (else of the parent form, else in a window of its own) while
    /// the program works.
    /// </summary>
    public static class RENBELIXPleaseWaitController
    {
        private static Panel hostPanel;
        private static Form parent;
        private static Panel waitPanel;
        private static Label textLabel;
        private static ProgressBar progressBar;

        public static void SetPleaseWaitPanel(Panel panel)
        {
            hostPanel = panel;
        }

        public static void InitializeParent(Form form)
        {
            parent = form;
        }

        public static bool IsVisible
        {
            get { return waitPanel != null && waitPanel.Visible; }
        }

        /// <summary>
        /// Shows the panel with a bar of the given number of steps (0: a bar that only runs).
        /// </summary>
        public static void ShowPleaseWait(int steps, string text)
        {
            Run(delegate
            {
                ClosePanel();
                textLabel = new Label { Text = text, Dock = DockStyle.Top, Height = 40, TextAlign = ContentAlignment.MiddleCenter };
                progressBar = new ProgressBar { Dock = DockStyle.Bottom, Maximum = Math.Max(steps, 1), Style = steps > 0 ? ProgressBarStyle.Continuous : ProgressBarStyle.Marquee };
                waitPanel = new Panel { Size = new Size(320, 70), BorderStyle = BorderStyle.FixedSingle, BackColor = Color.WhiteSmoke, Padding = new Padding(8) };
                waitPanel.Controls.Add(textLabel);
                waitPanel.Controls.Add(progressBar);
                Control host = (Control)hostPanel ?? parent;
                if (host == null || host.IsDisposed)
                {
                    host = new Form { FormBorderStyle = FormBorderStyle.None, ClientSize = waitPanel.Size, StartPosition = FormStartPosition.CenterScreen, ShowInTaskbar = false, TopMost = true };
                    ((Form)host).Show();
                }
                host.Controls.Add(waitPanel);
                waitPanel.Location = new Point(Math.Max(0, (host.ClientSize.Width - waitPanel.Width) / 2), Math.Max(0, (host.ClientSize.Height - waitPanel.Height) / 2));
                waitPanel.BringToFront();
            }, false);
        }

        public static void ShowPleaseWait(int steps, Phrase phrase)
        {
            ShowPleaseWait(steps, LanguageController.GetTranslatedPhrase(phrase));
        }

        public static void UpdateText(string text)
        {
            Run(delegate { textLabel.Text = text; });
        }

        /// <summary>
        /// Moves the bar on by the given number of steps.
        /// </summary>
        public static void IncrementBar(int steps)
        {
            Run(delegate { progressBar.Value = Math.Min(progressBar.Maximum, progressBar.Value + steps); });
        }

        /// <summary>
        /// Shows the text and puts the bar at the given step.
        /// </summary>
        public static void UpdateTextAndProgress(string text, int step)
        {
            Run(delegate
            {
                textLabel.Text = text;
                progressBar.Value = Math.Max(0, Math.Min(progressBar.Maximum, step));
            });
        }

        public static void ClosePleaseWait()
        {
            Run(ClosePanel);
        }

        private static void ClosePanel()
        {
            if (waitPanel == null)
            {
                return;
            }
            Form ownWindow = waitPanel.Parent as Form;
            waitPanel.Dispose();
            waitPanel = null;
            if (ownWindow != null && ownWindow != parent)
            {
                ownWindow.Dispose();
            }
        }

        /// <summary>
        /// Runs the change on the panel's thread, then repaints, as the callers keep that thread
        /// busy. Changes to the panel are skipped while none is shown.
        /// </summary>
        private static void Run(MethodInvoker change, bool needsPanel = true)
        {
            Control owner = waitPanel ?? (Control)hostPanel ?? parent;
            if (owner != null && owner.IsHandleCreated && owner.InvokeRequired)
            {
                owner.Invoke(new MethodInvoker(delegate { Run(change, needsPanel); }));
                return;
            }
            if (needsPanel && waitPanel == null)
            {
                return;
            }
            change();
            if (waitPanel != null)
            {
                waitPanel.Refresh();
            }
        }
    }
}
