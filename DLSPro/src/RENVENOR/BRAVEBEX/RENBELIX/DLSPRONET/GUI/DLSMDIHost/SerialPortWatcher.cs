using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Management;
using System.Threading.Tasks;
using Renvenor.BRAVEBEX.Common;

namespace RENVENOR.BRAVEBEX.RENBELIX.DLSPRONET.GUI.DLSMDIHost
{
    /// <summary>
    /// Watches the system for serial ports being added or removed
    /// </summary>
    public sealed class SerialPortWatcher : IDisposable
    {
        /// <summary>
        /// Raises an event for every device change on the machine, not only serial ports.
        /// </summary>
        private ManagementEventWatcher managementEventWatcher;
        /// <summary>
        /// Captured in the constructor so the port rescans run on the creating thread's
        /// synchronization context.
        /// </summary>
        private TaskScheduler taskScheduler;
        private static SerialPortWatcher singletonInstance;
        private List<COMPortInfo> comPortInfos;
        /// <summary>
        /// False until the first scan finishes, so the startup scan fills the baseline without
        /// raising added or removed events.
        /// </summary>
        private static bool initialized = false;
        private static bool filterSerialPortByManufacturer = true;
        /// <summary>
        /// Pipe-separated list of manufacturers matched exactly against the WMI Manufacturer value;
        /// replaced by configuration when that value is not empty.
        /// </summary>
        private static string supportedManufacturerList = "Prolific|Keyspan|FTDI|STMicroelectronics";

        /// <summary>
        /// Event fired when a new serial port is plugged in by monitoring PnPEntity for new serial ports
        /// </summary>
        public static event EventHandler comportAdded;

        /// <summary>
        /// Event fired when a new serial port is removed by monitoring PnPEntity for removed ports
        /// </summary>
        public static event EventHandler comportRemoved;

        /// <summary>
        /// Stops the monitoring for any new serial ports
        /// </summary>
        public void Dispose()
        {
            managementEventWatcher.Stop();
            managementEventWatcher.Dispose();
        }

        /// <summary>
        /// Monitors the serial ports on the system for ports that are added or removed since the last time they were checked.
        /// </summary>
        /// <param name="filterSerialPortByManufacturer">Filter all the usb com port based on manufacturers, only com port of some manufacturers could be available </param>
        internal static void MonitorForNewPorts(bool filterSerialPortByManufacturer)
        {
            // Updated on every call, but the manufacturer list is read only when the single
            // instance is first created.
            SerialPortWatcher.filterSerialPortByManufacturer = filterSerialPortByManufacturer;
            if (singletonInstance == null)
            {
                String value = ConfigurationHelper.SupportedManufacturerListForUsbComPorts;
                // Only an exact empty string falls back to the built-in list; a null value
                // replaces it.
                supportedManufacturerList = String.Empty == value ? supportedManufacturerList : value;
                singletonInstance = new SerialPortWatcher();
                // Runs synchronously here, so the first scan completes before this method returns.
                singletonInstance.CheckForNewPortsAsync();
            }
        }

        private SerialPortWatcher()
        {
            // Throws InvalidOperationException if the calling thread has no synchronization
            // context, so this must be created from a UI thread.
            taskScheduler = TaskScheduler.FromCurrentSynchronizationContext();
            // Capture a list of the current serial ports on the system
            comPortInfos = COMPortInfo.GetCOMPortsInfo();

            // Create a management event watcher that watches for device change events
            WqlEventQuery wqlEventQuery = new WqlEventQuery("SELECT * FROM Win32_DeviceChangeEvent");

            managementEventWatcher = new ManagementEventWatcher(wqlEventQuery);

            // The WMI event arrives on a background thread; the handler only schedules a rescan.
            managementEventWatcher.EventArrived += (sender, eventArgs) => this.CheckForNewPorts(eventArgs);

            // Start watching for device change events
            managementEventWatcher.Start();
        }

        /// <summary>
        /// Any time any device on the system is added or removed, this method is fired.  Since this Wmi
        /// event fires so frequently, the actual check for new ports runs asynchronously.
        /// </summary>
        /// <param name="args">The args that contain the details of the event that occurred</param>
        private void CheckForNewPorts(EventArrivedEventArgs args)
        {
            // Check for new ports asynchronously
            Task.Factory.StartNew(this.CheckForNewPortsAsync, System.Threading.CancellationToken.None, TaskCreationOptions.None, taskScheduler);
        }
        
