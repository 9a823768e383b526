// Stands in for DevComponents DotNetBar's ToastNotification: a transient window over its parent.
using System.Drawing;
using System.Windows.Forms;
using DevComponents.DotNetBar.Rendering;

namespace DevComponents.DotNetBar
{
    /// <summary>
    /// The glow drawn around a toast.
    /// </summary>
    public enum eToastGlowColor
    {
        Blue
    }

    /// <summary>
    /// Where a toast shows over its parent.
    /// </summary>
    public enum eToastPosition
    {
        TopCenter
    }

    /// <summary>
    /// Shows short messages in a window over a control that closes itself after a while.
    /// </summary>
    public static class ToastNotification
    {
        /// <summary>
        /// Shows the markup's text (and the image, if any) over the parent's form for the time
        /// given in milliseconds. A call from another thread shows the toast on the parent's thread.
        /// </summary>
        public static void Show(Control parent, string message, Image image, int timeoutInterval, eToastGlowColor glowColor, eToastPosition toastPosition)
        {
            if (parent.InvokeRequired)
            {
                parent.BeginInvoke(new MethodInvoker(() => Show(parent, message, image, timeoutInterval, glowColor, toastPosition)));
                return;
            }
            new ToastWindow(parent, message, image, timeoutInterval).Show(parent.FindForm());
        }
    }
}
