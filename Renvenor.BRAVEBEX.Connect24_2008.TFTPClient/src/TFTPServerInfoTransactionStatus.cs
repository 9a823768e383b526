/*
 * Carries TFTP and UDP server endpoint details as a data contract. It adds four serialized string
 * members to whatever it inherits from TFTPTransactionStatus.
 */
#region NameSpaces Referenced

using System.Runtime.Serialization;
using Renvenor.BRAVEBEX.Connect24_2008.TFTPAPILibrary;

#endregion NameSpaces referenced

namespace Renvenor.BRAVEBEX.Connect24_2008.TFTPClient
{
	/// <summary>
	/// Submit On Boarding TFTP Server Info Object
	/// </summary>
	[DataContract]
	public class TFTPServerInfoTransactionStatus : TFTPTransactionStatus
	{
		private string _mTFTPServerIP;

		[DataMember]
		public string TFTPServerIP
		{
			get { return _mTFTPServerIP; }
			set { _mTFTPServerIP = value; }
		}

		/// <summary>
		/// The ports are held as strings, so no number or range check happens here, and a caller
		/// that needs an integer must parse it.
		/// </summary>
		private string _mTFTPServerPort;

		[DataMember]
		public string TFTPServerPort
		{
			get { return _mTFTPServerPort; }
			set { _mTFTPServerPort = value; }
		}

		private string _mUDPServerIP;

		[DataMember]
		public string UDPServerIP
		{
			get { return _mUDPServerIP; }
			set { _mUDPServerIP = value; }
		}

		private string _mUDPServerPort;

		[DataMember]
		public string UDPServerPort
		{
			get { return _mUDPServerPort; }
			set { _mUDPServerPort = value; }
		}
	}
}
