using System.Windows.Forms;
using Renvenor.BRAVEBEX.Common.GUI.UserControls.Communications;

namespace Renvenor.BRAVEBEX.Communications
{
    /// <summary>
    /// The active communications tool window's content: the communication jobs.
    /// </summary>
    public class ActiveCommsDesigner : UserControl
    {
        public ActiveCommsDesigner()
        {
            Controls.Add(new CommunicationJobGridControl { Dock = DockStyle.Fill });
        }
    }
}
