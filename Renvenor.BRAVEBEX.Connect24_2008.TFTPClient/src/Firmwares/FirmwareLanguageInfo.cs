/*
 * Holds a display name and a description for one language id, so a firmware entry can carry texts
 * in several languages through its LanguageInfos list.
 */
namespace Renvenor.BRAVEBEX.Connect24_2008.TFTPClient.Firmwares
{
    using System;
    using System.Runtime.Serialization;

    [Serializable,DataContract]
    public class FirmwareLanguageInfo
    {
        private string _languageId;
        private string _displayName;
        private string _description;

        [DataMember]
        public string LanguageId { get => _languageId; set => _languageId = value; }

        [DataMember]
        public string DisplayName { get => _displayName; set => _displayName = value; }

        [DataMember]
        public string Description { get => _description; set => _description = value; }
    }
}
