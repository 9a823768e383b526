// Stand-in for the Connect24 firmware-update REST server that TFTPClient calls: an HttpListener
// on 127.0.0.1 answering each route from the request and from what earlier requests stored.
// The firmware list, server info and accepted credentials come from connect24.json beside it.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Json;
using System.Text;
using Renvenor.BRAVEBEX.Connect24_2008.TFTPAPILibrary;
using Renvenor.BRAVEBEX.Connect24_2008.TFTPClient;
using Renvenor.BRAVEBEX.Connect24_2008.TFTPClient.Firmwares;

namespace Connect24Server
{
    [DataContract]
    public class ServerData
    {
        [DataMember] public string UserName;
        [DataMember] public string Password;
        [DataMember] public TFTPServerInfoTransactionStatus ServerInfo;
        [DataMember] public List<Firmware> FirmwareList;
    }

    public class Connect24Server
    {
        private readonly HttpListener listener = new HttpListener();
        private readonly ServerData data;
        private readonly Dictionary<string, List<SessionFirmwareDevice>> sessions = new Dictionary<string, List<SessionFirmwareDevice>>();
        private readonly Dictionary<string, HistoryRequest> requests = new Dictionary<string, HistoryRequest>();
        private readonly Dictionary<string, List<UDPPacketPayloadFirmwareUpdateStatus>> statusReports = new Dictionary<string, List<UDPPacketPayloadFirmwareUpdateStatus>>();
        private int nextRequestId = 1;

        public static void Main(string[] args)
        {
            Connect24Server server = new Connect24Server(int.Parse(args[0]),
                Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "connect24.json"));
            server.Start();
            Console.WriteLine("Connect24 stand-in listening on " + server.Url);
            Console.ReadLine();
            server.Stop();
        }

        public Connect24Server(int port, string dataFile)
        {
            data = Read<ServerData>(File.ReadAllBytes(dataFile));
            Url = "http://127.0.0.1:" + port;
            listener.Prefixes.Add(Url + "/");
        }

        public string Url { get; private set; }

        public void Start()
        {
            listener.Start();
            listener.BeginGetContext(OnRequest, null);
        }

        public void Stop()
        {
            listener.Close();
        }

        private void OnRequest(IAsyncResult result)
        {
            HttpListenerContext context;
            try
            {
                context = listener.EndGetContext(result);
                listener.BeginGetContext(OnRequest, null);
            }
            catch (Exception)
            {
                return;     // the listener was closed
            }

            int code = 200;
            object answer;
            lock (this)
            {
                answer = Answer(context.Request, ref code);
            }
            byte[] body = answer is string text ? Encoding.UTF8.GetBytes(text) : Write(answer);
            context.Response.StatusCode = code;
            context.Response.ContentType = answer is string ? "text/plain" : "application/json";
            context.Response.OutputStream.Write(body, 0, body.Length);
            context.Response.Close();
        }

        private object Answer(HttpListenerRequest request, ref int code)
        {
            string expected = "Basic " + Convert.ToBase64String(Encoding.UTF8.GetBytes(data.UserName + ":" + data.Password));
            if (request.Headers["Authorization"] != expected)
            {
                code = 401;
                return Status(new TFTPTransactionStatus(), false, TFTPAPIStatusCode.InvalidParameter, "Unauthorized");
            }

            string route = request.HttpMethod + " " + request.Url.AbsolutePath.TrimEnd('/');
            var query = request.QueryString;

