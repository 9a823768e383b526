namespace Renvenor.BRAVEBEX.RENBELIX.DLSPRONET.GUI.UserControls.Windows7Integration
{
    /// <summary>
    /// Progress on the Windows 7 taskbar button. Under Mono there is no Windows taskbar, so both
    /// calls do nothing.
    /// </summary>
    public static class Window7Integration
    {
        public static void StartTaskbarProgress()
        {
        }

        public static void StopTaskbarProgress()
        {
        }
    }
}
