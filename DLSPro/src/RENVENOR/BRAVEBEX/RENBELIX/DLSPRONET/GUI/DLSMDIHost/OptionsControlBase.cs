using System.Windows.Forms;

namespace RENVENOR.BRAVEBEX.RENBELIX.DLSPRONET.GUI.DLSMDIHost
{
    /// <summary>
    /// Base of the pages hosted by the options form. The host shows GetName() as the page's
    /// caption, calls LoadOptions() once, and on OK calls SaveOptions() when IsConfigurationValid.
    /// </summary>
    public class OptionsControlBase : UserControl
    {
        public virtual string GetName()
        {
            return Name;
        }

        public virtual bool IsConfigurationValid
        {
            get { return true; }
        }

        public virtual void LoadOptions()
        {
        }

        public virtual void SaveOptions()
        {
        }
    }
}
