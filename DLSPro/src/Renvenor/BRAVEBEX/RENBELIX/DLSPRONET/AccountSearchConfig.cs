namespace Renvenor.BRAVEBEX.RENBELIX.DLSPRONET
{
    /// <summary>
    /// The account search settings. Only a main window handler that no menu item calls asks for
    /// them, and the search has no settings in this program, so there is nothing to show.
    /// </summary>
    public static class AccountSearchConfig
    {
        public static void ShowConfigForm()
        {
        }
    }
}
