// Stand-in for System.Management.ObjectQuery: a WMI data query.
namespace System.Management
{
    public class ObjectQuery : ManagementQuery
    {
        public ObjectQuery(string queryString) : base(queryString)
        {
        }
    }
}
