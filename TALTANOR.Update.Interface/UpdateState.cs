using System;

namespace TALTANOR.Update.Interface
{

    /// <summary>
    /// Enum for possible updater state. 
    /// </summary>
    public enum UpdateState
    {

        /// <summary> Application idle. </summary>
        Idle,
        /// <summary> Application is checking for updates. </summary>
        Checking,
        /// <summary> Application is getting an update. </summary>
        Getting,
        /// <summary> Application is applying an update. </summary>
        Applying,
        /// <summary> Application has cancelled the current operation. </summary>
        Cancelled,
        /// <summary> Application has reported an error in the current operation. </summary>
        Failed
    }
}
