/*
 * Records one state transition of an updater: which updater, its previous state and its new state,
 * all fixed at construction. A handler can compare PreviousState and NewState, for example Getting
 * to Failed, to learn how a step ended.
 */
using System;

namespace TALTANOR.Update.Interface.UpdateEventArgs
{
    public class UpdaterStateChangedEventArgs : EventArgs
    {
        private IUpdater _updater;
        private UpdateState _previousState;
        private UpdateState _newState;

        public UpdaterStateChangedEventArgs(IUpdater updater, UpdateState previousState, UpdateState newState)
        {
            _updater = updater;
            _previousState = previousState;
            _newState = newState;
        }

        public IUpdater Updater
        {
            get { return _updater; }
        }

        public UpdateState PreviousState
        {
            get { return _previousState; }
        }

        public UpdateState NewState
        {
            get { return _newState; }
        }
    }
}
