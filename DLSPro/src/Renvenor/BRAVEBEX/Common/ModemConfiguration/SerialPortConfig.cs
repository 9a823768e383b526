using Renvenor.BRAVEBEX.Common.MCPHServiceConfiguration;

namespace Renvenor.BRAVEBEX.Common.ModemConfiguration
{
    /// <summary>
    /// The serial port configuration being edited: the communication device that owns it.
    /// </summary>
    public class SerialPortConfig
    {
        public SerialPortConfig(MCPHComm mcphCommunicator)
        {
            MCPHCommunicator = mcphCommunicator;
        }

        public MCPHComm MCPHCommunicator { get; private set; }
    }
}
