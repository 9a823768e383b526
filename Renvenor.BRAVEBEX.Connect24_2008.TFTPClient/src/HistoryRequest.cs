/*
 * Records the history of one request. It holds a time stamp, SIM number, file name and request id,
 * plus start, update and finish times, a status code, a percentage and a retry count.
 */
using System;
using System.Runtime.Serialization;

namespace Renvenor.BRAVEBEX.Connect24_2008.TFTPClient
{
    /// <summary>
    /// Marked up as a serializable class, beacuse it needs to be consumed across a webservice
    /// </summary>
    [Serializable,DataContract(Namespace ="")]
    public class HistoryRequest
    {
        /// <summary>
        /// All times are strings, so the serializer passes them through unchanged and any format is
        /// agreed between callers.
        /// </summary>
        private string _timeStamp;
        private string _sIMNumber;
        private string _fileName;
        private string _requestID;
        private string _startTime;
        private int _statusCode;
        /// <summary>
        /// This float has no range check here, so callers decide its scale.
        /// </summary>
        private float _percentage;
        private string _updateTime;
        private string _finishTime;
        private int _retries;

        [DataMember]
        public string TimeStamp { get => _timeStamp; set => _timeStamp = value; }

        [DataMember]
        public string SIMNumber { get => _sIMNumber; set => _sIMNumber = value; }

        [DataMember]
        public string FileName { get => _fileName; set => _fileName = value; }

        [DataMember]
        public string RequestID { get => _requestID; set => _requestID = value; }

        [DataMember]
        public string StartTime { get => _startTime; set => _startTime = value; }

        [DataMember]
        public int StatusCode { get => _statusCode; set => _statusCode = value; }

        [DataMember]
        public float Percentage { get => _percentage; set => _percentage = value; }

        [DataMember]
        public string UpdateTime { get => _updateTime; set => _updateTime = value; }

        [DataMember]
        public string FinishTime { get => _finishTime; set => _finishTime = value; }

        [DataMember]
        public int Retries { get => _retries; set => _retries = value; }
    }
}
