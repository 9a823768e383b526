namespace Renvenor.BRAVEBEX.Common.MCPHServiceConfiguration
{
    /// <summary>
    /// A PC-Link: the serial cable from this computer straight to a panel.
    /// </summary>
    public class PCLinkMCPHComm : MCPHComm
    {
    }
}
