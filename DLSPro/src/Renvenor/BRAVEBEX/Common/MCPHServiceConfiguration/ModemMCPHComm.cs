namespace Renvenor.BRAVEBEX.Common.MCPHServiceConfiguration
{
    /// <summary>
    /// A telephone modem on a serial port.
    /// </summary>
    public class ModemMCPHComm : MCPHComm
    {
        /// <summary>
        /// AT command string sent when the modem is initialised.
        /// </summary>
        public string m_strInitString;
    }
}
