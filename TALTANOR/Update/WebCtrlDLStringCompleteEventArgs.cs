using System;

namespace TALTANOR.Update
{
    /// <summary>
    /// Tells the listeners of a finished string download whether it completes an update check.
    /// </summary>
    public class WebCtrlDLStringCompleteEventArgs : EventArgs
    {
        public bool UpdateCheckComplete { get; set; }
    }
}
