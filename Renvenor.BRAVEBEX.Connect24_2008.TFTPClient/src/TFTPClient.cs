using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Json;


/// REST API client for Renvenor BRAVEBEX Connect24 serve version 2008
/// NOTE: For C# .NET framework 4.0, please include the following libraries
/// System.Runtime.Serialization
/// Newtonsoft.Json
///
namespace Renvenor.BRAVEBEX.Connect24_2008.TFTPClient
{
    #region Service Layer

    /// <summary>
    /// Each method builds the URL as base url + route + "format=" + Format, attaches the shared
    /// credential and casts what Execute returns to the expected type.
    /// </summary>
    public class TFTPClient
    {
        private string url;
        private string userName;
        private string password;
        /// <summary>
        /// Static, so every instance shares it; it is sent as a query value on every call so that
        /// the server answers in JSON.
        /// </summary>
        private static string Format = "json";        // Response Format
        /// <summary>
        /// Built once in the constructor and attached to every Request, so an instance always calls
        /// with the user name and password it was created with.
        /// </summary>
        private Credentials credential;

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="url">URL of the service API server</param>
        public TFTPClient(string url, string userName, string password)
        {
            this.url = url;
            this.userName = userName;
            this.password = password;

            // WCF Security Credential             
            credential = new Credentials()
            {
                UserName = this.userName,
                Password = this.password
            };
        }

        /// <summary>
        /// GetServerDateTime
        /// Provides the serverDateTime in Server format (dd/mm/yyyy hh:mm) real clock time
        /// </summary>
        /// <returns>Current server DateTime</returns>
        public string GetServerDateTime()
        {
            string tempUrl = string.Format("{0}/GetServerDateTime?format={1}", url, Format);

            Request request = new Request(tempUrl, "GET")
            {
                Credentials = credential
            };

            // The non-generic Execute returns object. The direct cast throws InvalidCastException
            // if that is not a string, and a null result is returned as null.
            return (String)request.Execute();
        }

        /// <summary>
        /// GetTFTPServerInfo
        /// Provides list of firmware devices available for TFTP firmware update services in the system
        /// </summary>
        /// <returns>TFTPServerInfoTransactionStatus</returns>
        public TFTPServerInfoTransactionStatus GetTFTPServerInfo()
        {
            string tempUrl = string.Format("{0}/GetTFTPServerInfo?format={1}", url, Format);

            Request request = new Request(tempUrl, "GET")
            {
                Credentials = credential
            };

            // Here the URL is passed to Execute<T> again, although the constructor already
            // received it.
            return request.Execute<TFTPServerInfoTransactionStatus>(tempUrl);
        }


        /// <summary>
        /// Provides information and status of the TFTP firmware update
        /// </summary>
        public FirmwareUpdatesTransactionStatus TFTPFirmwareUpdatesPost(string languageId, string uid, List<Device> inputDeviceList)
        {
            TFTPFirmwareUpdateServiceRequest serviceRequest = new TFTPFirmwareUpdateServiceRequest()
            {
                languageId = languageId,
                uid = uid,
                inputDeviceList = inputDeviceList
            };

            string tempUrl = url + "/TFTP/FirmwareUpdates?format=" + Format;

            // serviceRequest is sent as the POST body under the member names languageId, uid and
            // inputDeviceList.
            return new Request
            {
                Credentials = credential
            }
            .Execute<FirmwareUpdatesTransactionStatus>(tempUrl, serviceRequest, "POST");
        }

        /// <summary>
        /// Cancel or delete a TFTP history request
        /// </summary>
        /// <param name="historyRequest">Contains requestID to be cancel, status ("Cancelled" or "Deleted")</param>
        /// <returns>TFTPTransactionStatus</returns>
        public TFTPTransactionStatus HistoryRequestStatusChange(HistoryRequest historyRequest)
        {
            // Cancel and delete use the same route. The status carried in historyRequest selects
            // which one happens.
            string tempUrl = string.Format("{0}/TFTP/Request/StatusChange?format={1}", url, Format);

            return new Request
                {
                    Credentials = credential
                }
            .Execute<TFTPTransactionStatus>(tempUrl, historyRequest, "PUT");
        }

