using System;
using System.Collections.Generic;
using System.IO;
using Renvenor.BRAVEBEX.Common;

namespace Renvenor.BRAVEBEX.Translations
{
    /// <summary>
    /// Finds and loads the installed languages. Each language is a UTF-8 "*.lang" file beside the
    /// program: one entry a line, a key, a tab, then the text ("\n" stands for a line break). The
    /// keys are the Phrase names, plus LanguageID and LanguageName; lines starting with '#' are
    /// comments.
    /// </summary>
    public class LanguageManager
    {
        /// <summary>
        /// The id of English, the language that ships with the program.
        /// </summary>
        public const int EnglishLanguageID = 1;

        internal const string LanguageIDKey = "LanguageID";
        internal const string LanguageNameKey = "LanguageName";

        /// <summary>
        /// The folder of the language files: the program's own folder.
        /// </summary>
        public static string LanguagesFolder
        {
            get { return AppDomain.CurrentDomain.BaseDirectory; }
        }

        /// <summary>
        /// The file that keeps the id of the last used language.
        /// </summary>
        public static string LastUsedLanguageFile
        {
            get { return Path.Combine(ConfigurationHelper.CachedFilesFolder, "LastUsedLanguage.txt"); }
        }

        /// <summary>
        /// Loads the phrase table of the language again from its file, so a changed or newly
        /// downloaded file takes effect; a null language becomes the last used one, else English.
        /// </summary>
        public void Load(ref Language language, bool reload)
        {
            if (language == null)
            {
                try
                {
                    language = LoadPreviouslyUsedLanguage();
                }
                catch (IOException)
                {
                    language = new Language(EnglishLanguageID);
                }
            }
            else if (reload)
            {
                language = new Language(language.LanguageID);
            }
        }

        /// <summary>
        /// The language saved by Language.SaveLastUsedLanguage.
        /// </summary>
        /// <exception cref="FileNotFoundException">No language was saved yet, or its file is gone.</exception>
        public static Language LoadPreviouslyUsedLanguage()
        {
            return new Language(int.Parse(File.ReadAllText(LastUsedLanguageFile).Trim()));
        }

        public static string[] GetLanguageFiles()
        {
            return Directory.GetFiles(LanguagesFolder, "*.lang");
        }

        public static Dictionary<string, string> ReadLanguageFile(string file)
        {
            Dictionary<string, string> texts = new Dictionary<string, string>();
            foreach (string line in File.ReadAllLines(file))
            {
                int tab = line.IndexOf('\t');
                if (tab > 0 && !line.StartsWith("#"))
                {
                    texts[line.Substring(0, tab)] = line.Substring(tab + 1).Replace("\\n", "\n");
                }
            }
            return texts;
        }
    }
}