        /// <summary>
        /// Compares a fresh scan with the stored list and raises an added or removed event for each
        /// port that came or went, then replaces the stored list.
        /// </summary>
        private void CheckForNewPortsAsync()
        {
            // Locks the list instance in use at entry; it is reassigned below, so a later pass
            // locks a different object.
            lock (comPortInfos)
            {

                // Get the COM ports that exist now
                List<COMPortInfo> latestComportInfos = COMPortInfo.GetCOMPortsInfo();
 

                if (comPortInfos != null && latestComportInfos != null)
                {
                    //Check for any new added comPortInfos 
                    if (latestComportInfos.Count > 0)
                    {
                        foreach (COMPortInfo newCOMPortInfo in latestComportInfos)
                        {
                            // Contains uses the overridden Equals, so ports match only by
                            // ShortName, e.g. "COM3".
                            if (!comPortInfos.Contains(newCOMPortInfo))
                            {
                                // Adding to the stored list here does not affect the removal
                                // check, since that looks for stored ports missing from the latest
                                // list.
                                comPortInfos.Add(newCOMPortInfo);
                                if (initialized)
                                {
                                    EventHandlerHelper.FireSafeEvent(comportAdded, this, new PortChangedEventArgs(newCOMPortInfo.ShortName, newCOMPortInfo.Description, newCOMPortInfo.Manufacturer));
                                }
                            }
                        }
                    }


                    //To check for any COM port has been removed
                    if (comPortInfos.Count > 0)
                    {
                        foreach (COMPortInfo storedComPortInfo in comPortInfos)
                        {
                            if (!latestComportInfos.Contains(storedComPortInfo))
                            {
                                if (initialized)
                                {
                                    EventHandlerHelper.FireSafeEvent(comportRemoved, this, new PortChangedEventArgs(storedComPortInfo.ShortName, storedComPortInfo.Description, storedComPortInfo.Manufacturer));
                                }
                            }
                        }
                    }

                }
                // Replaced even when both lists were equal, so the stored list always mirrors the
                // last scan.
                comPortInfos = latestComportInfos;
            }
            // Set after the first scan so later passes raise events.
            initialized = true;
        }



        /// <summary>
        /// Event arguments of the port changed event to get information from COMPortInfo for the person monitoring this event
        /// </summary>
        public class PortChangedEventArgs : EventArgs
        {
            /// <summary>
            /// The COM name (interface)
            /// </summary>
            public string ComportName { get; private set; }
            /// <summary>
            /// The description of the COM port
            /// </summary>            
            public string ComportDescription { get; private set; }
            /// <summary>
            /// The manufacturer of the COM port
            /// </summary>
            public string Manufacturer { get; private set; }

            /// <summary>
            /// Intialize the comprot event args object
            /// </summary>
            /// <param name="name"></param>
            /// <param name="description"></param>
            /// <param name="manufacturer"></param>
            public PortChangedEventArgs(string name, string description,string manufacturer)
            {
                this.ComportName = name;
                this.ComportDescription = description;
                this.Manufacturer = manufacturer;
            }
        }
        /// <summary>
        /// Internal class to setup a connection in WMI to actively monitor serial ports on the system.  This
        /// was taken off of internet article as additional security in WMI with the query connection
        /// </summary>
        internal class ProcessConnection
        {
            /// <summary>
            /// Return connection options
            /// </summary>
            /// <returns></returns>
            public static ConnectionOptions ProcessConnectionOptions()
            {
                // Impersonates the caller and enables privileges for the WMI connection.
                var options = new ConnectionOptions
                {
                    Impersonation = ImpersonationLevel.Impersonate,
                    Authentication = AuthenticationLevel.Default,
                    EnablePrivileges = true
                };
                return options;
            }

