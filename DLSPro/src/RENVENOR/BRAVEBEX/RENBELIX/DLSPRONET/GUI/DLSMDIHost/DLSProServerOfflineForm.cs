using System.Drawing;
using System.Windows.Forms;
using Renvenor.BRAVEBEX.Common.GUI;
using Renvenor.BRAVEBEX.Translations;
using static Renvenor.BRAVEBEX.Translations.GPL;

namespace RENVENOR.BRAVEBEX.RENBELIX.DLSPRONET.GUI.DLSMDIHost
{
    /// <summary>
    /// Shown while the authentication server cannot be reached. It closes with OK when the server
    /// is back (ServerRestored); Cancel means the operator gave up waiting.
    /// </summary>
    public class DLSProServerOfflineForm : RENBELIXBaseForm
    {
        public DLSProServerOfflineForm()
        {
            ClientSize = new Size(360, 110);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            StartPosition = FormStartPosition.CenterScreen;
            ControlBox = false;
            Button cancel = new Button { Text = LanguageController.GetTranslatedPhrase(Phrase.Cancel), Dock = DockStyle.Bottom, DialogResult = DialogResult.Cancel };
            Controls.Add(new Label { Text = LanguageController.GetTranslatedPhrase(Phrase.AuthenticationServerConnectionLostTip), Dock = DockStyle.Fill, TextAlign = ContentAlignment.MiddleCenter });
            Controls.Add(cancel);
            CancelButton = cancel;
        }

        public Icon FormIcon
        {
            set { Icon = value; }
        }

        public string FormText
        {
            set { Text = value; }
        }

        /// <summary>
        /// The server is back: the dialog closes with OK.
        /// </summary>
        public void ServerRestored()
        {
            DialogResult = DialogResult.OK;
        }
    }
}
