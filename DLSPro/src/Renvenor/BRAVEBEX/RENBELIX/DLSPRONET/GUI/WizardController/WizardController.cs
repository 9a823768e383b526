using System.Collections;
using Renvenor.BRAVEBEX.Common;
using Renvenor.BRAVEBEX.RENBELIX.DLSPRONET.GUI.Controllers.WizardController;
using Renvenor.BRAVEBEX.Translations;
using static Renvenor.BRAVEBEX.Translations.GPL;

namespace Renvenor.BRAVEBEX.RENBELIX.DLSPRONET.GUI.WizardController
{
    /// <summary>
    /// The wizards the main window offers, by their names in the current language.
    /// </summary>
    public static class WizardController
    {
        /// <summary>
        /// The names of the wizards that exist.
        /// </summary>
        public static ArrayList DetectMainWindowWizards()
        {
            return new ArrayList { LanguageController.GetTranslatedPhrase(Phrase.AccountGroupMaintenance) };
        }

        /// <summary>
        /// Shows the wizard of that name; a name of no wizard is logged.
        /// </summary>
        public static void StartWizard(string wizardName)
        {
            if (wizardName == LanguageController.GetTranslatedPhrase(Phrase.AccountGroupMaintenance))
            {
                using (AccountGroupMaintenanceWizard wizard = new AccountGroupMaintenanceWizard())
                {
                    wizard.ShowDialog();
                }
            }
            else
            {
                Log.Warn("No wizard named " + wizardName);
            }
        }
    }
}
