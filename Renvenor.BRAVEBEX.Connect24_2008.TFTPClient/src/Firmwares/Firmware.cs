/*
 * Describes one firmware entry for a market and product type. It holds its version, min and max
 * allowed version strings, an importance value and an estimated update time. It also holds
 * per-language texts, prerequisites and image files. There is no constructor, so every list stays
 * null until assigned.
 */
namespace Renvenor.BRAVEBEX.Connect24_2008.TFTPClient.Firmwares
{
    using System;
    using System.Collections.Generic;
    using System.Runtime.Serialization;

    [Serializable,DataContract]
    public class Firmware
    {
        private string _marketId;
        private string _productTypeId;
        /// <summary>
        /// Versions are kept as strings, so any ordering between ProductVersion, MinVersionAllow
        /// and MaxVersionAllow is left to the code that reads them.
        /// </summary>
        private string _productVersion;
        private string _firmwareFiles;
        private string _minVersionAllow;
        private string _maxVersionAllow;
        /// <summary>
        /// Stored as an int rather than a bool, and nothing here limits its values.
        /// </summary>
        private int _important;
        private int _estimatedLocalUpdateTimeInMinutes;
        private List<FirmwareLanguageInfo> _languageInfos;
        private List<FirmwarePrerequisite> _prerequisites;
        private List<ImageFile> _imageFiles;

        [DataMember]
        public string MarketId { get => _marketId; set => _marketId = value; }

        [DataMember]
        public string ProductTypeId { get => _productTypeId; set => _productTypeId = value; }

        [DataMember]
        public string ProductVersion { get => _productVersion; set => _productVersion = value; }

        [DataMember]
        public string FirmwareFiles { get => _firmwareFiles; set => _firmwareFiles = value; }

        [DataMember]
        public string MinVersionAllow { get => _minVersionAllow; set => _minVersionAllow = value; }

        [DataMember]
        public string MaxVersionAllow { get => _maxVersionAllow; set => _maxVersionAllow = value; }

        [DataMember]
        public int Important { get => _important; set => _important = value; }

        [DataMember]
        public int EstimatedLocalUpdateTimeInMinutes { get => _estimatedLocalUpdateTimeInMinutes; set => _estimatedLocalUpdateTimeInMinutes = value; }

        [DataMember]
        public List<FirmwareLanguageInfo> LanguageInfos { get => _languageInfos; set => _languageInfos = value; }

        [DataMember]
        public List<FirmwarePrerequisite> Prerequisites { get => _prerequisites; set => _prerequisites = value; }

        [DataMember]
        public List<ImageFile> ImageFiles { get => _imageFiles; set => _imageFiles = value; }
    }
}
