/*
 * Runs TFTPClient against a local Connect24Server that serves the data in connect24.json from the
 * test output folder. Through IClassFixture, xUnit builds one server for the whole class, so all
 * tests share it and whatever sessions they create. Each test therefore uses its own session name:
 * S1, S2 or S3. Expected values such as port "6969" and the firmware file names come from that
 * JSON data. Errors reach the caller as WebException carrying the HTTP response, not as a failed
 * status object.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using Renvenor.BRAVEBEX.Connect24_2008.TFTPAPILibrary;
using Renvenor.BRAVEBEX.Connect24_2008.TFTPClient;
using Xunit;

namespace DLSPro.Tests
{
    /// <summary>
    /// The Connect24 stand-in server, started once for the client tests on a free loopback port.
    /// </summary>
    public class Connect24ServerFixture : IDisposable
    {
        public Connect24Server.Connect24Server Server { get; }

        public Connect24ServerFixture()
        {
            // Port 0 lets the operating system pick a free port. Reading it from LocalEndpoint and
            // stopping the listener frees it for the server.
            TcpListener probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            int port = ((IPEndPoint)probe.LocalEndpoint).Port;
            probe.Stop();
            Server = new Connect24Server.Connect24Server(port, Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "connect24.json"));
            Server.Start();
        }

        public void Dispose()
        {
            Server.Stop();
        }
    }

    /// <summary>
    /// xUnit passes the one shared fixture to each new instance of this class.
    /// </summary>
    public class Connect24ClientTests : IClassFixture<Connect24ServerFixture>
    {
        private readonly TFTPClient client;
        private readonly string url;

        public Connect24ClientTests(Connect24ServerFixture fixture)
        {
            url = fixture.Server.Url;
            // The user and password are both "connect24". CredentialsAreSentWithEveryCall shows
            // that a different password is turned away.
            client = new TFTPClient(url, "connect24", "connect24");
        }

        /// <summary>
        /// Builds one TFT 2.1 device per file name given, for the session calls.
        /// </summary>
        private List<FirmwareDevice> Devices(params string[] files)
        {
            return files.Select(f => new FirmwareDevice { Type = "TFT", Version = "2.1", FileName = f }).ToList();
        }

        [Fact]
        public void ServerDateTimeIsTheServersClock()
        {
            // The server's time arrives as a string in "dd/MM/yyyy HH:mm", and ParseExact throws
            // on any other format. Seconds are dropped, so the parsed time can be almost a minute
            // behind, which the two-minute lower bound allows for.
            DateTime serverTime = DateTime.ParseExact(client.GetServerDateTime(), "dd/MM/yyyy HH:mm", null);
            Assert.InRange(serverTime, DateTime.Now.AddMinutes(-2), DateTime.Now.AddMinutes(1));
        }

        [Fact]
        public void ServerInfoAndFirmwareListComeFromTheServersData()
        {
            TFTPServerInfoTransactionStatus info = client.GetTFTPServerInfo();
            Assert.True(info.OperationStatus);
            Assert.Equal("6969", info.TFTPServerPort);

            FirmwareListTransactionStatus list = client.GetFirmwareList();
            // The product types come back in the order of the server's data.
            Assert.Equal(new[] { "TFT", "PANEL" }, list.FirmwareList.Select(f => f.ProductTypeId));
            Assert.Equal("en", list.FirmwareList[0].LanguageInfos[0].LanguageId);
        }

        [Fact]
        public void FirmwareUpdatesOfferOnlyNewerFirmwareSortedByImportance()
        {
            List<Device> devices = new List<Device> { new Device("TFT", "1.9", null, "EU"), new Device("PANEL", "1.2", null, "EU") };
            FirmwareUpdatesTransactionStatus updates = client.TFTPFirmwareUpdatesPost("en", "U1", devices);
            // TFT at 1.9 is offered TFT_2_1.bin as recommended, and PANEL at 1.2 is offered
            // PANEL_1_6.bin among the other updates.
            Assert.Equal("TFT_2_1.bin", updates.RecommendedUpdate.FirmwareDeviceList.Single().FileName);
            Assert.Equal("TFT keypad 2.1", updates.RecommendedUpdate.FirmwareDeviceList[0].DisplayName);
            Assert.Equal("PANEL_1_6.bin", updates.OtherUpdate.FirmwareDeviceList.Single().FileName);

            FirmwareUpdatesTransactionStatus none = client.TFTPFirmwareUpdatesPost("en", "U1", new List<Device> { new Device("TFT", "2.1", null, "EU") });
            // A TFT already at 2.1 has nothing newer, so the status code says there is no update
            // and RecommendedUpdate is null.
            Assert.Equal((int)TFTPAPIStatusCode.NoUpdateForCurrentSystem, none.StatusCode);
            Assert.Null(none.RecommendedUpdate);
        }

        [Fact]
        public void SessionIsCreatedQueriedAndDeleted()
        {
            FirmwareUpdateSessionTransactionStatus created = client.TFTPFirmwareUpdateSession("S1", Devices("a.bin", "b.bin"));
            string[] ids = created.SessionFirmwareDevices.Select(d => d.RequestId).ToArray();
            // Each device in the session gets its own request id: two files give two distinct ids.
            Assert.Equal(2, ids.Distinct().Count());

            // Several ids are queried at once by joining them with commas.
            TFTPHistoryAPI query = client.TFTPQuerySession(string.Join(",", ids));
            Assert.Equal(new[] { "a.bin", "b.bin" }, query.HistoryRequests.Select(r => r.FileName));

            FirmwareUpdateSessionTransactionStatus deleted = client.DeleteFirmwareUpdateSession("S1");
            // Delete returns the devices it removed with the same ids in the same order, and a
            // later query finds none of them.
            Assert.Equal(ids, deleted.SessionFirmwareDevices.Select(d => d.RequestId));
            Assert.Empty(client.TFTPQuerySession(string.Join(",", ids)).HistoryRequests);
        }

        [Fact]
        public void StatusChangeIsReportedInTheUdpStatusWithItsDate()
        {
            string id = client.TFTPFirmwareUpdateSession("S2", Devices("c.bin")).SessionFirmwareDevices[0].RequestId;

            // Status 4 is reported for the session's only request.
            Assert.True(client.HistoryRequestStatusChange(new HistoryRequest { RequestID = id, StatusCode = 4 }).OperationStatus);

            UDPFirmwareUpdateStatusTransactionStatus all = client.QueryUDPFirmwareUpdateStatusByRequestId("S2", id, "false");
            // With "false", every status of the request comes back: the starting "0" and then the
            // reported "4". With "true", only the latest does.
            Assert.Equal(new[] { "0", "4" }, all.UDPPacketPayloadFirmwareUpdateStatusList.Select(p => p.FirmwareUpdateResponseCode));
            UDPFirmwareUpdateStatusTransactionStatus latest = client.QueryUDPFirmwareUpdateStatusByRequestId("S2", id, "true");
            Assert.Equal("4", latest.UDPPacketPayloadFirmwareUpdateStatusList.Single().FirmwareUpdateResponseCode);
            // The received timestamp is compared in UTC and must lie within a minute of now.
            Assert.InRange(latest.UDPPacketPayloadFirmwareUpdateStatusList[0].PacketReceivedTimeStamp.ToUniversalTime(),
                DateTime.UtcNow.AddMinutes(-1), DateTime.UtcNow.AddMinutes(1));
        }

        [Fact]
        public void SystemInfoListsTheSessionsDevicesAsModuleFrames()
        {
            client.TFTPFirmwareUpdateSession("S3", Devices("d.bin", "e.bin"));
            UDPSystemInfoTransactionStatus info = client.QueryUDPSystemInfo("S3");
            // The subscriber's SIM is the session name, and each device of the session appears as
            // one module frame.
            Assert.Equal("S3", info.UDPSystemSubscriber.SIM);
            Assert.Equal(2, info.UDPPacketPayloadDevice.ModuleFrameList.Count);
            Assert.True(info.UDPPacketPayloadDevice.LastBlockReceived);
            // LastBlockReceived is worked out from the string fields NumOfBlocks and BlockNum, so
            // block 1 of 3 is not the last.
            Assert.False(new UDPPacketPayloadDevice { NumOfBlocks = "3", BlockNum = "1" }.LastBlockReceived);
        }

        [Fact]
        public void AnErrorStatusFromTheServerReachesTheCaller()
        {
            WebException error = Assert.Throws<WebException>(() => client.DeleteFirmwareUpdateSession("no-such-session"));
            Assert.Equal(HttpStatusCode.NotFound, ((HttpWebResponse)error.Response).StatusCode);
        }

        [Fact]
        public void CredentialsAreSentWithEveryCall()
        {
            TFTPClient intruder = new TFTPClient(url, "connect24", "wrong");
            WebException error = Assert.Throws<WebException>(() => intruder.GetFirmwareList());
            Assert.Equal(HttpStatusCode.Unauthorized, ((HttpWebResponse)error.Response).StatusCode);
        }
    }
}
