// Stand-in for System.Management.WqlEventQuery: a WMI event query.
namespace System.Management
{
    public class WqlEventQuery : ManagementQuery
    {
        public WqlEventQuery(string queryString) : base(queryString)
        {
        }
    }
}
