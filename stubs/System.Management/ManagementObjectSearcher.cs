// Stand-in for System.Management.ManagementObjectSearcher: answers Win32_PnPEntity queries from
// the device list file.
using System.Collections.Generic;

namespace System.Management
{
    public class ManagementObjectSearcher : IDisposable
    {
        public ManagementObjectSearcher(ManagementScope scope, ObjectQuery query)
        {
            query.CheckClass("Win32_PnPEntity");
        }

        public IEnumerable<ManagementObject> Get()
        {
            return DeviceList.Read();
        }

        public void Dispose()
        {
        }
    }
}
