using Renvenor.BRAVEBEX.Common.GUI;

namespace Renvenor.BRAVEBEX.RENBELIX.DLSPRONET.GUI.UserControls.CommunicationsControls
{
    /// <summary>
    /// The connection type test window of the debug toolbar, which this program never shows: an
    /// empty window.
    /// </summary>
    public class ConnTypeTestForm : RENBELIXBaseForm
    {
    }
}
