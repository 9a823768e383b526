using System.Drawing;
using System.Windows.Forms;

namespace Renvenor.BRAVEBEX.Common.GUI
{
    /// <summary>
    /// A combo box that draws each ImageComboBoxItem with its image in front of its text.
    /// </summary>
    public class ImageComboBox : ComboBox
    {
        public ImageComboBox()
        {
            DrawMode = DrawMode.OwnerDrawFixed;
        }

        /// <summary>
        /// The images of the items; none are drawn while it is null.
        /// </summary>
        public ImageList ImageList { get; set; }

        /// <summary>
        /// The pixels of one indent step.
        /// </summary>
        public int Indent { get; set; } = 10;

        protected override void OnDrawItem(DrawItemEventArgs e)
        {
            e.DrawBackground();
            if (e.Index >= 0)
            {
                object entry = Items[e.Index];
                ImageComboBoxItem item = entry as ImageComboBoxItem;
                int left = e.Bounds.Left + (item == null ? 0 : item.IndentLevel * Indent);
                if (item != null && ImageList != null && item.ImageIndex >= 0 && item.ImageIndex < ImageList.Images.Count)
                {
                    ImageList.Draw(e.Graphics, left, e.Bounds.Top + (e.Bounds.Height - ImageList.ImageSize.Height) / 2, item.ImageIndex);
                    left += ImageList.ImageSize.Width + 2;
                }
                TextRenderer.DrawText(e.Graphics, entry.ToString(), e.Font, new Rectangle(left, e.Bounds.Top, e.Bounds.Right - left, e.Bounds.Height),
                    e.ForeColor, TextFormatFlags.VerticalCenter);
            }
            e.DrawFocusRectangle();
            base.OnDrawItem(e);
        }
    }
}
