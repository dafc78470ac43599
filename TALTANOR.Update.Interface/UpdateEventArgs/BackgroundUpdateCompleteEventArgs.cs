/*
 * Wraps one updater, fixed at construction, so a handler serving several updaters can tell which
 * one raised the event.
 */
using System;

namespace TALTANOR.Update.Interface.UpdateEventArgs
{
    public class BackgroundUpdateCompleteEventArgs : EventArgs
    {
        private IUpdater _updater;

        public BackgroundUpdateCompleteEventArgs(IUpdater updater)
        {
            _updater = updater;
        }

        public IUpdater Updater
        {
            get { return _updater; }
        }
    }
}
