using System.ComponentModel;

namespace Renvenor.BRAVEBEX.RENBELIX.DLSPRONET.GUI.UserControls.MCPHClient
{
    /// <summary>
    /// Editor of a modem: its serial port, baud rate and initialisation string.
    /// </summary>
    public class RENBELIXModemConfigurationControl : MCPHCommEditorControl
    {
        public event PropertyChangedEventHandler PropertiesChanged;

        public RENBELIXModemConfigurationControl()
        {
            AddField("Initialisation string", "m_strInitString");
        }

        protected override void OnFieldChanged(string fieldName)
        {
            PropertiesChanged?.Invoke(this, new PropertyChangedEventArgs(fieldName));
        }
    }
}
