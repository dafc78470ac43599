/*
 * Result of applying an update, filled through setters rather than a constructor: success flag,
 * error code, message and an optional IUpdateEx.
 */
using System;

namespace TALTANOR.Update.Interface.UpdateEventArgs
{
    public class ApplyUpdateCompleteEventArgs : EventArgs
    {
        private bool _successful;
        private uint _errorCode;
        /// <summary>
        /// Starts empty so Message is not null when unset; the other fields default to false, 0 and
        /// null.
        /// </summary>
        private string _message = "";
        private IUpdateEx _updateEx;

        public bool Successful
        {
            get { return _successful; }
            set { _successful = value; }
        }

        public uint ErrorCode
        {
            get { return _errorCode; }
            set { _errorCode = value; }
        }

        public string Message
        {
            get { return _message; }
            set { _message = value; }
        }

        public IUpdateEx UpdateEx
        {
            get { return _updateEx; }
            set { _updateEx = value; }
        }
    }
}
