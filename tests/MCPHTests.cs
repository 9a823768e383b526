using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using System.Windows.Forms;
using RENVENOR.BRAVEBEX.RENBELIX.DLSPRONET.GUI.DLSMDIHost;
using Renvenor.BRAVEBEX.Common.MCPHServiceConfiguration;
using Renvenor.BRAVEBEX.Communications.MCPH;
using Renvenor.BRAVEBEX.RENBELIX.DLSPRONET.GUI.UserControls.MCPHClient;
using Renvenor.BRAVEBEX.Translations;
using Phrase = Renvenor.BRAVEBEX.Translations.GPL.Phrase;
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
        /// <summary>
        /// GetTempFileName creates an empty file at once; the constructor fills it and Dispose
        /// deletes it.
        /// </summary>
        private readonly string deviceList = Path.GetTempFileName();
        private readonly Process mcph;
        private readonly MCPHController controller = MCPHController.GetInstance();

        public MCPHTests()
        {
            // One device per line, fields separated by semicolons, with the port name in
            // parentheses in the first field.
            File.WriteAllText(deviceList, "USB Serial Port (COM3);FTDI;FTDIBUS\\VID_0403+PID_6001\\A1\n");
            controller.Port = FreePort();
            ProcessStartInfo start = new ProcessStartInfo(Path.Combine(binFolder, "MCPH", "MCPH"), "MCPH.exe " + controller.Port)
            {
                WorkingDirectory = Path.Combine(binFolder, "MCPH"),
                UseShellExecute = false,
                RedirectStandardOutput = true
            };
            // Only the child process gets this variable, so the test process's own environment is
            // left as it was.
            start.EnvironmentVariables["DLSPRO_SERIAL_DEVICES"] = deviceList;
            mcph = Process.Start(start);
            // The stand-in announces itself once it listens.
            mcph.StandardOutput.ReadLine();
        }

        public void Dispose()
        {
            // WaitForExit after Kill makes sure the process has ended before the next test starts
            // another one.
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
            // The reply is wrapped in a ROOT element, as the routing-table test's fake answer
            // shows; both tags are removed so the rest deserializes as a CMCPHService.
            return MCPHConfig.DeserializeFromString(controller.ReadSettings().Replace("<ROOT>", "").Replace("</ROOT>", ""));
        }

        private static MCPHComm Template(string type)
        {
            string file = Path.Combine(binFolder, "DLSPro", "Archives", type + ".mcph.xml");
            // Reads DLSPro/Archives/<type>.mcph.xml and takes, from its communication list, the
            // device of the given type.
            return MCPHConfig.DeserializeFromString(File.ReadAllText(file)).m_mcphCommList.GetCommunicationDevice(type);
        }

        /// <summary>
        /// Runs the action, closing each message box that opens meanwhile; returns their texts.
        /// </summary>
        private static List<string> MessagesWhile(Form dialog, Action action)
        {
            // Filled from the timer's Tick handler and returned once the action has finished.
            List<string> texts = new List<string>();
            // A Windows Forms timer ticks only while the UI thread pumps messages, which happens
            // when the action runs a modal loop such as a message box. Leaving the using block
            // disposes the timer, which stops it.
            using (System.Windows.Forms.Timer closer = new System.Windows.Forms.Timer { Interval = 100 })
            {
                closer.Tick += (sender, e) =>
                {
                    // Every open form except the dialog under test is treated as a message box.
                    // ToList takes a copy first, because closing forms changes OpenForms.
                    foreach (Form box in Application.OpenForms.Cast<Form>().Where(f => f != dialog).ToList())
                    {
                        // The message text is taken from the first Label inside the box's first
                        // child control.
                        texts.Add(box.Controls[0].Controls.OfType<Label>().First().Text);
                        box.Close();
                    }
                };
                closer.Start();
                action();
            }
            return texts;
        }

        [Fact]
        public void ModemManagerDialogRefusesBadPortLimitsAndSendsTheDevices()
        {
            string archives = Path.Combine(Application.StartupPath, "Archives");
            // Every template archive is copied into the Archives folder under the startup path,
            // overwriting older copies.
            Directory.CreateDirectory(archives);
            foreach (string template in Directory.GetFiles(Path.Combine(binFolder, "DLSPro", "Archives")))
            {
                File.Copy(template, Path.Combine(archives, Path.GetFileName(template)), true);
            }
            using (frmMCPHConfig dialog = new frmMCPHConfig())
            {
                // Showing the dialog must raise no message box.
                Assert.Empty(MessagesWhile(dialog, dialog.Show));
                ListBox devices = (ListBox)dialog.Controls.Find("lstCommList", true).Single();
                ToolStrip tools = (ToolStrip)dialog.Controls.Find("toolStrip1", true).Single();
                Button ok = (Button)dialog.Controls.Find("btnOK", true).Single();
                // The dialog starts from the service's single device, the PCLINK on COM1.
                Assert.Equal(new[] { "PCLINK (COM1)" }, devices.Items.Cast<object>().Select(d => d.ToString()));

                ((ToolStripComboBox)tools.Items["toolModemTypes"]).SelectedItem = "PCLINK";
                tools.Items["toolAdd"].PerformClick();
                // With a second PCLINK in the list, OK is refused with exactly one message.
                Assert.Equal(new[] { LanguageController.GetTranslatedPhrase(Phrase.tooManyPCLinkModemsConfiguredMessage) }, MessagesWhile(dialog, ok.PerformClick));

                tools.Items["toolRemove"].PerformClick();
                ((ComboBox)dialog.Controls.Find("cboTypes", true).Single()).SelectedItem = "MODEM";
                // After the extra device is removed and the selected one is switched to MODEM, OK
                // shows the connection message once.
                Assert.Equal(new[] { LanguageController.GetTranslatedPhrase(Phrase.connectionFromLocationToDLSPRO) }, MessagesWhile(dialog, ok.PerformClick));
                // At this point the service still reports exactly one PCLink device.
                Assert.Single(ReadService().m_mcphCommList.CMCPHPCLinkComm);

                ((ToolStripComboBox)tools.Items["toolModemTypes"]).SelectedItem = "PCLINK";
                tools.Items["toolAdd"].PerformClick();
                // The editor for the newly added PCLINK lives in the properties layout. Its port
                // is the first ComboBox in the editor's first child control.
                Control pcLinkEditor = dialog.Controls.Find("modemPropertiesLayout", true).Single().Controls.OfType<DSCPCLinkConfigurationControl>().Single();
                pcLinkEditor.Controls[0].Controls.OfType<ComboBox>().First().Text = "COM4";
                // With the new device on COM4, OK raises no message and closes the dialog with OK.
                Assert.Empty(MessagesWhile(dialog, ok.PerformClick));
                Assert.Equal(DialogResult.OK, dialog.DialogResult);
            }
            // After the dialog is disposed, the service holds the MODEM on COM2 followed by the
            // PCLINK on COM4.
            Assert.Equal(new[] { "MODEM (COM2)", "PCLINK (COM4)" }, ReadService().m_mcphCommList.AllTypes.Select(c => c.ToString()));
        }

        [Fact]
        public void ChangedSettingsAreSentAndReadBack()
        {
            CMCPHService service = ReadService();
            PCLinkMCPHComm pcLink = Assert.IsType<PCLinkMCPHComm>(service.m_mcphCommList.AllTypes.Single());
            Assert.Equal("COM1", pcLink.m_strCommDeviceName);

            pcLink.m_strCommDeviceName = "COM3";
            // The list is replaced with the MODEM template first and the edited PCLink second; the
            // read-back must keep this order.
            service.m_mcphCommList.AllTypes = new[] { Template("MODEM"), pcLink }.ToList();
            controller.SendSettings(MCPHConfig.SerializeToString(service));

            CMCPHService readBack = ReadService();
            Assert.Equal(new[] { "MODEM (COM2)", "PCLINK (COM3)" }, readBack.m_mcphCommList.AllTypes.Select(c => c.ToString()));
            // The MODEM's init string comes back from the template unchanged.
            Assert.Equal("ATZ", ((ModemMCPHComm)readBack.m_mcphCommList.AllTypes[0]).m_strInitString);
            Assert.Equal("COM3", readBack.m_mcphCommList.CMCPHPCLinkComm.Single().m_strCommDeviceName);
        }

        [Fact]
        public void PCLinkInitialisesOnlyWithItsCableAttached()
        {
            MCPHComm attached = Template("PCLINK");
            attached.m_strCommDeviceName = "COM3";
            CMCPHService service = new CMCPHService();
            // Three devices: a PCLINK moved to COM3, an untouched PCLINK template (which the
            // second filter below addresses as COM1), and a MODEM template.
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

    /// <summary>
    /// The USB serial port watch over the System.Management stand-in's device list file.
    /// </summary>
    public class SerialPortWatcherTests
    {
        [Fact]
        public void EachAddedAndRemovedPortOfASupportedManufacturerIsReported()
        {
            // A GUID in the name keeps this list apart from any other test's file.
            string deviceList = Path.Combine(Path.GetTempPath(), "dlspro-serialdevices-" + Guid.NewGuid() + ".txt");
            // The variable is set for the whole process before the watch starts.
            Environment.SetEnvironmentVariable("DLSPRO_SERIAL_DEVICES", deviceList);
            List<SerialPortWatcher.PortChangedEventArgs> added = new List<SerialPortWatcher.PortChangedEventArgs>();
            List<SerialPortWatcher.PortChangedEventArgs> removed = new List<SerialPortWatcher.PortChangedEventArgs>();
            EventHandler addHandler = (sender, e) => added.Add((SerialPortWatcher.PortChangedEventArgs)e);
            EventHandler removeHandler = (sender, e) => removed.Add((SerialPortWatcher.PortChangedEventArgs)e);
            SynchronizationContext previous = SynchronizationContext.Current;
            // Events posted through this context reach this thread only when it pumps messages,
            // which the wait loops do with Application.DoEvents.
            SynchronizationContext.SetSynchronizationContext(new WindowsFormsSynchronizationContext());
            try
            {
                SerialPortWatcher.comportAdded += addHandler;
                SerialPortWatcher.comportRemoved += removeHandler;
                // The handlers are attached before the watch starts, so the first change cannot be
                // missed.
                SerialPortWatcher.MonitorForNewPorts(true);
                // The unsupported manufacturer comes first, so it would be the one reported; a
                // two-port adapter adds COM5 and COM7 in one change.
                File.WriteAllText(deviceList, "Generic Serial (COM6);Acme;ACPI\\PNP0501\\1\nUSB Serial Port (COM5);FTDI;FTDIBUS\\VID_0403+PID_6001\\A1\n" +
                    "USB Serial Port (COM7);FTDI;FTDIBUS\\VID_0403+PID_6001\\A2\n");
                // Waits at most 10 seconds, sleeping 50 ms between rounds, until two additions
                // have arrived.
                for (DateTime end = DateTime.Now.AddSeconds(10); added.Count < 2 && DateTime.Now < end; Thread.Sleep(50))
                {
                    Application.DoEvents();
                }
                // The adapter is unplugged: both of its ports go in one change.
                File.WriteAllText(deviceList, "Generic Serial (COM6);Acme;ACPI\\PNP0501\\1\n");
                // Same wait, this time for the two removals.
                for (DateTime end = DateTime.Now.AddSeconds(10); removed.Count < 2 && DateTime.Now < end; Thread.Sleep(50))
                {
                    Application.DoEvents();
                }
            }
            finally
            {
                // The events are static, so they are detached even when a wait times out;
                // otherwise a later watcher would still call into this test's lists.
                SerialPortWatcher.comportAdded -= addHandler;
                SerialPortWatcher.comportRemoved -= removeHandler;
                SynchronizationContext.SetSynchronizationContext(previous);
                File.Delete(deviceList);
            }
            // Sorting makes the check ignore the order in which the two ports are reported. COM6
            // from the other manufacturer must not appear at all.
            Assert.Equal(new[] { "COM5", "COM7" }, added.Select(a => a.ComportName).OrderBy(n => n));
            Assert.All(added, a => Assert.Equal("FTDI", a.Manufacturer));
            Assert.Equal(new[] { "COM5", "COM7" }, removed.Select(a => a.ComportName).OrderBy(n => n));
        }
    }
}
