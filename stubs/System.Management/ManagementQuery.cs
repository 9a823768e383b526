// Stand-in for System.Management's WMI query classes: the query text and the WMI class it names.
namespace System.Management
{
    public abstract class ManagementQuery
    {
        protected ManagementQuery(string queryString)
        {
            QueryString = queryString;
        }

        public string QueryString { get; private set; }

        /// <summary>
        /// Fails for a query on a WMI class this stand-in does not serve.
        /// </summary>
        internal void CheckClass(string className)
        {
            if (QueryString.IndexOf(" FROM " + className, StringComparison.OrdinalIgnoreCase) < 0)
            {
                throw new NotSupportedException("Only " + className + " is served here: " + QueryString);
            }
        }
    }
}
