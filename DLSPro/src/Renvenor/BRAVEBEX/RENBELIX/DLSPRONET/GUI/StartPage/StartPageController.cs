using System.Windows.Forms;
using Renvenor.BRAVEBEX.Common.GUI;
using Renvenor.BRAVEBEX.RENBELIX.DLSPRONET.GUI.StartPage.startPageController;
using Renvenor.BRAVEBEX.Translations;
using static Renvenor.BRAVEBEX.Translations.GPL;

namespace Renvenor.BRAVEBEX.RENBELIX.DLSPRONET.GUI.StartPage
{
    /// <summary>
    /// The start page: one form while it is open, and the plug-in manager that shows or hides its
    /// panels.
    /// </summary>
    public static class StartPageController
    {
        private static StartPageForm startPage;

        public static Form GetStartPageAsForm()
        {
            if (startPage == null || startPage.IsDisposed)
            {
                startPage = new StartPageForm();
            }
            return startPage;
        }

        /// <summary>
        /// Lists the start page's panels with a tick for each one shown; OK applies the ticks.
        /// </summary>
        public static void ShowPluginManager()
        {
            StartPageForm page = (StartPageForm)GetStartPageAsForm();
            using (RENBELIXBaseForm manager = new RENBELIXBaseForm())
            {
                CheckedListBox plugins = new CheckedListBox { Dock = DockStyle.Fill, CheckOnClick = true };
                foreach (GroupBox panel in page.Panels)
                {
                    plugins.Items.Add(panel.Text, panel.Visible);
                }
                Button ok = new Button { Text = LanguageController.GetTranslatedPhrase(Phrase.BTN_OK), DialogResult = DialogResult.OK, Dock = DockStyle.Bottom };
                manager.Text = LanguageController.GetTranslatedPhrase(Phrase.StartPage);
                manager.Controls.Add(plugins);
                manager.Controls.Add(ok);
                if (manager.ShowDialog() == DialogResult.OK)
                {
                    for (int i = 0; i < plugins.Items.Count; i++)
                    {
                        page.Panels[i].Visible = plugins.GetItemChecked(i);
                    }
                }
            }
        }
    }
}
