/*
 * Creates updaters for a device or for the application and runs them, either as a foreground
 * update or as background checks over one or many updaters. The mechanism type is read through
 * UpdateMechanismType and changed only through SetForUpdateType.
 */
using System;
using System.Collections.Generic;

using TALTANOR.Update.Interface.UpdateEventArgs;
using TALTANOR.DeviceManagement.Interface;

namespace TALTANOR.Update.Interface
{

    public interface IUpdateService
    {

        IUpdater CreateDeviceUpdater(IDevice device);

        IUpdater CreateApplicationUpdater();

        void DoUpdate(IUpdater updater);

        void Cancel();

        void DoBackgroundCheck(IUpdater updater);

        void DoBackgroundCheck(IList<IUpdater> updaters);

        /// <summary>
        /// Takes the args of an updater's UpdateCheckComplete, which hold either an IUpdate or an
        /// IUpdateEx.
        /// </summary>
        void ProcessBackgroundCheckingResult(CheckUpdatesCompleteEventArgs update);

        bool UpdateInProgress { get; }

        bool BackGroundCheckInProgress { get; }

        event EventHandler BackgroundCheckBegin;

        event EventHandler BackgroundCheckComplete;

        UpdateMechanismTypes UpdateMechanismType { get; }

        void SetForUpdateType(UpdateMechanismTypes type);
    }
}
