/*
 * Two settable flags sent with UpdateApplyBegin, both false until set; a handler can change them
 * and the raiser can read them back.
 */
using System;

namespace TALTANOR.Update.Interface.UpdateEventArgs
{
    public class ApplyUpdateBeginEventArgs : EventArgs
    {
        private bool _closeApp;
        private bool _lockApp;

        public bool CloseApp
        {
            get { return _closeApp; }
            set { _closeApp = value; }
        }

        public bool LockApp
        {
            get { return _lockApp; }
            set { _lockApp = value; }
        }
    }
}
