/*
 * Operation result that adds the session's devices to the common status fields, each device being
 * a firmware device tagged with a request id.
 */
namespace Renvenor.BRAVEBEX.Connect24_2008.TFTPClient
{
    using System.Collections.Generic;
    using System.Runtime.Serialization;

        [DataContract]
        public class FirmwareUpdateSessionTransactionStatus : TFTPTransactionStatus
        {
            private List<SessionFirmwareDevice> _sessionFirmwareDevices;


            [DataMember]
            public List<SessionFirmwareDevice> SessionFirmwareDevices { get => _sessionFirmwareDevices; set => _sessionFirmwareDevices = value; }
        }
}
