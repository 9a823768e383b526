using Renvenor.BRAVEBEX.Common;

namespace Renvenor.BRAVEBEX.ViewOptions.ViewAccounts
{
    /// <summary>
    /// A panel of an account: its device type and, loaded when first asked, its options.
    /// </summary>
    public class ViewAccountDevice
    {
        private ViewDevice viewDevice;

        public ViewAccountDevice(Device device, ViewAccount owner)
        {
            Device = device;
            Owner = owner;
        }

        public Device Device { get; private set; }
        public ViewAccount Owner { get; private set; }

        /// <summary>
        /// The panel's options from its definition file, with the section text kept in the
        /// database.
        /// </summary>
        public ViewDevice ViewDevice
        {
            get
            {
                if (viewDevice == null)
                {
                    viewDevice = ViewDeviceLoader.LoadDeviceDirect(Device.FileName);
                    ViewOptionSectionNumbersHelper.ApplySectionInfo(viewDevice);
                }
                return viewDevice;
            }
        }
    }
}
