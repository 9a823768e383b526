using Renvenor.BRAVEBEX.Common.GUI;

namespace Renvenor.BRAVEBEX.RENBELIX.DLSPRONET.GUI.RRIManagement
{
    /// <summary>
    /// Remote inspection (RSM) management. Its menu item needs the RRIBundle licence, which this
    /// installation never holds, so it is never shown: an empty window.
    /// </summary>
    public class RRIManagement : RENBELIXBaseForm
    {
    }
}
