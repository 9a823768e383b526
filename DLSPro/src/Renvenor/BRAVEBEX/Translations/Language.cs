using System.Collections.Generic;
using System.IO;

namespace Renvenor.BRAVEBEX.Translations
{
    using Phrase = GPL.Phrase;

    /// <summary>
    /// One installed language: the phrase texts of its language file.
    /// </summary>
    public class Language
    {
        private readonly Dictionary<string, string> phrases;

        /// <summary>
        /// Loads the installed language with this id.
        /// </summary>
        /// <exception cref="FileNotFoundException">No installed language file has the id.</exception>
        public Language(int languageId)
        {
            foreach (string file in LanguageManager.GetLanguageFiles())
            {
                Dictionary<string, string> texts = LanguageManager.ReadLanguageFile(file);
                string id;
                if (texts.TryGetValue(LanguageManager.LanguageIDKey, out id) && id == languageId.ToString())
                {
                    phrases = texts;
                    LanguageID = languageId;
                    FileName = file;
                    return;
                }
            }
            throw new FileNotFoundException("No language file has the language id " + languageId, LanguageManager.LanguagesFolder);
        }

        public int LanguageID { get; private set; }

        /// <summary>
        /// The language's own name, as its file gives it.
        /// </summary>
        public string Name
        {
            get
            {
                string name;
                return phrases.TryGetValue(LanguageManager.LanguageNameKey, out name) ? name : LanguageID.ToString();
            }
        }

        public string FileName { get; private set; }

        /// <summary>
        /// The phrase's text in this language, its {0}... placeholders filled from args; the
        /// phrase's number when this language has no text for it.
        /// </summary>
        public string GetTranslatedPhrase(Phrase phrase, params string[] args)
        {
            string text;
            if (!phrases.TryGetValue(phrase.ToString(), out text))
            {
                return ((int)phrase).ToString();
            }
            return args == null || args.Length == 0 ? text : string.Format(text, args);
        }

        /// <summary>
        /// Remembers this language for the next start, before anyone is logged in.
        /// </summary>
        public void SaveLastUsedLanguage()
        {
            Directory.CreateDirectory(Path.GetDirectoryName(LanguageManager.LastUsedLanguageFile));
            File.WriteAllText(LanguageManager.LastUsedLanguageFile, LanguageID.ToString());
        }
    }
}
