/*
 * Converts the MCPH service settings between a CMCPHService object and XML text, so settings read
 * from or sent to the service as strings pass through one shared serializer in both directions.
 */
using System.IO;
using System.Xml.Serialization;

namespace Renvenor.BRAVEBEX.Common.MCPHServiceConfiguration
{
    /// <summary>
    /// Turns MCPH service settings into XML and back.
    /// </summary>
    public static class MCPHConfig
    {
        /// <summary>
        /// Created once for the class and used by both methods.
        /// </summary>
        private static readonly XmlSerializer serializer = new XmlSerializer(typeof(CMCPHService));

        public static CMCPHService DeserializeFromString(string xml)
        {
            using (StringReader reader = new StringReader(xml))
            {
                return (CMCPHService)serializer.Deserialize(reader);
            }
        }

        public static string SerializeToString(CMCPHService service)
        {
            using (StringWriter writer = new StringWriter())
            {
                serializer.Serialize(writer, service);
                return writer.ToString();
            }
        }
    }
}
