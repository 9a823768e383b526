using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using Renvenor.BRAVEBEX.Common.MCPHServiceConfiguration;
using Renvenor.BRAVEBEX.Communications.MCPH;
using Xunit;

namespace DLSPro.Tests
{
    /// <summary>
    /// The MCPH client against the MCPH stand-in (bin/MCPH), started afresh for each test on a free
    /// port, with a device list file in which only COM3 has a cable attached.
    /// </summary>
    public class MCPHTests : IDisposable
    {
        private static readonly string binFolder = Path.GetFullPath(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, ".."));
        private readonly string deviceList = Path.GetTempFileName();
        private readonly Process mcph;
        private readonly MCPHController controller = MCPHController.GetInstance();

        public MCPHTests()
        {
            File.WriteAllText(deviceList, "USB Serial Port (COM3);FTDI;FTDIBUS\\VID_0403+PID_6001\\A1\n");
            controller.Port = FreePort();
            ProcessStartInfo start = new ProcessStartInfo(Path.Combine(binFolder, "MCPH", "MCPH"), "MCPH.exe " + controller.Port)
            {
                WorkingDirectory = Path.Combine(binFolder, "MCPH"),
                UseShellExecute = false,
                RedirectStandardOutput = true
            };
            start.EnvironmentVariables["DLSPRO_SERIAL_DEVICES"] = deviceList;
            mcph = Process.Start(start);
            // The stand-in announces itself once it listens.
            mcph.StandardOutput.ReadLine();
        }

        public void Dispose()
        {
            mcph.Kill();
            mcph.WaitForExit();
            File.Delete(deviceList);
        }

        private static int FreePort()
        {
            TcpListener probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            int port = ((IPEndPoint)probe.LocalEndpoint).Port;
            probe.Stop();
            return port;
        }

        private CMCPHService ReadService()
        {
            return MCPHConfig.DeserializeFromString(controller.ReadSettings().Replace("<ROOT>", "").Replace("</ROOT>", ""));
        }

        private static MCPHComm Template(string type)
        {
            string file = Path.Combine(binFolder, "DLSPro", "Archives", type + ".mcph.xml");
            return MCPHConfig.DeserializeFromString(File.ReadAllText(file)).m_mcphCommList.GetCommunicationDevice(type);
        }

        [Fact]
        public void ChangedSettingsAreSentAndReadBack()
        {
            CMCPHService service = ReadService();
            PCLinkMCPHComm pcLink = Assert.IsType<PCLinkMCPHComm>(service.m_mcphCommList.AllTypes.Single());
            Assert.Equal("COM1", pcLink.m_strCommDeviceName);

            pcLink.m_strCommDeviceName = "COM3";
            service.m_mcphCommList.AllTypes = new[] { Template("MODEM"), pcLink }.ToList();
            controller.SendSettings(MCPHConfig.SerializeToString(service));

            CMCPHService readBack = ReadService();
            Assert.Equal(new[] { "MODEM (COM2)", "PCLINK (COM3)" }, readBack.m_mcphCommList.AllTypes.Select(c => c.ToString()));
            Assert.Equal("ATZ", ((ModemMCPHComm)readBack.m_mcphCommList.AllTypes[0]).m_strInitString);
            Assert.Equal("COM3", readBack.m_mcphCommList.CMCPHPCLinkComm.Single().m_strCommDeviceName);
        }

        [Fact]
        public void PCLinkInitialisesOnlyWithItsCableAttached()
        {
            MCPHComm attached = Template("PCLINK");
            attached.m_strCommDeviceName = "COM3";
            CMCPHService service = new CMCPHService();
            service.m_mcphCommList.AllTypes = new[] { attached, Template("PCLINK"), Template("MODEM") }.ToList();
            controller.SendSettings(MCPHConfig.SerializeToString(service));

            Assert.Equal(Status.Success, controller.InitializeModem("m_strModemType = 'PCLINK' and m_strCommDeviceName = 'COM3' "));
            Assert.Equal(Status.Failure, controller.InitializeModem("m_strModemType = 'PCLINK' and m_strCommDeviceName = 'COM1' "));
            Assert.Equal(Status.Success, controller.InitializeModem("m_strModemType = 'MODEM' and m_strCommDeviceName = 'COM2' "));
        }

        [Fact]
        public void NoServiceRunningGivesSocketException()
        {
            controller.Port = FreePort();
            Assert.Throws<SocketException>(() => controller.ReadSettings());
        }
    }
}
