/*
 * Describes a device as data-contract records. Device holds type, version, market, glass id,
 * software variant and its image files. FirmwareDevice adds a file name, an update order, display
 * texts and an estimated update time. The only logic is in the constructors, which decide whether
 * ImageFiles starts as an empty list.
 */
using Renvenor.BRAVEBEX.Connect24_2008.TFTPClient.Firmwares;

namespace Renvenor.BRAVEBEX.Connect24_2008.TFTPClient
{
    using System;
    using System.Collections.Generic;
    using System.Runtime.Serialization;


    [Serializable,DataContract]
    public class Device
    {
        private string _type;
        private List<ImageFile> _imageFiles;
        private string _version;
        private string _market;
        private string _glassId;
        private string _softwareVariant;

        /// <summary>
        /// Starts ImageFiles as an empty list so callers can add to it at once, while the strings
        /// stay null. Data-contract deserialization does not run this constructor.
        /// </summary>
        public Device()
        {
            ImageFiles = new List<ImageFile>();
        }

        /// <summary>
        /// Stores the given list reference as is, so a null argument leaves ImageFiles null.
        /// GlassId and SoftwareVariant are not set here.
        /// </summary>
        public Device(string type, string version, List<ImageFile> imageFiles, string market)
        {
            Type = type;
            Version = version;
            Market = market;
            ImageFiles = imageFiles;
        }

        [DataMember]
        public string Type { get => _type; set => _type = value; }

        [DataMember]
        public List<ImageFile> ImageFiles { get => _imageFiles; set => _imageFiles = value; }

        [DataMember]
        public string Version { get => _version; set => _version = value; }

        [DataMember]
        public string Market { get => _market; set => _market = value; }

        [DataMember]
        public string GlassId { get => _glassId; set => _glassId = value; }

        [DataMember]
        public string SoftwareVariant { get => _softwareVariant; set => _softwareVariant = value; }
    }

    /// <summary>
    /// Its contract also includes the Device members, because Device is itself a data contract.
    /// </summary>
    [DataContract]
    public class FirmwareDevice:Device
    {
        private string _fileName;
        private int _updateOrder;
        private string _displayName;
        private string _translatedDescription;
        private int _estimatedLocalUpdateTimeInMinutes;

        /// <summary>
        /// Chains to the parameterless Device constructor, so a new FirmwareDevice also starts with
        /// an empty ImageFiles list.
        /// </summary>
        public FirmwareDevice():base()
        {
        }

        [DataMember]
        public string FileName { get => _fileName; set => _fileName = value; }

        [DataMember]
        public int UpdateOrder { get => _updateOrder; set => _updateOrder = value; }

        [DataMember]
        public string DisplayName { get => _displayName; set => _displayName = value; }

        [DataMember]
        public string TranslatedDescription { get => _translatedDescription; set => _translatedDescription = value; }

        [DataMember]
        public int EstimatedLocalUpdateTimeInMinutes { get => _estimatedLocalUpdateTimeInMinutes; set => _estimatedLocalUpdateTimeInMinutes = value; }
    }
}
