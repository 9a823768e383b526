using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Renvenor.BRAVEBEX.Translations;
using Phrase = Renvenor.BRAVEBEX.Translations.GPL.Phrase;

namespace Renvenor.BRAVEBEX.Common.GUI
{
    /// <summary>
    /// A notice with a "Don't show this again" check box. Ticking it records the notice's key in
    /// DontShowAgain.txt in the cached files folder, and the notice is not shown again.
    /// </summary>
    public static class DontShowAgainForm
    {
        private static string KeysFile
        {
            get { return Path.Combine(ConfigurationHelper.CachedFilesFolder, "DontShowAgain.txt"); }
        }

        /// <summary>
        /// Shows the message unless its key was suppressed; the caption defaults to the product name.
        /// </summary>
        public static DialogResult Show(IWin32Window owner, string message, string settingKey, string caption)
        {
            List<string> suppressed = File.Exists(KeysFile) ? File.ReadAllLines(KeysFile).ToList() : new List<string>();
            if (suppressed.Contains(settingKey))
            {
                return DialogResult.None;
            }
            CheckBox dontShowAgain = new CheckBox { Text = "Don't show this again", AutoSize = true };
            DialogResult result = RENBELIXMessageBox.Show(message, caption ?? ConfigurationHelper.MarketingName, MessageBoxButtons.OK, -1, DialogResult.OK,
                dontShowAgain, false, owner);
            if (dontShowAgain.Checked)
            {
                ConfigurationHelper.CreateCommonCachedFilesFolder();
                File.AppendAllLines(KeysFile, new[] { settingKey });
            }
            return result;
        }

        /// <summary>
        /// Shows the phrase in the current language, its {0}... placeholders filled from args.
        /// </summary>
        public static DialogResult Show(IWin32Window owner, Phrase phrase, string[] args, string settingKey, string caption)
        {
            return Show(owner, LanguageController.GetTranslatedPhrase(phrase, args), settingKey, caption);
        }
    }
}
