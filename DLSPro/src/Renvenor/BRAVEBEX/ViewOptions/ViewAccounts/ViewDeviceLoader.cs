namespace Renvenor.BRAVEBEX.ViewOptions.ViewAccounts
{
    /// <summary>
    /// Loads the options of a panel from its definition file.
    /// </summary>
    public class ViewDeviceLoader
    {
        private static readonly ViewDeviceLoader instance = new ViewDeviceLoader();

        public static ViewDeviceLoader GetInstance()
        {
            return instance;
        }

        public ViewDevice LoadDevice(string fileName)
        {
            return LoadDeviceDirect(fileName);
        }

        public static ViewDevice LoadDeviceDirect(string fileName)
        {
            return new ViewDevice(fileName);
        }
    }
}