            /// <summary>
            /// Connect to the scope
            /// </summary>
            /// <param name="machineName"></param>
            /// <param name="options"></param>
            /// <param name="path"></param>
            /// <returns></returns>
            public static ManagementScope ConnectionScope(string machineName, ConnectionOptions options, string path)
            {
                ManagementScope connectScope = new ManagementScope();
                // Builds a path such as \\MACHINE\root\CIMV2; Connect throws if the namespace
                // cannot be reached.
                connectScope.Path = new ManagementPath(@"\\" + machineName + path);
                connectScope.Options = options;
                connectScope.Connect();
                return connectScope;
            }
        }
        /// <summary>
        /// Internal class to store the COM Port information based on a query searcher on serial ports.
        /// This class should not exist outside the SeialPortWatcher class.
        /// </summary>
        private class COMPortInfo
        {
            public string Name { get; set; }
            public string ShortName { get; set; }
            public string Description { get; set; }
            public string DeviceID { get; set; }
            public string Manufacturer { get; set; }
            public COMPortInfo()
            {

            }

            // Dotnet wants an over-ride of equals if any override of these ever occur
            public override bool Equals(object obj)
            {
                // Also false for null, since the is check fails on null.
                if (!(obj is COMPortInfo))
                    return false;

                // Equality is by ShortName only; two devices with the same COM name count as the
                // same port.
                return this.ShortName == (obj as COMPortInfo).ShortName;
            }

            // Dotnet wants an override of this method if Equals is ever over-ridden
            public override int GetHashCode()
            {
                // Throws if ShortName is null; GetCOMPortsInfo always sets it for ports it
                // returns.
                return this.ShortName.GetHashCode();
            }

            /// <summary>
            /// Utilizing the WMI class 
            /// </summary>
            /// <returns></returns>
            internal static List<COMPortInfo> GetCOMPortsInfo()
            {
                
                List<COMPortInfo> comPortInfos = new List<COMPortInfo>();
                
                ConnectionOptions options = ProcessConnection.ProcessConnectionOptions();
                ManagementScope connectionScope = ProcessConnection.ConnectionScope(Environment.MachineName, options, @"\root\CIMV2");

                // Only devices without a configuration error are listed, so a faulted adapter
                // looks removed.
                ObjectQuery objectQuery = new ObjectQuery("SELECT * FROM Win32_PnPEntity WHERE ConfigManagerErrorCode = 0");

                // Declare a management object searcher which searches with the following query format
                ManagementObjectSearcher comPortSearcher = new ManagementObjectSearcher(connectionScope, objectQuery);

                using (comPortSearcher)
                {
                    // For any results found format string and set properties
                    string caption = null;
                    foreach (ManagementObject device in comPortSearcher.Get())
                    {
                        if (device != null)
                        {
                            object captionObj = device["Caption"];
                            if (captionObj != null)
                            {
                                caption = captionObj.ToString();
                                // Serial devices are recognised by a caption like "USB Serial Port
                                // (COM3)".
                                if (caption.Contains("(COM"))
                                {
                                    object manufacturerObj = device["Manufacturer"];
                                    // Devices with no manufacturer value are skipped even when
                                    // filtering is off.
                                    if (manufacturerObj != null)
                                    {
                                        string manufacturerName = manufacturerObj.ToString();
                                        // Rebuilt on each device; matching is exact and
                                        // case-sensitive.
                                        List<string> manufacturerList= new List<string>(supportedManufacturerList.Split('|'));
                                        if (filterSerialPortByManufacturer && !manufacturerList.Contains(manufacturerName))
                                        {
                                            Log.Info("USB COM Port found and ignored! Manufacturer: "+ manufacturerName + " Description: " + caption );
                                        }

                                        else
                                        {

                                            COMPortInfo com_port = new COMPortInfo();
                                            // Takes the text from the last "(COM" and strips
                                            // brackets, e.g. "USB Serial Port (COM3)" gives
                                            // "COM3".
                                            com_port.ShortName = caption.Substring(caption.LastIndexOf("(COM")).Replace("(", string.Empty).Replace(")", string.Empty);
                                            com_port.Description = caption;
                                            // Throws NullReferenceException if DeviceID or Name is
                                            // missing.
                                            com_port.DeviceID = device["DeviceID"].ToString();
                                            com_port.Name = device["Name"].ToString();
                                            com_port.Manufacturer = device["Manufacturer"].ToString();
                                            comPortInfos.Add(com_port);
                                        }
                                    }

                                }

                            }



                        }
                    }


                }
                return comPortInfos;
            }
        }
    }
}
