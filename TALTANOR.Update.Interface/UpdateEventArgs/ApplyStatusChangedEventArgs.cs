/*
 * Carries one status message for ApplyStatusChanged, set at construction and read-only afterwards.
 */
using System;

namespace TALTANOR.Update.Interface.UpdateEventArgs
{
    public class ApplyStatusChangedEventArgs : EventArgs
    {
        private string _message;

        public ApplyStatusChangedEventArgs(string message)
        {
            _message = message;
        }

        public string Message
        {
            get { return _message; }
        }
    }
}
