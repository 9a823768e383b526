using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;

namespace Renvenor.BRAVEBEX.Common.GUI
{
    /// <summary>
    /// A form's list of themed controls and their roles, themed when the form's initialisation ends.
    /// </summary>
    public class ThemeManagerProvider : Component, ISupportInitialize
    {
        private readonly Dictionary<Control, ThemeManager.BasicThemeElements> settings = new Dictionary<Control, ThemeManager.BasicThemeElements>();
        private bool initializing;

        public ThemeManagerProvider(IContainer container)
        {
            container.Add(this);
        }

        /// <summary>
        /// True to theme each control as soon as its role is set, even during initialisation.
        /// </summary>
        public bool RealTimeUpdate { get; set; }

        public void SetThemeSetting(Control control, ThemeManager.BasicThemeElements element)
        {
            settings[control] = element;
            if (RealTimeUpdate || !initializing)
            {
                ThemeManager.UpdateControlsTheme(control, element, false);
            }
        }

        public void BeginInit()
        {
            initializing = true;
        }

        public void EndInit()
        {
            initializing = false;
            foreach (KeyValuePair<Control, ThemeManager.BasicThemeElements> setting in settings)
            {
                ThemeManager.UpdateControlsTheme(setting.Key, setting.Value, false);
            }
        }
    }
}
