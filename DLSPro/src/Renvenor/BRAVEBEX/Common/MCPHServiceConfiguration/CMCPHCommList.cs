using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Serialization;

namespace Renvenor.BRAVEBEX.Common.MCPHServiceConfiguration
{
    /// <summary>
    /// The communication devices of the MCPH service, in their configured order.
    /// </summary>
    public class CMCPHCommList
    {
        [XmlElement("CMCPHPCLinkComm", typeof(PCLinkMCPHComm))]
        [XmlElement("CMCPHModemComm", typeof(ModemMCPHComm))]
        public List<MCPHComm> AllTypes { get; set; } = new List<MCPHComm>();

        /// <summary>
        /// The PC-Links among the devices.
        /// </summary>
        [XmlIgnore]
        public PCLinkMCPHComm[] CMCPHPCLinkComm
        {
            get { return AllTypes.OfType<PCLinkMCPHComm>().ToArray(); }
        }

        /// <summary>
        /// The first device of the given type; a template file holds one.
        /// </summary>
        public MCPHComm GetCommunicationDevice(string modemType)
        {
            return AllTypes.First(comm => string.Equals(comm.m_strModemType, modemType, StringComparison.OrdinalIgnoreCase));
        }
    }
}
