using Renvenor.BRAVEBEX.Common.GUI;

namespace Renvenor.BRAVEBEX.Flash.FlashWizard
{
    /// <summary>
    /// The firmware flash wizard, an add-on (Renvenor.BRAVEBEX.Flash.FlashWizard.dll) this program
    /// does not ship, so its menu item stays hidden: an empty window.
    /// </summary>
    public class FlashWizardMainForm : RENBELIXBaseForm
    {
    }
}
