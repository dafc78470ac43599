/*
 * Result of an update check in one of two shapes, a plain IUpdate or an IUpdateEx. Each
 * constructor fills only its own pair of fields, so the other pair stays null and false.
 */
using System;

namespace TALTANOR.Update.Interface.UpdateEventArgs
{
    public class CheckUpdatesCompleteEventArgs : EventArgs
    {
        private IUpdate _update;
        private bool _updateFound;

        private IUpdateEx _updateEx;
        private bool _updateExFound;

        public CheckUpdatesCompleteEventArgs(bool found, IUpdate update)
        {
            // When found is false, the passed update is dropped and Update stays null.
            if (found)
            {
                _updateFound = found;
                _update = update;
            }
        }

        //OUS Upgrade
        public CheckUpdatesCompleteEventArgs(bool found, IUpdateEx update)
        {
            // Unlike the IUpdate constructor, every branch keeps the IUpdateEx even when found is
            // false; update must not be null here because RequireRegistration is read from it.
            if (found)
            {
                _updateExFound = found;
                _updateEx = update;
            }
            //If unit needs to register
            else if (update.RequireRegistration)
            {
                _updateEx = update;
            }
            else
            {
                _updateEx = update;
            }
        }

        public IUpdate Update
        {
            get { return _update; }
        }

        public bool UpdateFound
        {
            get { return _updateFound; }
        }

        public IUpdateEx UpdateEx
        {
            get { return _updateEx; }
        }

        public bool UpdateExFound
        {
            get { return _updateExFound; }
        }
    }
}
