// Stand-in for System.Management.ManagementScope: only this machine's root\CIMV2 namespace is
// served.
namespace System.Management
{
    public class ManagementScope
    {
        public ManagementPath Path { get; set; }
        public ConnectionOptions Options { get; set; }

        public void Connect()
        {
            // Unlike real Connect, any other namespace path throws here.
            if (!string.Equals(Path.Path, @"\\" + Environment.MachineName + @"\root\CIMV2", StringComparison.OrdinalIgnoreCase))
            {
                throw new NotSupportedException("Only this machine's root\\CIMV2 is served: " + Path.Path);
            }
        }
    }
}
