using Renvenor.BRAVEBEX.Common.GUI;

namespace Renvenor.BRAVEBEX.RENBELIX.DLSPRONET.GUI.UserControls.CommunicationsControls
{
    /// <summary>
    /// The communications status test window of the debug toolbar, which this program never shows:
    /// an empty window.
    /// </summary>
    public class TestForm : RENBELIXBaseForm
    {
    }
}
