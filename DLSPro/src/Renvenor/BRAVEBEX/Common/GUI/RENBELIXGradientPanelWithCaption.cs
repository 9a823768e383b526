using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

namespace Renvenor.BRAVEBEX.Common.GUI
{
    /// <summary>
    /// A gradient panel with a caption band on top: its own gradient, an icon, the title text,
    /// and, when asked, a progress bar along the band's foot.
    /// </summary>
    public class RENBELIXGradientPanelWithCaption : RENBELIXGradientPanel
    {
        public string TitleText { get; set; }
        public int TitleHeight { get; set; } = 24;
        public Font TitleFont { get; set; } = new Font("Arial", 9.75F, FontStyle.Bold);
        public Color TitleFontColor { get; set; } = Color.Navy;
        public Color TitleHighColor { get; set; } = Color.LightSteelBlue;
        public Color TitleLowColor { get; set; } = Color.White;
        public Image IconImage { get; set; }

        /// <summary>
        /// True to draw the icon at the caption's height, false at its own size.
        /// </summary>
        public bool StretchIcon { get; set; }

        public bool ProgressBar { get; set; }
        public int ProgressMax { get; set; } = 100;
        public int ProgressValue { get; set; }
        public bool ShowProgressValue { get; set; }
        public Color ProgressStartColor { get; set; } = Color.Green;
        public Color ProgressEndColor { get; set; } = Color.LightGreen;

        public Font CaptionFont { get { return TitleFont; } set { TitleFont = value; } }
        public Color CaptionForeColor { get { return TitleFontColor; } set { TitleFontColor = value; } }
        public Color CaptionBackStartColor { get { return TitleHighColor; } set { TitleHighColor = value; } }
        public Color CaptionBackEndColor { get { return TitleLowColor; } set { TitleLowColor = value; } }

        /// <summary>
        /// Docked children go below the caption.
        /// </summary>
        public override Rectangle DisplayRectangle
        {
            get
            {
                Rectangle area = base.DisplayRectangle;
                return new Rectangle(area.X, area.Y + TitleHeight, area.Width, Math.Max(0, area.Height - TitleHeight));
            }
        }

        /// <summary>
        /// Removes and disposes every child control.
        /// </summary>
        public void DisposeAllControls()
        {
            while (Controls.Count > 0)
            {
                Controls[0].Dispose();
            }
        }

        protected override void OnPaintBackground(PaintEventArgs e)
        {
            base.OnPaintBackground(e);
            Rectangle band = new Rectangle(0, 0, ClientSize.Width, TitleHeight);
            if (band.Width <= 0 || band.Height <= 0)
            {
                return;
            }
            using (LinearGradientBrush brush = new LinearGradientBrush(band, TitleHighColor, TitleLowColor, 90f))
            {
                e.Graphics.FillRectangle(brush, band);
            }
            int textLeft = 4;
            if (IconImage != null)
            {
                Size size = StretchIcon ? new Size(TitleHeight - 4, TitleHeight - 4) : IconImage.Size;
                e.Graphics.DrawImage(IconImage, new Rectangle(4, (TitleHeight - size.Height) / 2, size.Width, size.Height));
                textLeft += size.Width + 4;
            }
            TextRenderer.DrawText(e.Graphics, TitleText, TitleFont, new Rectangle(textLeft, 0, band.Width - textLeft, TitleHeight), TitleFontColor,
                TextFormatFlags.VerticalCenter | TextFormatFlags.EndEllipsis);
            if (ProgressBar && ProgressMax > 0)
            {
                Rectangle bar = new Rectangle(0, TitleHeight - 4, band.Width * Math.Min(ProgressValue, ProgressMax) / ProgressMax, 4);
                if (bar.Width > 0)
                {
                    using (LinearGradientBrush brush = new LinearGradientBrush(bar, ProgressStartColor, ProgressEndColor, 0f))
                    {
                        e.Graphics.FillRectangle(brush, bar);
                    }
                }
                if (ShowProgressValue)
                {
                    TextRenderer.DrawText(e.Graphics, ProgressValue * 100 / ProgressMax + "%", Font, band, TitleFontColor,
                        TextFormatFlags.Right | TextFormatFlags.VerticalCenter);
                }
            }
        }
    }
}
