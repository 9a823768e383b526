using System;
using System.IO;
using System.Windows.Forms;
using Renvenor.BRAVEBEX.Common.GUI;
using Renvenor.BRAVEBEX.Translations;
using Phrase = Renvenor.BRAVEBEX.Translations.GPL.Phrase;

namespace Login
{
    /// <summary>
    /// Shows the end user licence agreement (eula.txt beside the program) and, for a beta, the date
    /// the beta expires. Accept closes it with OK, Decline with Cancel.
    /// </summary>
    public class frmEULA : RENBELIXBaseForm
    {
        public frmEULA()
        {
            string file = Path.Combine(Application.StartupPath, "eula.txt");
            TextBox licence = new TextBox { Multiline = true, ReadOnly = true, ScrollBars = ScrollBars.Vertical, Dock = DockStyle.Fill,
                Text = File.Exists(file) ? File.ReadAllText(file) : "" };
            Button accept = new Button { Text = LanguageController.GetTranslatedPhrase(Phrase.Accept), DialogResult = DialogResult.OK };
            Button decline = new Button { Text = LanguageController.GetTranslatedPhrase(Phrase.Decline), DialogResult = DialogResult.Cancel };
            FlowLayoutPanel buttons = new FlowLayoutPanel { Dock = DockStyle.Bottom, FlowDirection = FlowDirection.RightToLeft, AutoSize = true };
            buttons.Controls.AddRange(new Control[] { decline, accept });
            expiry = new Label { Dock = DockStyle.Bottom, AutoSize = true, Visible = false };
            Controls.AddRange(new Control[] { licence, expiry, buttons });
            Text = LanguageController.GetTranslatedPhrase(Phrase.EndUserLicenceAgreementTitle);
            AcceptButton = accept;
            CancelButton = decline;
            StartPosition = FormStartPosition.CenterScreen;
            ClientSize = new System.Drawing.Size(520, 420);
        }

        /// <summary>
        /// The agreement of a beta, with the date it expires.
        /// </summary>
        public frmEULA(DateTime expireDate) : this()
        {
            expiry.Text = LanguageController.GetTranslatedPhrase(Phrase.Expires) + ": " + expireDate.ToLongDateString();
            expiry.Visible = true;
        }

        private readonly Label expiry;
    }
}
