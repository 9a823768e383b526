namespace Renvenor.BRAVEBEX.Common.MCPHServiceConfiguration
{
    /// <summary>
    /// The settings of the MCPH communications service.
    /// </summary>
    public class CMCPHService
    {
        public CMCPHCommList m_mcphCommList = new CMCPHCommList();
    }
}
