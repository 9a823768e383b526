/*
 * Shows eula.txt from the program's folder as read-only, scrollable text with an OK button.
 */
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using Renvenor.BRAVEBEX.Common.GUI;
using Renvenor.BRAVEBEX.Translations;
using static Renvenor.BRAVEBEX.Translations.GPL;

namespace RENVENOR.BRAVEBEX.RENBELIX.DLSPRONET.GUI.DLSMDIHost
{
    /// <summary>
    /// Shows the end user licence agreement, the file eula.txt beside the program.
    /// </summary>
    public class EULA : RENBELIXBaseForm
    {
        public EULA()
        {
            Text = LanguageController.GetTranslatedPhrase(Phrase.EndUserLicenceAgreementTitle);
            ClientSize = new Size(600, 450);
            StartPosition = FormStartPosition.CenterParent;
            // As AcceptButton, the OK button also closes the form with OK when Enter is pressed.
            Button ok = new Button { Text = LanguageController.GetTranslatedPhrase(Phrase.OKButton), Dock = DockStyle.Bottom, DialogResult = DialogResult.OK };
            // File.ReadAllText throws when eula.txt is absent, so the constructor fails in that
            // case.
            Controls.Add(new TextBox
            {
                Multiline = true,
                ReadOnly = true,
                ScrollBars = ScrollBars.Vertical,
                Dock = DockStyle.Fill,
                Text = File.ReadAllText(Path.Combine(Application.StartupPath, "eula.txt"))
            });
            // Docking is laid out for the last-added control first, so the bottom button gets its
            // strip and the text box fills what remains.
            Controls.Add(ok);
            AcceptButton = ok;
        }
    }
}
