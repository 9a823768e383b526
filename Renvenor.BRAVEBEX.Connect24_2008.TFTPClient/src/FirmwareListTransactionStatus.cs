/*
 * Defines the common result of an operation: a success flag, a numeric code and two message
 * strings. Subclasses inherit these and add a payload. FirmwareListTransactionStatus is one such
 * subclass and carries a list of Firmware records.
 */
namespace Renvenor.BRAVEBEX.Connect24_2008.TFTPClient
{
    using System;
    using System.Collections.Generic;
    using System.Runtime.Serialization;
    using Renvenor.BRAVEBEX.Connect24_2008.TFTPClient.Firmwares;

    [Serializable,DataContract]
    public class TFTPTransactionStatus
    {
        private bool _operationStatus;
        private int _statusCode;
        private string _statusMessage;
        private string _extendedStatusMessage;

        [DataMember]
        public bool OperationStatus { get => _operationStatus; set => _operationStatus = value; }

        [DataMember]
        public int StatusCode { get => _statusCode; set => _statusCode = value; }

        [DataMember]
        public string StatusMessage { get => _statusMessage; set => _statusMessage = value; }

        [DataMember]
        public string ExtendedStatusMessage { get => _extendedStatusMessage; set => _extendedStatusMessage = value; }
    }
    /// <summary>
    /// Transaction status that additionally carries a list of firmware.
    /// </summary>
    [Serializable, DataContract]
    public class FirmwareListTransactionStatus : TFTPTransactionStatus
    {
        /// <summary>
        /// No constructor initializes this list, so it stays null until a caller assigns it.
        /// </summary>
        private List<Firmware> _firmwareList;

        [DataMember]
        public List<Firmware> FirmwareList { get => _firmwareList; set => _firmwareList = value; }      
    }
}
