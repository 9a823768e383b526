using System.ComponentModel;

namespace Renvenor.BRAVEBEX.RENBELIX.DLSPRONET.GUI.UserControls.MCPHClient
{
    /// <summary>
    /// Editor of a PC-Link: its serial port and baud rate.
    /// </summary>
    public class DSCPCLinkConfigurationControl : MCPHCommEditorControl
    {
        public event PropertyChangedEventHandler PropertyChanged;

        protected override void OnFieldChanged(string fieldName)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(fieldName));
        }
    }
}