        /// <summary>
        /// TFTPFirmwareUpdateSession
        /// Provides status of api that contains the status of your transaction. 
        /// </summary>
        public FirmwareUpdateSessionTransactionStatus TFTPFirmwareUpdateSession(string uid, List<FirmwareDevice> firmwareDeviceList)
        {
            TFTPFirmwareUpdateSessionRequest serviceRequest = new TFTPFirmwareUpdateSessionRequest()
            {
                uid = uid, //Gets or sets the uniquer identifier for a device attached to a SPA session. This value should be based on the device id used when creating a SPA password .
                FirmwareDeviceList = firmwareDeviceList //Gets or sets the device list for firmware update.
            };
            // This route is shared with TFTPQuerySession (GET) and DeleteFirmwareUpdateSession
            // (DELETE). Only the POST method marks this call as creating a session.
            string tempUrl = url + "/Firmware/Session?format=" + Format;

            return new Request
            {
                Credentials = credential
            }
            .Execute<FirmwareUpdateSessionTransactionStatus>(tempUrl, serviceRequest, "POST");
        }

        /// <summary>
        /// TFTPQuerySession
        /// To Query a valid session status by requestID(s)
        /// This service allows you to determine whether a valid TFTP session exists for a set of devices. The status returned for each requestId will be "inSession" if an active session exists.
        /// If no session exists, each requestId will have a status of "endOfSession".
        /// </summary>
        /// <param name="requestIds">Gets or sets a comma-separated list of requestIDs for which to query TFTP session status.</param>
        /// <returns>TFTPHistoryAPI</returns>
        public TFTPHistoryAPI TFTPQuerySession(string requestIds)
        {
            // requestIds is inserted without URL encoding. Commas are fine, but '&', '#' or spaces
            // must be escaped by the caller. For example, "12,13" gives
            // ".../Firmware/Session?requestIds=12,13&format=json".
            string tempUrl = url + string.Format("/Firmware/Session?requestIds={0}", requestIds) +
                '&' + "format=" + Format;

            Request request = new Request(tempUrl, "GET")
            {
                Credentials = credential
            };

            return request.Execute<TFTPHistoryAPI>();
        }

        /// <summary>
        /// QueryUDPFirmwareUpdateStatusByRequestId
        /// TFTPFirmwareUpdate service can be used to retrieve the most recent 10 firmware update jobs for a specific device. If the user intent is to know the status of a firmware update job, then he/she needs to GET the relevant firmware update status, using the TFTPFirmwareUpdate service, and store the requestId associated with device/firmware pair from response. Then the user can call the UDPFirmwareUpdateStatusByRequestId to update status of the firmware update job.
        /// Provides status of api that contains the status of your transaction. 
        /// </summary>
        /// <param name="uid">Gets or sets the value of uid</param>
        /// <param name="requestId">Gets or sets the value of requestId</param>
        /// <param name="latestOnly">Gets or sets the value of latestOnly</param>
        public UDPFirmwareUpdateStatusTransactionStatus QueryUDPFirmwareUpdateStatusByRequestId(string uid, string requestId, string latestOnly)
        {
            // uid, requestId and latestOnly are inserted verbatim and unencoded. latestOnly is a
            // string, so its exact form is up to the caller.
            string tempUrl = url + string.Format("/UDP/QueryUDPFirmwareUpdateStatusByRequestId?uid={0}&requestId={1}&latestOnly={2}", uid, requestId, latestOnly) +
                '&' + "format=" + Format;

            Request request = new Request(tempUrl, "GET")
            {
                Credentials = credential
            };

            return request.Execute<UDPFirmwareUpdateStatusTransactionStatus>();
        }

        /// <summary>
        /// QueryUDPSystemInfo 
        /// Provides UDP system related information running in the device
        /// </summary>
        /// <returns>UDPSystemInfoTransactionStatus</returns>
        public UDPSystemInfoTransactionStatus QueryUDPSystemInfo(string uid)
        {
            // uid becomes a path segment, so a '/' or '?' in it changes the route or starts the
            // query early.
            string tempUrl = url + string.Format("/UDP/QueryUDPSystemInfo/{0}", uid) + "?format=" + Format;

            Request request = new Request(tempUrl, "GET")
            {
                Credentials = credential
            };

            return request.Execute<UDPSystemInfoTransactionStatus>();
        }

