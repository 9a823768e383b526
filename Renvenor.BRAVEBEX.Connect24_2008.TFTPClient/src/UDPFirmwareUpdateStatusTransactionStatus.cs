/*
 * Pairs one subscriber with a list of firmware update status payloads in a serialized transaction
 * status, so one result can report several status packets for the same device identity.
 */
#region NameSpaces Referenced

using System.Collections.Generic;
using System.Runtime.Serialization;
using Renvenor.BRAVEBEX.Connect24_2008.TFTPAPILibrary;

#endregion NameSpaces referenced

namespace Renvenor.BRAVEBEX.Connect24_2008.TFTPClient
{
	/// <summary>
	/// UDP Firmware Update Status with UDPSystemSubscriber and UDPPacketPayloadFirmwareUpdateStatus list
	/// </summary>
	[DataContract]
	public class UDPFirmwareUpdateStatusTransactionStatus : TFTPTransactionStatus
	{
		private UDPSystemSubscriber _mUdpSystemSubscriber;

		[DataMember]
		public UDPSystemSubscriber UDPSystemSubscriber
		{
			get { return _mUdpSystemSubscriber; }
			set { _mUdpSystemSubscriber = value; }
		}

		/// <summary>
		/// The list starts as null and nothing here creates it, so readers must check for null
		/// before iterating.
		/// </summary>
		private List<UDPPacketPayloadFirmwareUpdateStatus> _mUDPPacketPayloadFirmwareUpdateStatus;

		[DataMember]
		public List<UDPPacketPayloadFirmwareUpdateStatus> UDPPacketPayloadFirmwareUpdateStatusList
		{
			get { return _mUDPPacketPayloadFirmwareUpdateStatus; }
			set { _mUDPPacketPayloadFirmwareUpdateStatus = value; }
		}
	}
}
