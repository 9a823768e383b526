/*
 * Only getChildInstance can create the form, since its constructor is private, and it keeps one
 * instance until that instance is disposed. Each time the form loads, ShowLanguages rebuilds the
 * list from the language files. The use button saves the selected language to the operator's
 * database row, the running program and the last-used file. The download button lists the server's
 * ".lang" files over FTP and lets the operator pick one. It then saves that file into the
 * languages folder and refreshes the list, and any failure is logged and shown instead.
 */
using System;
using System.Configuration;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Net;
using System.Windows.Forms;
using Renvenor.BRAVEBEX.AppSecurity.Auth;
using Renvenor.BRAVEBEX.Common.GUI;
using Renvenor.BRAVEBEX.RENBELIX.DLSPRONET.DAL;
using Renvenor.BRAVEBEX.Translations;
using Phrase = Renvenor.BRAVEBEX.Translations.GPL.Phrase;

namespace Renvenor.BRAVEBEX.RENBELIX.DLSPRONET.GUI
{
    /// <summary>
    /// The language manager: lists the installed languages, makes the selected one the logged-in
    /// operator's language, and downloads more language files ("*.lang") from the update server
    /// (UpdatesBaseUri, UpdatesUserName, UpdatesPassword) into the languages folder.
    /// </summary>
    public class frmTranslationsGUI : RENBELIXBaseForm
    {
        /// <summary>
        /// Set only by getChildInstance; it points to a disposed form once the window is closed.
        /// </summary>
        private static frmTranslationsGUI childInstance;

        /// <summary>
        /// DisplayMember shows each Language by its Name, which is the file's name entry or else
        /// the numeric id.
        /// </summary>
        internal readonly ListBox languageList = new ListBox { Dock = DockStyle.Fill, DisplayMember = "Name" };
        internal readonly Button useButton = new Button { Text = LanguageController.GetTranslatedPhrase(Phrase.UseLanguage), AutoSize = true };
        private readonly Label statusLabel = new Label { AutoSize = true, Anchor = AnchorStyles.Left };

        private frmTranslationsGUI()
        {
            TitleText = LanguageController.GetTranslatedPhrase(Phrase.ToolsLanguage);
            Size = new Size(400, 300);
            Button downloadButton = new Button { Text = LanguageController.GetTranslatedPhrase(Phrase.DownloadLanguage), AutoSize = true };
            useButton.Click += delegate { SetOperatorLanguage(); };
            downloadButton.Click += delegate { ShowFTPForm(); };
            FlowLayoutPanel buttons = new FlowLayoutPanel { Dock = DockStyle.Bottom, AutoSize = true };
            buttons.Controls.AddRange(new Control[] { useButton, downloadButton, statusLabel });
            Controls.Add(languageList);
            Controls.Add(buttons);
            // Filling the list on Load reads the folder again every time the window opens.
            Load += delegate { ShowLanguages(); };
        }

        /// <summary>
        /// The open language manager, or a new one when it is not open.
        /// </summary>
        public static frmTranslationsGUI getChildInstance()
        {
            // A closed form is disposed and cannot be shown again, so a fresh one is built.
            if (childInstance == null || childInstance.IsDisposed)
            {
                childInstance = new frmTranslationsGUI();
            }
            return childInstance;
        }

        /// <summary>
        /// Lists the installed languages and selects the one in use.
        /// </summary>
        private void ShowLanguages()
        {
            // Files without the id key are skipped, and each remaining id is loaded again through
            // Language, which searches the folder for the first file with that id.
            languageList.DataSource = LanguageManager.GetLanguageFiles().Select(LanguageManager.ReadLanguageFile).Where(t => t.ContainsKey(LanguageManager.LanguageIDKey))
                .Select(t => new Language(int.Parse(t[LanguageManager.LanguageIDKey]))).OrderBy(l => l.Name).ToList();
            // With no current language, English counts as in use; if no listed language has the
            // id, FirstOrDefault yields null and nothing is selected.
            int inUse = LanguageController.currentLanguage == null ? LanguageManager.EnglishLanguageID : LanguageController.currentLanguage.LanguageID;
            languageList.SelectedItem = languageList.Items.Cast<Language>().FirstOrDefault(l => l.LanguageID == inUse);
        }