        /// <summary>
        /// DeleteFirmwareUpdateSession
        /// This service ends the TFTP firmware update process if it has not started yet. This service cannot terminate a firmware update in progress because that would risk damaging the device.
        /// Provides status of api that contains the status of your transaction.
        /// </summary>
        /// <returns>FirmwareUpdateSessionTransactionStatus</returns>
        public FirmwareUpdateSessionTransactionStatus DeleteFirmwareUpdateSession(string uid)
        {
            // uid goes unencoded into the query. The same "/Firmware/Session" route is used as for
            // creating and querying sessions.
            string tempUrl = url + string.Format("/Firmware/Session?uid={0}", uid) + "&format=" + Format;

            Request request = new Request(tempUrl, "DELETE")
            {
                Credentials = credential
            };

            return request.Execute<FirmwareUpdateSessionTransactionStatus>();
        }

        /// <summary>
        /// GetFirmwareList shall return a list of all firmware files available with the system.
        /// </summary>
        /// <returns>FirmwareListTransactionStatus</returns>
        public FirmwareListTransactionStatus GetFirmwareList()
        {
            // The slash before '?' is part of the route as called here.
            string tempUrl = url + "/Firmware/?format=" + Format;

            Request request = new Request(tempUrl, "GET")
            {
                Credentials = credential
            };

            return request.Execute<FirmwareListTransactionStatus>();
        }

    }

    #endregion


    #region Data Contracts

    /// <summary>
    /// With [DataContract], only [DataMember] members are serialized, and each member name is the
    /// JSON key. Renaming these lowercase properties changes the wire format.
    /// </summary>
    [DataContract]
    public class TFTPFirmwareUpdateServiceRequest
    {
        private string _languageId;
        private string _uid;
        private List<Device> _inputDeviceList;

        [DataMember]
        public string languageId
        {
            get { return _languageId; }
            set { _languageId = value; }
        }

        [DataMember]
        public string uid
        {
            get { return _uid; }
            set { _uid = value; }
        }

        [DataMember]
        public List<Device> inputDeviceList
        {
            get { return _inputDeviceList; }
            set { _inputDeviceList = value; }
        }
    }

    [DataContract]
    public class TFTPFirmwareUpdateSessionRequest
    {
        /// <summary>
        /// Exposed as a public field, yet still serialized because it carries [DataMember].
        /// </summary>
        [DataMember]
        public string requestIds; //Gets or sets a comma-separated list of request Ids for which to query firmware update session status.
        /// <summary>
        /// Backing fields carry no [DataMember], so each value is serialized once, under its
        /// property name.
        /// </summary>
        private string _uid; //Gets or sets the uniquer identifier for a device attached to a SPA session. This value should be based on the device id used when creating a SPA password .
        [DataMember]
        public string uid
        {
            get { return _uid; }
            set { _uid = value; }
        }
        private List<FirmwareDevice> _FirmwareDeviceList; //Gets or sets the device list for firmware update.

        [DataMember]
        public List<FirmwareDevice> FirmwareDeviceList
        {
            get { return _FirmwareDeviceList; }
            set { _FirmwareDeviceList = value; }
        }
    }

    /// <summary>
    /// When [DataContract] is present, the data contract serializers follow it rather than
    /// [Serializable]. The response carries the inherited TFTPTransactionStatus members plus
    /// HistoryRequests, which stays null if the JSON has no such key.
    /// </summary>
    [Serializable()]
    [DataContract]
    public class TFTPHistoryAPI : TFTPTransactionStatus
    {
        private List<HistoryRequest> _HistoryRequests;

        [DataMember]
        public List<HistoryRequest> HistoryRequests
        {
            get { return _HistoryRequests; }
            set { _HistoryRequests = value; }
        }
    }

    /// <summary>
    /// The wire key is "requestID" exactly, which differs from "requestIds" used by the session
    /// calls.
    /// </summary>
    [Serializable()]
    [DataContract]
    public class TFTPRequest
    {
        private string _uid;
        private string _requestID;
        private string _fileName;
        private string _status;

        [DataMember]
        public string uid
        {
            get { return _uid; }
            set { _uid = value; }
        }

        [DataMember]
        public string requestID
        {
            get { return _requestID; }
            set { _requestID = value; }
        }

        [DataMember]
        public string fileName
        {
            get { return _fileName; }
            set { _fileName = value; }
        }

        [DataMember]
        public string status
        {
            get { return _status; }
            set { _status = value; }
        }
    }
    #endregion
}
