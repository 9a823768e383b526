using System.Drawing;
using System.Windows.Forms;

namespace Renvenor.BRAVEBEX.RENBELIX.DLSPRONET.GUI.NotificationWindowController
{
    /// <summary>
    /// Short notices in a small window at the lower right corner of the screen, which closes
    /// itself after a few seconds. The last notice is kept so that it can be shown again. Call
    /// it on the main window's thread.
    /// </summary>
    public static class NotificationWindow
    {
        /// <summary>
        /// The icon shown beside a notice.
        /// </summary>
        public enum IconTypes
        {
            Information,
            Warning
        }

        /// <summary>
        /// How long a notice stays, in milliseconds.
        /// </summary>
        private const int DisplayTime = 5000;

        private static Form window;
        private static string lastText;
        private static string lastTitle;
        private static IconTypes lastIcon;

        public static void Show(string text)
        {
            Show(text, string.Empty);
        }

        public static void Show(string text, string title)
        {
            Show(text, title, IconTypes.Information);
        }

        /// <summary>
        /// Shows the notice in place of the one shown now; an empty title shows no title bar.
        /// </summary>
        public static void Show(string text, string title, IconTypes icon)
        {
            lastText = text;
            lastTitle = title;
            lastIcon = icon;
            ShowMostRecentItem();
        }

        /// <summary>
        /// Shows the last notice again; nothing when there was none yet.
        /// </summary>
        public static void ShowMostRecentItem()
        {
            if (lastText == null)
            {
                return;
            }
            UninitializeNotificationWindow();
            window = new Form
            {
                Text = lastTitle,
                FormBorderStyle = string.IsNullOrEmpty(lastTitle) ? FormBorderStyle.None : FormBorderStyle.FixedToolWindow,
                ShowInTaskbar = false,
                TopMost = true,
                StartPosition = FormStartPosition.Manual,
                BackColor = Color.AliceBlue,
                Size = new Size(300, 80)
            };
            window.Controls.Add(new Label
            {
                Text = lastText,
                Image = (lastIcon == IconTypes.Warning ? SystemIcons.Warning : SystemIcons.Information).ToBitmap(),
                ImageAlign = ContentAlignment.MiddleLeft,
                TextAlign = ContentAlignment.MiddleCenter,
                Padding = new Padding(8),
                Dock = DockStyle.Fill
            });
            Rectangle screen = Screen.PrimaryScreen.WorkingArea;
            window.Location = new Point(screen.Right - window.Width - 10, screen.Bottom - window.Height - 10);
            Timer closeTimer = new Timer { Interval = DisplayTime };
            closeTimer.Tick += delegate { UninitializeNotificationWindow(); };
            window.Disposed += delegate { closeTimer.Dispose(); };
            closeTimer.Start();
            window.Show();
        }

        /// <summary>
        /// Closes the notice shown now, if any; done at exit.
        /// </summary>
        public static void UninitializeNotificationWindow()
        {
            if (window != null)
            {
                window.Dispose();
                window = null;
            }
        }
    }
}
