namespace Renvenor.BRAVEBEX.Translations
{
    using Phrase = GPL.Phrase;

    /// <summary>
    /// Translates phrases into the language of the logged-in operator.
    /// </summary>
    public static class LanguageController
    {
        /// <summary>
        /// The operator's language; null until one is loaded, and phrases are then in English.
        /// </summary>
        public static Language currentLanguage;

        /// <summary>
        /// The phrase in the current language, its {0}... placeholders filled from args.
        /// </summary>
        public static string GetTranslatedPhrase(Phrase phrase, params string[] args)
        {
            return (currentLanguage ?? GPL.BaseLanguage).GetTranslatedPhrase(phrase, args);
        }
    }
}