            if (route == "GET /GetServerDateTime")
            {
                return DateTime.Now.ToString("dd/MM/yyyy HH:mm");
            }
            if (route == "GET /GetTFTPServerInfo")
            {
                return Status(data.ServerInfo, true, TFTPAPIStatusCode.Success, null);
            }
            if (route == "GET /Firmware")
            {
                return Status(new FirmwareListTransactionStatus { FirmwareList = data.FirmwareList }, true, TFTPAPIStatusCode.Success, null);
            }
            if (route == "POST /TFTP/FirmwareUpdates")
            {
                return FirmwareUpdates(Read<TFTPFirmwareUpdateServiceRequest>(Body(request)));
            }
            if (route == "POST /Firmware/Session")
            {
                return CreateSession(Read<TFTPFirmwareUpdateSessionRequest>(Body(request)));
            }
            if (route == "GET /Firmware/Session")
            {
                string[] ids = (query["requestIds"] ?? "").Split(',');
                return Status(new TFTPHistoryAPI { HistoryRequests = ids.Where(requests.ContainsKey).Select(id => requests[id]).ToList() }, true, TFTPAPIStatusCode.Success, null);
            }
            if (route == "DELETE /Firmware/Session" && sessions.ContainsKey(query["uid"] ?? ""))
            {
                List<SessionFirmwareDevice> devices = sessions[query["uid"]];
                sessions.Remove(query["uid"]);
                devices.ForEach(d => requests.Remove(d.RequestId));
                return Status(new FirmwareUpdateSessionTransactionStatus { SessionFirmwareDevices = devices }, true, TFTPAPIStatusCode.Success, null);
            }
            if (route == "PUT /TFTP/Request/StatusChange")
            {
                HistoryRequest change = Read<HistoryRequest>(Body(request));
                if (change.RequestID != null && requests.ContainsKey(change.RequestID))
                {
                    HistoryRequest stored = requests[change.RequestID];
                    stored.StatusCode = change.StatusCode;
                    stored.UpdateTime = DateTime.Now.ToString("s");
                    Report(stored);
                    return Status(new TFTPTransactionStatus(), true, TFTPAPIStatusCode.Success, null);
                }
            }
            if (route == "GET /UDP/QueryUDPFirmwareUpdateStatusByRequestId" && requests.ContainsKey(query["requestId"] ?? "")
                && requests[query["requestId"]].SIMNumber == query["uid"])
            {
                List<UDPPacketPayloadFirmwareUpdateStatus> reports = statusReports[query["requestId"]];
                if (query["latestOnly"] == "true")
                {
                    reports = reports.Skip(reports.Count - 1).ToList();
                }
                return Status(new UDPFirmwareUpdateStatusTransactionStatus
                {
                    UDPSystemSubscriber = new UDPSystemSubscriber { SIM = query["uid"] },
                    UDPPacketPayloadFirmwareUpdateStatusList = reports
                }, true, TFTPAPIStatusCode.Success, null);
            }
            if (route.StartsWith("GET /UDP/QueryUDPSystemInfo/") && sessions.ContainsKey(route.Substring(28)))
            {
                return SystemInfo(route.Substring(28));
            }

            code = 404;
            return Status(new TFTPTransactionStatus(), false, TFTPAPIStatusCode.InvalidParameter, "Unknown route, session or request: " + route);
        }

        /// <summary>
        /// Offers each listed firmware newer than a device of the same type and market: important
        /// ones as the recommended package, the rest as the other package.
        /// </summary>
        private FirmwareUpdatesTransactionStatus FirmwareUpdates(TFTPFirmwareUpdateServiceRequest serviceRequest)
        {
            var offers = from device in serviceRequest.inputDeviceList ?? new List<Device>()
                         from firmware in data.FirmwareList
                         where firmware.ProductTypeId == device.Type && (device.Market == null || firmware.MarketId == device.Market)
                             && new Version(firmware.ProductVersion) > new Version(device.Version)
                         select firmware;
            FirmwareUpdatesTransactionStatus status = new FirmwareUpdatesTransactionStatus
            {
                RecommendedUpdate = Package("Recommended", serviceRequest, offers.Where(f => f.Important > 0)),
                OtherUpdate = Package("Other", serviceRequest, offers.Where(f => f.Important == 0))
            };
            bool any = status.RecommendedUpdate != null || status.OtherUpdate != null;
            return Status(status, true, any ? TFTPAPIStatusCode.Success : TFTPAPIStatusCode.NoUpdateForCurrentSystem, null);
        }

        private static FirmwareUpdatePackage Package(string name, TFTPFirmwareUpdateServiceRequest serviceRequest, IEnumerable<Firmware> firmwares)
        {
            List<FirmwareDevice> devices = firmwares.Select((firmware, i) =>
            {
                FirmwareLanguageInfo info = (firmware.LanguageInfos ?? new List<FirmwareLanguageInfo>())
                    .FirstOrDefault(l => l.LanguageId == serviceRequest.languageId);
                return new FirmwareDevice
                {
                    Type = firmware.ProductTypeId, Version = firmware.ProductVersion, Market = firmware.MarketId,
                    ImageFiles = firmware.ImageFiles, FileName = firmware.FirmwareFiles, UpdateOrder = i + 1,
                    DisplayName = info?.DisplayName, TranslatedDescription = info?.Description,
                    EstimatedLocalUpdateTimeInMinutes = firmware.EstimatedLocalUpdateTimeInMinutes
                };
            }).ToList();
            return devices.Count == 0 ? null : new FirmwareUpdatePackage { Name = name, PackageId = name + "-" + serviceRequest.uid, FirmwareDeviceList = devices };
        }

