using System.Windows.Forms;

namespace Renvenor.BRAVEBEX.Common.GUI
{
    /// <summary>
    /// The permission manager tab. Its menu item is always hidden (roles are set in operator
    /// maintenance), so it is an empty window.
    /// </summary>
    public class PermissionListGUI : RENBELIXBaseForm
    {
        public static Form GetInstance()
        {
            return new PermissionListGUI();
        }
    }
}
