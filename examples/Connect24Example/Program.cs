/*
 * Runs the firmware-update calls of TFTPClient in order and prints one line per result, so the
 * session it creates must exist before it is queried by request id and then deleted by uid.
 */
using System;
using System.Collections.Generic;
using Renvenor.BRAVEBEX.Connect24_2008.TFTPClient;
using Renvenor.BRAVEBEX.Connect24_2008.TFTPClient.Firmwares;

namespace Connect24Example
{
    /// <summary>
    /// Asks the server for its date and time and its firmware list, then creates, queries and
    /// deletes a firmware-update session. Arguments: base url, user name, password.
    /// </summary>
    public static class Program
    {
        public static void Main(string[] args)
        {
            // With fewer than three arguments, indexing args throws IndexOutOfRangeException
            // before any request is sent.
            TFTPClient client = new TFTPClient(args[0], args[1], args[2]);

            Console.WriteLine("Server date/time: " + client.GetServerDateTime());

            foreach (Firmware firmware in client.GetFirmwareList().FirmwareList)
            {
                Console.WriteLine("Firmware: {0} {1} ({2})", firmware.ProductTypeId, firmware.ProductVersion, firmware.FirmwareFiles);
            }

            FirmwareDevice device = new FirmwareDevice { Type = "TFT", Version = "2.1", FileName = "TFT_2_1.bin" };
            FirmwareUpdateSessionTransactionStatus session = client.TFTPFirmwareUpdateSession("DEVICE-1", new List<FirmwareDevice> { device });
            // Only one device was sent, so index 0 holds its request id; an empty list in the
            // answer throws here, and a null list throws as well.
            string requestId = session.SessionFirmwareDevices[0].RequestId;
            Console.WriteLine("Session created, request id " + requestId);

            foreach (HistoryRequest request in client.TFTPQuerySession(requestId).HistoryRequests)
            {
                Console.WriteLine("Request {0}: {1} status {2}", request.RequestID, request.FileName, request.StatusCode);
            }

            // The uid passed here is the one the session was created with.
            Console.WriteLine("Session deleted: " + client.DeleteFirmwareUpdateSession("DEVICE-1").OperationStatus);
        }
    }
}
