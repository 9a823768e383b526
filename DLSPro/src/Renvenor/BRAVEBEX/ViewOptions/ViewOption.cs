using System;
using System.Xml.Linq;
using Renvenor.BRAVEBEX.Options;
using Renvenor.BRAVEBEX.Translations;
using static Renvenor.BRAVEBEX.Translations.GPL;

namespace Renvenor.BRAVEBEX.ViewOptions
{
    /// <summary>
    /// One programmable option of a panel, as its definition file describes it: phrase, value
    /// (the default until changed) and the section text that locates it on the panel.
    /// </summary>
    public class ViewOption
    {
        private readonly string text;
        private readonly string[] phraseArgs;

        /// <summary>
        /// Reads an Option (or Group) element of a device definition file.
        /// </summary>
        internal ViewOption(XElement element)
        {
            text = (string)element.Attribute("Text");
            OptionID = new OptionID(new Guid((string)element.Attribute("ID")), text);
            LongPhrase = (Phrase)(int)element.Attribute("Phrase");
            string args = (string)element.Attribute("Args");
            phraseArgs = string.IsNullOrEmpty(args) ? new string[0] : args.Split(',');
            DefaultValue = Value = (string)element.Attribute("Default");
            DefaultSection = SectionInfo = (string)element.Attribute("Section") ?? "";
        }

        public OptionID OptionID { get; private set; }
        public Phrase LongPhrase { get; private set; }
        public string DefaultValue { get; private set; }
        public string Value { get; set; }

        /// <summary>
        /// Where the option sits on the panel, "" if nowhere; {0} and {1} stand for '-' and '&amp;'.
        /// </summary>
        public string SectionInfo { get; set; }

        /// <summary>
        /// The section text of the definition file, before any edit kept in the database.
        /// </summary>
        internal string DefaultSection { get; private set; }

        /// <summary>
        /// The format arguments of LongPhrase, e.g. the zone number.
        /// </summary>
        public string[] GetPhraseArgs()
        {
            return phraseArgs;
        }

        /// <summary>
        /// The option's name in the given language; where the language has no text for the
        /// phrase (it then gives the phrase number), the definition file's text stands in.
        /// </summary>
        public string GetLongPhrase(Language language)
        {
            string phrase = language == null ? null : language.GetTranslatedPhrase(LongPhrase);
            if (string.IsNullOrEmpty(phrase) || phrase == ((int)LongPhrase).ToString())
            {
                phrase = text;
            }
            return string.Format(phrase, phraseArgs);
        }

        /// <summary>
        /// The value as shown; values are kept as display text, the same in every language.
        /// </summary>
        public string GetCurrentValueAsString(Language language)
        {
            return Value;
        }
    }
}
