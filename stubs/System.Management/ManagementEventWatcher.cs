// Stand-in for System.Management.ManagementEventWatcher: raises Win32_DeviceChangeEvent whenever
// the device list file is written, created, renamed or deleted.
using System.IO;

namespace System.Management
{
    public class ManagementEventWatcher : IDisposable
    {
        private FileSystemWatcher fileWatcher;

        public event EventArrivedEventHandler EventArrived;

        public ManagementEventWatcher(WqlEventQuery query)
        {
            // Other query classes throw NotSupportedException here, while the real watcher takes
            // any WQL event query.
            query.CheckClass("Win32_DeviceChangeEvent");
        }

        public void Start()
        {
            string folder = Path.GetDirectoryName(DeviceList.FilePath);
            Directory.CreateDirectory(folder);
            fileWatcher = new FileSystemWatcher(folder, Path.GetFileName(DeviceList.FilePath));
            fileWatcher.Changed += DeviceListChanged;
            fileWatcher.Created += DeviceListChanged;
            fileWatcher.Deleted += DeviceListChanged;
            fileWatcher.Renamed += DeviceListChanged;
            fileWatcher.EnableRaisingEvents = true;
        }

        public void Stop()
        {
            fileWatcher.Dispose();
        }

        public void Dispose()
        {
            fileWatcher?.Dispose();
        }

        private void DeviceListChanged(object sender, FileSystemEventArgs e)
        {
            EventArrived?.Invoke(this, new EventArrivedEventArgs());
        }
    }
}
