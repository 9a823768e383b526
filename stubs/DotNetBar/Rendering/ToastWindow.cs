// Stands in for DevComponents DotNetBar's toast rendering: the borderless window a toast shows in.
using System;
using System.Drawing;
using System.Text.RegularExpressions;
using System.Windows.Forms;

namespace DevComponents.DotNetBar.Rendering
{
    /// <summary>
    /// A borderless window with a blue glow, at the top centre of its parent, that closes itself
    /// when its time runs out.
    /// </summary>
    internal class ToastWindow : Form
    {
        private readonly Timer closeTimer = new Timer();

        /// <summary>
        /// Shows the text of the markup (its tags left out) beside the image.
        /// </summary>
        public ToastWindow(Control parent, string markup, Image image, int timeoutInterval)
        {
            FormBorderStyle = FormBorderStyle.None;
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.Manual;
            BackColor = Color.SteelBlue;
            Padding = new Padding(2);
            Label text = new Label
            {
                Text = Regex.Replace(markup ?? string.Empty, "<[^>]*>", string.Empty),
                Image = image,
                ImageAlign = ContentAlignment.MiddleLeft,
                TextAlign = ContentAlignment.MiddleCenter,
                BackColor = Color.AliceBlue,
                Padding = new Padding(10),
                Dock = DockStyle.Fill
            };
            Controls.Add(text);
            Size = new Size(Math.Min(400, Math.Max(200, parent.Width - 40)), 60);
            Point top = parent.PointToScreen(Point.Empty);
            Location = new Point(top.X + (parent.Width - Width) / 2, top.Y + 10);
            closeTimer.Interval = Math.Max(1, timeoutInterval);
            closeTimer.Tick += (s, e) => Close();
            closeTimer.Start();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                closeTimer.Dispose();
            }
            base.Dispose(disposing);
        }
    }
}
