/*
 * Identifies a subscribed device by SIM, IMEI, SMS number and callback URI, all as unvalidated
 * strings serialized under the data contract.
 */
using System.Runtime.Serialization;

namespace Renvenor.BRAVEBEX.Connect24_2008.TFTPClient
{
	/// <summary>
	/// UDP System Subscriber
	/// </summary>
	[DataContract]
	public class UDPSystemSubscriber
	{
		private string _mSIM;

		[DataMember]
		public string SIM
		{
			get { return _mSIM; }
			set { _mSIM = value; }
		}

		private string _mIMEI;

		[DataMember]
		public string IMEI
		{
			get { return _mIMEI; }
			set { _mIMEI = value; }
		}

		private string _mSMSPhone;

		[DataMember]
		public string SMSPhone
		{
			get { return _mSMSPhone; }
			set { _mSMSPhone = value; }
		}

		/// <summary>
		/// The callback URI is stored as plain text and is not parsed or checked as a Uri here.
		/// </summary>
		private string _mURI_CallBack;

		[DataMember]
		public string URI_CallBack
		{
			get { return _mURI_CallBack; }
			set { _mURI_CallBack = value; }
		}
	}
}