        /// <summary>
        /// Opens a session for the uid, giving each device a new request id with its history entry.
        /// </summary>
        private FirmwareUpdateSessionTransactionStatus CreateSession(TFTPFirmwareUpdateSessionRequest sessionRequest)
        {
            if (string.IsNullOrEmpty(sessionRequest.uid) || sessionRequest.FirmwareDeviceList == null)
            {
                return Status(new FirmwareUpdateSessionTransactionStatus(), false, TFTPAPIStatusCode.InvalidParameter, "uid and FirmwareDeviceList are required");
            }
            List<SessionFirmwareDevice> devices = sessionRequest.FirmwareDeviceList.Select(d => new SessionFirmwareDevice
            {
                Type = d.Type, Version = d.Version, Market = d.Market, ImageFiles = d.ImageFiles, FileName = d.FileName,
                UpdateOrder = d.UpdateOrder, DisplayName = d.DisplayName, RequestId = (nextRequestId++).ToString()
            }).ToList();
            foreach (SessionFirmwareDevice device in devices)
            {
                requests[device.RequestId] = new HistoryRequest
                {
                    RequestID = device.RequestId, SIMNumber = sessionRequest.uid, FileName = device.FileName,
                    TimeStamp = DateTime.Now.ToString("s")
                };
                statusReports[device.RequestId] = new List<UDPPacketPayloadFirmwareUpdateStatus>();
                Report(requests[device.RequestId]);
            }
            sessions[sessionRequest.uid] = devices;
            return Status(new FirmwareUpdateSessionTransactionStatus { SessionFirmwareDevices = devices }, true, TFTPAPIStatusCode.Success, null);
        }

        private void Report(HistoryRequest request)
        {
            statusReports[request.RequestID].Add(new UDPPacketPayloadFirmwareUpdateStatus
            {
                Header = "FWUS", UniqueFileNameID = request.FileName,
                FirmwareUpdateResponseCode = request.StatusCode.ToString(), PacketReceivedTimeStamp = DateTime.UtcNow
            });
        }

        /// <summary>
        /// The device of a session as its UDP inventory: one module frame per session device.
        /// </summary>
        private UDPSystemInfoTransactionStatus SystemInfo(string uid)
        {
            List<UDPPacketPayloadModuleFrame> frames = sessions[uid].Select((d, i) => new UDPPacketPayloadModuleFrame
            {
                ModuleID = (i + 1).ToString(), Slot = "0", HardwareID = d.Type, SoftwareVariant = d.Version, MarketID = d.Market,
                NumberOfImages = (d.ImageFiles ?? new List<ImageFile>()).Count.ToString(), ImageFiles = d.ImageFiles
            }).ToList();
            return Status(new UDPSystemInfoTransactionStatus
            {
                UDPSystemSubscriber = new UDPSystemSubscriber { SIM = uid },
                UDPPacketPayloadDevice = new UDPPacketPayloadDevice
                {
                    Header = "SYSI", NumOfBlocks = "1", BlockNum = "1", BlockID = uid,
                    NumOfModuleFrames = frames.Count.ToString(), ModuleFrameList = frames
                }
            }, true, TFTPAPIStatusCode.Success, null);
        }

        private static T Status<T>(T status, bool ok, TFTPAPIStatusCode code, string message) where T : TFTPTransactionStatus
        {
            status.OperationStatus = ok;
            status.StatusCode = (int)code;
            status.StatusMessage = message;
            return status;
        }

        private static byte[] Body(HttpListenerRequest request)
        {
            using (MemoryStream body = new MemoryStream())
            {
                request.InputStream.CopyTo(body);
                return body.ToArray();
            }
        }

        private static T Read<T>(byte[] json)
        {
            return (T)new DataContractJsonSerializer(typeof(T)).ReadObject(new MemoryStream(json));
        }

        private static byte[] Write(object value)
        {
            MemoryStream json = new MemoryStream();
            new DataContractJsonSerializer(value.GetType()).WriteObject(json, value);
            return json.ToArray();
        }
    }
}
