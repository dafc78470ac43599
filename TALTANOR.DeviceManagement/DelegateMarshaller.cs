using System;
using System.ComponentModel;

namespace TALTANOR.DeviceManagement
{
    /// <summary>
    /// Raises an event for each of its handlers, on the handler's UI thread when the handler
    /// belongs to a control.
    /// </summary>
    public static class DelegateMarshaller
    {
        public static void ProcessDelegate(Delegate handlers, params object[] args)
        {
            if (handlers == null)
            {
                return;
            }

            foreach (Delegate handler in handlers.GetInvocationList())
            {
                ISynchronizeInvoke target = handler.Target as ISynchronizeInvoke;
                if (target != null && target.InvokeRequired)
                {
                    target.Invoke(handler, args);
                }
                else
                {
                    handler.DynamicInvoke(args);
                }
            }
        }
    }
}
