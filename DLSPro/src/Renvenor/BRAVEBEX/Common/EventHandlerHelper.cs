using System;
using System.ComponentModel;

namespace Renvenor.BRAVEBEX.Common
{
    public static class EventHandlerHelper
    {
        /// <summary>
        /// Calls each subscriber of the event, on its control's thread when it is a control's
        /// method; a subscriber that throws is logged and the others still run.
        /// </summary>
        public static void FireSafeEvent(EventHandler handler, object sender, EventArgs e)
        {
            if (handler == null)
            {
                return;
            }
            foreach (EventHandler subscriber in handler.GetInvocationList())
            {
                try
                {
                    ISynchronizeInvoke target = subscriber.Target as ISynchronizeInvoke;
                    if (target != null && target.InvokeRequired)
                    {
                        target.Invoke(subscriber, new object[] { sender, e });
                    }
                    else
                    {
                        subscriber(sender, e);
                    }
                }
                catch (Exception ex)
                {
                    Log.Error("Event handler " + subscriber.Method.Name + " failed", ex);
                }
            }
        }
    }
}
