/*
 * Pairs a provider's internal name with an optional translatable phrase, and displays the
 * translated text unless the phrase is Phrase.None.
 */
using Renvenor.BRAVEBEX.Translations;
using static Renvenor.BRAVEBEX.Translations.GPL;

namespace RENVENOR.BRAVEBEX.RENBELIX.DLSPRONET.GUI.DLSMDIHost
{
    class SMSProviderName
    {
        string name = "";

        public string Name
        {
            get { return name; }
        }
        Phrase translatedName;

        public SMSProviderName(string name, Phrase translatedName)
        {
            this.name = name;
            this.translatedName = translatedName;
        }

        public override string ToString()
        {
            // With Phrase.None the stored name is shown as it is, so providers without a phrase
            // still display something.
            if(translatedName == Phrase.None)
            {
                return name;
            }
            else
            {
                return LanguageController.GetTranslatedPhrase(translatedName);
            }
        }
    }
}
