namespace Renvenor.BRAVEBEX.Common.GUI
{
    /// <summary>
    /// An entry of an ImageComboBox: its text, the index of its image in the box's image list,
    /// and how many indent steps it is drawn in.
    /// </summary>
    public class ImageComboBoxItem
    {
        public ImageComboBoxItem(int imageIndex, string text, int indentLevel)
        {
            ImageIndex = imageIndex;
            Text = text;
            IndentLevel = indentLevel;
        }

        public int ImageIndex { get; set; }
        public string Text { get; set; }
        public int IndentLevel { get; set; }

        public override string ToString()
        {
            return Text;
        }
    }
}
