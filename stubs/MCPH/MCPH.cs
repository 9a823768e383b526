// Stand-in for the MCPH communications service (MCPH.exe, the modem and PC-Link handler): a TCP
// server on the loopback address and port of its config (a port on the command line overrides
// it). It keeps the service settings, starting from MCPHSettings.xml beside it, and answers one
// request a connection: a command line, then the argument up to the end of what the client sends;
// the answer runs to the end of the connection.
//   READSETTINGS           -> the settings wrapped in <ROOT></ROOT>
//   SENDSETTINGS <xml>     -> OK, the settings are replaced
//   INITIALIZEMODEM <filt> -> Success or Failure for the devices the DataTable filter selects:
//                             a PC-Link fails when the port it names is not one of the serial
//                             devices on this machine (no cable attached), a modem succeeds.
using System;
using System.Configuration;
using System.Data;
using System.IO;
using System.Linq;
using System.Management;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Text.RegularExpressions;
using System.Xml.Linq;

namespace MCPH
{
    public static class MCPH
    {
        private static XElement settings;

        public static void Main(string[] args)
        {
            settings = XElement.Load(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "MCPHSettings.xml"));
            IPAddress address = IPAddress.Parse(ConfigurationManager.AppSettings["MCPHIPAddress"]);
            int port = int.Parse(args.Length > 0 ? args[0] : ConfigurationManager.AppSettings["MCPHPort"]);
            TcpListener listener = new TcpListener(address, port);
            listener.Start();
            Console.WriteLine("MCPH stand-in listening on {0}:{1}", address, port);
            while (true)
            {
                using (TcpClient client = listener.AcceptTcpClient())
                {
                    NetworkStream stream = client.GetStream();
                    string request = new StreamReader(stream, Encoding.UTF8).ReadToEnd();
                    int lineEnd = request.IndexOf('\n');
                    string answer;
                    try
                    {
                        answer = Answer(lineEnd < 0 ? request : request.Substring(0, lineEnd), lineEnd < 0 ? "" : request.Substring(lineEnd + 1));
                    }
                    catch (Exception ex)
                    {
                        answer = "ERROR " + ex.Message;
                    }
                    byte[] bytes = Encoding.UTF8.GetBytes(answer);
                    stream.Write(bytes, 0, bytes.Length);
                }
            }
        }

        private static string Answer(string command, string argument)
        {
            switch (command)
            {
                case "READSETTINGS":
                    return "<ROOT>" + settings.ToString(SaveOptions.DisableFormatting) + "</ROOT>";
                case "SENDSETTINGS":
                    settings = XElement.Parse(argument);
                    return "OK";
                case "INITIALIZEMODEM":
                    return InitializeModem(argument);
                default:
                    return "ERROR unknown command " + command;
            }
        }

        private static string InitializeModem(string filter)
        {
            DataTable devices = new DataTable();
            devices.Columns.Add("m_strModemType");
            devices.Columns.Add("m_strCommDeviceName");
            foreach (XElement device in settings.Descendants("m_strModemType").Select(type => type.Parent))
            {
                devices.Rows.Add((string)device.Element("m_strModemType"), (string)device.Element("m_strCommDeviceName"));
            }
            DataRow[] selected = devices.Select(filter);
            string[] attachedPorts = new ManagementObjectSearcher(new ManagementScope(), new ObjectQuery("SELECT * FROM Win32_PnPEntity WHERE ConfigManagerErrorCode = 0")).Get()
                .Select(device => Regex.Match(device["Caption"].ToString(), @"\((COM\d+)\)").Groups[1].Value).ToArray();
            bool cableMissing = selected.Any(row => string.Equals((string)row["m_strModemType"], "PCLINK", StringComparison.OrdinalIgnoreCase) && !attachedPorts.Contains((string)row["m_strCommDeviceName"]));
            return selected.Length > 0 && !cableMissing ? "Success" : "Failure";
        }
    }
}
