namespace Renvenor.BRAVEBEX.Translations
{
    /// <summary>
    /// The program's phrases and their built-in English text, read from the English language
    /// file that ships beside the program.
    /// </summary>
    public static partial class GPL
    {
        private static Language baseLanguage;

        /// <summary>
        /// The English language, loaded on first use.
        /// </summary>
        internal static Language BaseLanguage
        {
            get
            {
                if (baseLanguage == null)
                {
                    baseLanguage = new Language(LanguageManager.EnglishLanguageID);
                }
                return baseLanguage;
            }
        }

        /// <summary>
        /// The English text of a phrase; its number when the phrase has none.
        /// </summary>
        public static string GetPhrase(Phrase phrase)
        {
            return BaseLanguage.GetTranslatedPhrase(phrase);
        }
    }
}
