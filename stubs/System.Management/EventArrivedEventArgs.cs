// Stand-in for System.Management.EventArrivedEventArgs: a WMI event has arrived.
namespace System.Management
{
    public delegate void EventArrivedEventHandler(object sender, EventArrivedEventArgs e);

    public class EventArrivedEventArgs : EventArgs
    {
    }
}
