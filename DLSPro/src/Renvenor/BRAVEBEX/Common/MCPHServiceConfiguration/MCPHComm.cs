namespace Renvenor.BRAVEBEX.Common.MCPHServiceConfiguration
{
    /// <summary>
    /// One communication device of the MCPH service: its type (the name of its Archives template)
    /// and the serial port it uses.
    /// </summary>
    public abstract class MCPHComm
    {
        public string m_strModemType;
        public string m_strCommDeviceName;
        public int m_iBaudRate;

        public override string ToString()
        {
            return m_strModemType + " (" + m_strCommDeviceName + ")";
        }
    }
}
