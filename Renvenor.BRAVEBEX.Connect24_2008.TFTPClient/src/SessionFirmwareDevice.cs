/*
 * A FirmwareDevice with an added request id, as listed in a session status.
 */
namespace Renvenor.BRAVEBEX.Connect24_2008.TFTPClient
{
    using System.Runtime.Serialization;


    [DataContract]
    public class SessionFirmwareDevice:FirmwareDevice
    {
        private string _requestId;

        [DataMember]
        public string RequestId { get => _requestId; set => _requestId = value; }

    }
}
