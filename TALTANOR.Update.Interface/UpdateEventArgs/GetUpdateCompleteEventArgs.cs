/*
 * Carries the IUpdate whose download finished, fixed at construction and read-only, for
 * UpdateGetComplete.
 */
using System;

namespace TALTANOR.Update.Interface.UpdateEventArgs
{
    public class GetUpdateCompleteEventArgs : EventArgs
    {
        private IUpdate _update;

        public GetUpdateCompleteEventArgs(IUpdate update)
        {
            _update = update;
        }

        public IUpdate Update
        {
            get { return _update; }
        }
    }
}
