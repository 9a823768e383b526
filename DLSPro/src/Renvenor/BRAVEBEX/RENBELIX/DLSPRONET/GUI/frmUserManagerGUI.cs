using System.Windows.Forms;
using Renvenor.BRAVEBEX.Common.GUI;

namespace Renvenor.BRAVEBEX.RENBELIX.DLSPRONET.GUI
{
    /// <summary>
    /// The user manager tab. Its menu item is always hidden (operators are kept in operator
    /// maintenance), so it is an empty window.
    /// </summary>
    public class frmUserManagerGUI : RENBELIXBaseForm
    {
        public static Form getChildInstance()
        {
            return new frmUserManagerGUI();
        }
    }
}