        /// <summary>
        /// Makes the selected language the logged-in operator's and uses it from now on; the
        /// main window shows it from the next start.
        /// </summary>
        private void SetOperatorLanguage()
        {
            Language language = languageList.SelectedItem as Language;
            // Nothing selected makes the button do nothing.
            if (language != null)
            {
                // The operator's row is updated first, then the language in memory, then the
                // last-used file read before login.
                DLSProDatabase.Execute("UPDATE Operators SET LanguageID = @p0 WHERE UserName = @p1", language.LanguageID, Authen.GetInstance.LocalUserIdentity);
                LanguageController.currentLanguage = language;
                language.SaveLastUsedLanguage();
                statusLabel.Text = LanguageController.GetTranslatedPhrase(Phrase.LanguageUsedFromNextStart);
            }
        }

        /// <summary>
        /// Lists the language files on the update server, and downloads the one chosen into the
        /// languages folder, where it is listed from then on.
        /// </summary>
        public void ShowFTPForm()
        {
            try
            {
                string[] files;
                // An empty file name gives the base address followed by a slash, so the listing is
                // of that folder.
                using (WebResponse response = FtpResponse("", WebRequestMethods.Ftp.ListDirectory))
                using (StreamReader listing = new StreamReader(response.GetResponseStream()))
                {
                    // Splitting on both '\r' and '\n' and dropping empty entries copes with either
                    // line ending; only names ending in ".lang" in any letter case are kept.
                    files = listing.ReadToEnd().Split(new[] { '\r', '\n' }, StringSplitOptions.RemoveEmptyEntries)
                        .Where(f => f.EndsWith(".lang", StringComparison.OrdinalIgnoreCase)).ToArray();
                }
                using (RENBELIXBaseForm dialog = new RENBELIXBaseForm { TitleText = LanguageController.GetTranslatedPhrase(Phrase.DownloadLanguage), Size = new Size(300, 250) })
                {
                    ListBox fileList = new ListBox { Dock = DockStyle.Fill };
                    fileList.Items.AddRange(files);
                    Button ok = new Button { Text = LanguageController.GetTranslatedPhrase(Phrase.OK), DialogResult = DialogResult.OK, Dock = DockStyle.Bottom };
                    dialog.Controls.AddRange(new Control[] { fileList, ok });
                    dialog.StartPosition = FormStartPosition.CenterParent;
                    // Cancelling, closing the dialog or pressing OK with no file selected
                    // downloads nothing and skips the refresh.
                    if (dialog.ShowDialog(TopLevelControl ?? this) != DialogResult.OK || fileList.SelectedItem == null)
                    {
                        return;
                    }
                    // Any folder part in a listed name is stripped, so "sub/fr.lang" is requested
                    // and saved as "fr.lang" directly in the languages folder.
                    string file = Path.GetFileName((string)fileList.SelectedItem);
                    using (WebResponse response = FtpResponse(file, WebRequestMethods.Ftp.DownloadFile))
                    using (FileStream target = File.Create(Path.Combine(LanguageManager.LanguagesFolder, file)))
                    {
                        // File.Create replaces a language file of the same name.
                        response.GetResponseStream().CopyTo(target);
                    }
                }
                // Runs only after a successful download, so the new file shows in the list.
                ShowLanguages();
            }
            catch (Exception ex)
            {
                // Any failure while listing, downloading or writing ends up here, and a partly
                // written file may remain.
                GUIHelpers.LogException(ex, "downloading a language file");
                RENBELIXMessageBox.Show(LanguageController.GetTranslatedPhrase(Phrase.ConnectionError) + "\n" + ex.Message, -1, DialogResult.OK);
            }
        }

        /// <summary>
        /// The update server's answer to the request for the file.
        /// </summary>
        private static WebResponse FtpResponse(string file, string method)
        {
            // The address is the UpdatesBaseUri setting, a slash and the file name.
            FtpWebRequest request = (FtpWebRequest)WebRequest.Create(new Uri(ConfigurationManager.AppSettings["UpdatesBaseUri"] + "/" + file));
            request.Method = method;
            request.Credentials = new NetworkCredential(ConfigurationManager.AppSettings["UpdatesUserName"], ConfigurationManager.AppSettings["UpdatesPassword"]);
            // The caller owns the response and disposes it with using.
            return request.GetResponse();
        }
    }
}
