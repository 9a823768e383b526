/*
 * Bundles one subscriber and one device payload into a serialized transaction status. It is marked
 * both [Serializable] and [DataContract], so either serializer can handle it.
 */
using System;
using System.Runtime.Serialization;
using Renvenor.BRAVEBEX.Connect24_2008.TFTPAPILibrary;

namespace Renvenor.BRAVEBEX.Connect24_2008.TFTPClient
{
    /// <summary>
    /// UDP Device Description with UDPSystemSubscriber and UDPPacketPayloadDevice
    /// </summary>
    [Serializable()]
    [DataContract]
    public class UDPSystemInfoTransactionStatus:TFTPTransactionStatus
    {

        private UDPSystemSubscriber _mUdpSystemSubscriber;
        [DataMember]
        public UDPSystemSubscriber UDPSystemSubscriber
        {
            get { return _mUdpSystemSubscriber; }
            set { _mUdpSystemSubscriber = value; }
        }

        /// <summary>
        /// The device payload carries the block numbering, but its computed LastBlockReceived
        /// property is not serialized with it.
        /// </summary>
        private UDPPacketPayloadDevice _mUDPPacketPayloadDevice;
        [DataMember]
        public UDPPacketPayloadDevice UDPPacketPayloadDevice
        {
            get { return _mUDPPacketPayloadDevice; }
            set { _mUDPPacketPayloadDevice = value; }
        }
    }
}
