using Renvenor.BRAVEBEX.Common.GUI;

namespace Renvenor.BRAVEBEX.RENBELIX.DLSPRONET.GUI.UserControls.ErrorCheck
{
    /// <summary>
    /// The error check editor of the debug toolbar, which this program never shows: an empty
    /// window.
    /// </summary>
    public class ErrorCheckEditor : RENBELIXBaseForm
    {
    }
}
