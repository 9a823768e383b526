/*
 * Names a product type with minimum and maximum prerequisite version strings, as listed in a
 * Firmware's Prerequisites. Because the bounds are strings, how they are compared is left to the
 * code that reads them.
 */
namespace Renvenor.BRAVEBEX.Connect24_2008.TFTPClient.Firmwares
{
    using System;
    using System.Runtime.Serialization;

    [Serializable,DataContract]
    public class FirmwarePrerequisite
    {
        private string _productTypeId;
        private string _minPrerequisitesVersion;
        private string _maxPrerequisitesVersion;

        [DataMember]
        public string ProductTypeId { get => _productTypeId; set => _productTypeId = value; }

        [DataMember]
        public string MinPrerequisitesVersion { get => _minPrerequisitesVersion; set => _minPrerequisitesVersion = value; }

        [DataMember]
        public string MaxPrerequisitesVersion { get => _maxPrerequisitesVersion; set => _maxPrerequisitesVersion = value; }
    }
}
