// Stand-in for System.Management.ManagementPath: the path of a WMI namespace.
namespace System.Management
{
    public class ManagementPath
    {
        public ManagementPath(string path)
        {
            Path = path;
        }

        public string Path { get; set; }
    }
}
