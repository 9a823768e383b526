/*
 * Provides a top-docked label that turns white while the mouse is over it if its background is
 * Transparent, and draws itself according to its Selected state. When selected, it fills white,
 * puts a gold-to-BackColor gradient over the top half, and draws a gray frame with a gold inner
 * line. When not selected, it draws only a gray right edge. Setting Selected repaints at once.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using System.Drawing.Drawing2D;

namespace RENVENOR.BRAVEBEX.RENBELIX.DLSPRONET.GUI.DLSMDIHost
{
    class OptionsGroupLabel : Label
    {

        /// <summary>
        /// Bold copy of the label's font, owned by this control and released in Dispose.
        /// </summary>
        private Font boldFont;
        private Font normalFont;
        /// <summary>
        /// Backing field for Selected; OnPaint chooses its drawing branch from it.
        /// </summary>
        private Boolean selected;

        public OptionsGroupLabel()
            : base()
        {

            this.MouseEnter += new EventHandler(OptionsGroupLabel_MouseEnter);
            this.MouseLeave += new EventHandler(OptionsGroupLabel_MouseLeave);
            this.Dock = DockStyle.Top;
            // Built from the font at construction time, so a later change to Font is not reflected
            // in this copy.
            this.boldFont = new Font(this.Font, FontStyle.Bold);
            this.normalFont = this.Font;
        }

        void OptionsGroupLabel_MouseLeave(object sender, EventArgs e)
        {
            // A Gold background is left alone on leave, so only non-Gold labels return to
            // Transparent.
            if ((sender as Label).BackColor != Color.Gold)
            {
                // Give the list options a little treatment ..
                (sender as Label).BackColor = Color.Transparent;
                (sender as Label).Update();
            }
        }

        void OptionsGroupLabel_MouseEnter(object sender, EventArgs e)
        {
            // Only a Transparent label is whitened, so a label given any other BackColor keeps it
            // on hover.
            if ((sender as Label).BackColor == Color.Transparent)
            {
                // Give the list options a little treatment ..
                (sender as Label).BackColor = Color.White;
                (sender as Label).Update();
            }
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            Rectangle rect = new Rectangle(0, 0, Math.Max(this.Width, 1), Math.Max(this.Height, 1));
            // Only the top half gets the gradient; for example, a height of 20 gives a 10-pixel
            // band fading from gold to BackColor. The band is at least 1 pixel high.
            Rectangle halfRect = new Rectangle(0, 0, Math.Max(this.Width, 1), Math.Max(this.Height / 2, 1));
            if (this.selected)
            {
                // A 90-degree angle makes the gradient vertical: Gold at the top of halfRect,
                // fading to BackColor at its bottom.
                using (LinearGradientBrush brush = new LinearGradientBrush(halfRect, Color.Gold, this.BackColor, 90f, true))
                {

                    // White fills the whole label first, so the lower half stays white beneath the
                    // gradient band.
                    e.Graphics.FillRectangle(Brushes.White, rect);
                    
                    // Give the list options a little treatment ..
                    e.Graphics.FillRectangle(brush, halfRect);
                    if (this.selected)
                    {
                        // Gray left, bottom and top edges plus a gold line one pixel inside the
                        // top; the right edge is not drawn here, unlike the unselected branch.
                        e.Graphics.DrawLine(Pens.Gray, 0, 0, 0, this.Height);
                        e.Graphics.DrawLine(Pens.Gray, 0, this.Height - 1, this.Width - 1, this.Height - 1);
                        e.Graphics.DrawLine(Pens.Gray, 0, 0, this.Width - 1, 0);
                        e.Graphics.DrawLine(Pens.Gold, 1, 1, this.Width - 1, 1);

                    }
                }
            }
            else
            {
                // Unselected labels get only a gray line down the right edge over their normal
                // background.
                e.Graphics.DrawLine(Pens.Gray, this.Width - 1, 0, this.Width - 1, this.Height);
            }
            // Base painting runs last so the label text is drawn over the custom background.
            base.OnPaint(e);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                boldFont.Dispose();
            }
            base.Dispose(disposing);
        }

        public Boolean Selected
        {
            get { return this.selected; }
            // Invalidate followed by Update forces a synchronous repaint, so the new state shows
            // immediately.
            set { this.selected = value; this.Invalidate(); this.Update(); }
        }
    }
}
