using System;
using System.Configuration;
using System.IO;
using System.Net.Sockets;
using System.Text;

namespace Renvenor.BRAVEBEX.Communications.MCPH
{
    /// <summary>
    /// Client of the MCPH communications service. Each request is one TCP connection: the client
    /// sends a command line (READSETTINGS, SENDSETTINGS or INITIALIZEMODEM) followed by its
    /// argument, closes its sending side, and reads the answer until the service closes the
    /// connection. A service that is not running surfaces as the SocketException of the connect.
    /// </summary>
    public class MCPHController
    {
        private static MCPHController instance;

        /// <summary>
        /// Address of the service, from the LocalMCPHIPAddress setting.
        /// </summary>
        internal string Address = ConfigurationManager.AppSettings["LocalMCPHIPAddress"];

        /// <summary>
        /// The service's port, the one the login dialog checks.
        /// </summary>
        internal int Port = 51002;

        public static MCPHController GetInstance()
        {
            return instance ?? (instance = new MCPHController());
        }

        /// <summary>
        /// Returns the service settings (a serialized CMCPHService) wrapped in a ROOT element.
        /// </summary>
        public string ReadSettings()
        {
            return Request("READSETTINGS", "");
        }

        /// <summary>
        /// Replaces the service settings with the serialized CMCPHService given.
        /// </summary>
        public void SendSettings(string serializedService)
        {
            string answer = Request("SENDSETTINGS", serializedService);
            if (answer != "OK")
            {
                throw new ApplicationException("The MCPH service refused the settings: " + answer);
            }
        }

        /// <summary>
        /// Asks the service to initialise the devices that the DataTable filter selects.
        /// </summary>
        public Status InitializeModem(string filter)
        {
            return (Status)Enum.Parse(typeof(Status), Request("INITIALIZEMODEM", filter));
        }

        private string Request(string command, string argument)
        {
            using (TcpClient client = new TcpClient())
            {
                client.Connect(Address, Port);
                NetworkStream stream = client.GetStream();
                byte[] request = Encoding.UTF8.GetBytes(command + "\n" + argument);
                stream.Write(request, 0, request.Length);
                client.Client.Shutdown(SocketShutdown.Send);
                using (StreamReader reader = new StreamReader(stream, Encoding.UTF8))
                {
                    return reader.ReadToEnd();
                }
            }
        }
    }
}
