using Renvenor.BRAVEBEX.ViewOptions;
using Renvenor.BRAVEBEX.ViewOptions.ViewAccounts;

namespace Renvenor.BRAVEBEX.RENBELIX.DLSPRONET.GUI.UserControls.Variants
{
    /// <summary>
    /// Tells listeners (the section numbers editor) which option of which account panel the
    /// operator selected last.
    /// </summary>
    public static class VariantController
    {
        public delegate void OnViewOptionSelected(ViewAccountDevice vad, ViewOption vo);

        public static event OnViewOptionSelected onViewOptionSelected;

        public static ViewOption lastSelectedOption;
        public static ViewAccountDevice lastSelectedViewAccountDevice;

        /// <summary>
        /// Records the selection and raises onViewOptionSelected.
        /// </summary>
        public static void SelectViewOption(ViewAccountDevice vad, ViewOption vo)
        {
            lastSelectedViewAccountDevice = vad;
            lastSelectedOption = vo;
            OnViewOptionSelected handler = onViewOptionSelected;
            if (handler != null)
            {
                handler(vad, vo);
            }
        }
    }
}
