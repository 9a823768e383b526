/*
 * Operation result that carries two firmware update packages on top of the common status fields,
 * one recommended and one other. Either stays null unless assigned.
 */
namespace Renvenor.BRAVEBEX.Connect24_2008.TFTPClient
{
    using System;
    using System.Runtime.Serialization;

    [Serializable,DataContract]
    public class FirmwareUpdatesTransactionStatus : TFTPTransactionStatus
    {
        private FirmwareUpdatePackage _recommendedUpdate;
        private FirmwareUpdatePackage _otherUpdate;

        [DataMember]
        public FirmwareUpdatePackage RecommendedUpdate { get => _recommendedUpdate; set => _recommendedUpdate = value; }
        
        [DataMember]
        public FirmwareUpdatePackage OtherUpdate { get => _otherUpdate; set => _otherUpdate = value; }
    }
}
