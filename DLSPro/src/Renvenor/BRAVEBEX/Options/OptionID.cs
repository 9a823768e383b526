using System;
using System.Collections.Generic;
using System.IO;
using System.Xml.Linq;
using Renvenor.BRAVEBEX.Common;

namespace Renvenor.BRAVEBEX.Options
{
    /// <summary>
    /// Identifies one option of a device by its GUID; two OptionIDs with the same GUID are equal.
    /// </summary>
    public class OptionID
    {
        private static Dictionary<Guid, string> knownOptions;
        private readonly Guid id;

        /// <summary>
        /// The option with this GUID; throws when the text is not a GUID or names no option of any
        /// device definition.
        /// </summary>
        public OptionID(string guid)
        {
            id = new Guid(guid);
            string description;
            if (!KnownOptions.TryGetValue(id, out description))
            {
                throw new ArgumentException(guid + " is not an option of any device");
            }
            Description = description;
        }

        internal OptionID(Guid id, string description)
        {
            this.id = id;
            Description = description;
        }

        /// <summary>
        /// The option's text in its definition file.
        /// </summary>
        public string Description { get; private set; }

        /// <summary>
        /// The options of every device definition file, read once.
        /// </summary>
        private static Dictionary<Guid, string> KnownOptions
        {
            get
            {
                if (knownOptions == null)
                {
                    Dictionary<Guid, string> options = new Dictionary<Guid, string>();
                    foreach (string file in Directory.GetFiles(ConfigurationHelper.ArchivesPath, "*.device.xml"))
                    {
                        foreach (XElement option in XDocument.Load(file).Descendants())
                        {
                            if (option.Attribute("ID") != null)
                            {
                                options[new Guid((string)option.Attribute("ID"))] = (string)option.Attribute("Text");
                            }
                        }
                    }
                    knownOptions = options;
                }
                return knownOptions;
            }
        }

        public override bool Equals(object obj)
        {
            OptionID other = obj as OptionID;
            return other != null && other.id == id;
        }

        public override int GetHashCode()
        {
            return id.GetHashCode();
        }

        public override string ToString()
        {
            return id.ToString();
        }
    }
}
