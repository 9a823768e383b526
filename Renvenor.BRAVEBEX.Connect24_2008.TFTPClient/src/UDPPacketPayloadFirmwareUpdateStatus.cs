/*
 * Holds the fields of one firmware update status packet for serialization as a data contract, all
 * as strings except the time the packet was received. Instances of it fill
 * UDPFirmwareUpdateStatusTransactionStatus.UDPPacketPayloadFirmwareUpdateStatusList.
 */
using System;
using System.Runtime.Serialization;

namespace Renvenor.BRAVEBEX.Connect24_2008.TFTPClient
{
	/// <summary>
	/// Encapsulates UDP Packet Firmware Update Payload
	/// </summary>
	[DataContract]
	public class UDPPacketPayloadFirmwareUpdateStatus
	{
		private string _mheader;

		[DataMember]
		public string Header
		{
			get { return _mheader; }
			set { _mheader = value; }
		}

		private string _mUniqueFileNameID;

		[DataMember]
		public string UniqueFileNameID
		{
			get { return _mUniqueFileNameID; }
			set { _mUniqueFileNameID = value; }
		}

		/// <summary>
		/// The response code is kept as text and is not checked here against TFTPAPIStatusCode or
		/// any other set of values.
		/// </summary>
		private string _mfirmwareUpdateResponseCode;

		[DataMember]
		public string FirmwareUpdateResponseCode
		{
			get { return _mfirmwareUpdateResponseCode; }
			set { _mfirmwareUpdateResponseCode = value; }
		}

		private string _mNetwork;

		[DataMember]
		public string Network
		{
			get { return _mNetwork; }
			set { _mNetwork = value; }
		}

		private string _mServingCellTowerInfo;

		[DataMember]
		public string ServingCellTowerInfo
		{
			get { return _mServingCellTowerInfo; }
			set { _mServingCellTowerInfo = value; }
		}

		private string _mNeighbouringCellTowerInfo;

		[DataMember]
		public string NeighbouringCellTowerInfo
		{
			get { return _mNeighbouringCellTowerInfo; }
			set { _mNeighbouringCellTowerInfo = value; }
		}

		private string _mCurrentAPN;

		[DataMember]
		public string CurrentAPN
		{
			get { return _mCurrentAPN; }
			set { _mCurrentAPN = value; }
		}

		/// <summary>
		/// DateTime is a value type, so an unset timestamp reads as DateTime.MinValue, not null.
		/// </summary>
		private DateTime _mTimeStamp;

		[DataMember]
		public DateTime PacketReceivedTimeStamp
		{
			get { return _mTimeStamp; }
			set { _mTimeStamp = value; }
		}
	}
}
