using System.Windows.Forms;

namespace Renvenor.BRAVEBEX.Common.GUI
{
    /// <summary>
    /// The base of the program's windows: they show the program's icon.
    /// </summary>
    public class RENBELIXBaseForm : Form
    {
        public RENBELIXBaseForm()
        {
            Icon = ImageFactory.MainFormIcon;
        }

        /// <summary>
        /// The text of the window's title bar.
        /// </summary>
        public string TitleText
        {
            get { return Text; }
            set { Text = value; }
        }
    }
}
