/*
 * Describes a failed update step: the exception, the updater state at failure, an optional server
 * message and the payload kind involved. The three constructors add detail step by step, and
 * ServerMessage and Source can still be changed after construction.
 */
using System;

namespace TALTANOR.Update.Interface.UpdateEventArgs
{
    public class UpdateFailedEventArgs : EventArgs
    {
        private Exception _error;
        private UpdateState _updaterState;
        private string _message;
        private PayloadType _payloadType;

        /// <summary>
        /// With only an exception, the state is Failed, the message null and the source Undefined.
        /// </summary>
        public UpdateFailedEventArgs(Exception error)
        {
            _error = error;
            _updaterState = UpdateState.Failed;
            _payloadType = PayloadType.Undefined;
        }

        /// <summary>
        /// The caller picks the state, so it need not be Failed, for example Cancelled.
        /// </summary>
        public UpdateFailedEventArgs(Exception error, UpdateState state, string serverMessage)
        {
            _error = error;
            _updaterState = state;
            _message = serverMessage;
            _payloadType = PayloadType.Undefined;
        }

        public UpdateFailedEventArgs(Exception error, UpdateState state, string serverMessage, PayloadType source)
        {
            _error = error;
            _updaterState = state;
            _message = serverMessage;
            _payloadType = source;
        }

        public Exception Error
        {
            get { return _error; }
        }

        public UpdateState UpdaterState
        {
            get { return _updaterState; }
        }

        public string ServerMessage
        {
            get { return _message; }
            set { _message = value; }
        }

        public PayloadType Source
        {
            get { return _payloadType; }
            set { _payloadType = value; }
        }
    }
}
