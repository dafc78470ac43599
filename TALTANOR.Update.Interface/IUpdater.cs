/*
 * Checks for, downloads and applies one update, reporting each phase through begin, progress and
 * complete events, with UpdateFailed shared by all phases. The event args show the data flow: the
 * check yields an IUpdate or IUpdateEx, the download completes with an IUpdate, and ApplyUpdate
 * takes an IUpdate.
 */
using System;
using TALTANOR.Update.Interface.UpdateEventArgs;
using TALTANOR.DeviceManagement.Interface;


namespace TALTANOR.Update.Interface
{

    public interface IUpdater
    {

        string Type { get; }

        UpdateState State { get; }

        void CheckForUpdates(bool ousChk, bool ousDRChk);

        void Cancel();

        void DeletePartialDownload(IUpdate update);

        void GetUpdate(string path);

        void ApplyUpdate(IUpdate update);

        void ActivateDevice();

        bool RestartOnApply { get; }

        IDevice UpdateDevice { get; }

        string ActivationMethod { get; }

        event EventHandler<ApplyStatusChangedEventArgs> ApplyStatusChanged;

        event EventHandler UpdateCheckBegin;

        event EventHandler<UpdateProgressChangedEventArgs> UpdateCheckProgressChanged;

        event EventHandler<CheckUpdatesCompleteEventArgs> UpdateCheckComplete;

        event EventHandler UpdateGetBegin;

        event EventHandler<UpdateProgressChangedEventArgs> UpdateGetProgressChanged;

        event EventHandler<GetUpdateCompleteEventArgs> UpdateGetComplete;

        event EventHandler UpdateGetCancelled;

        event EventHandler<ApplyUpdateBeginEventArgs> UpdateApplyBegin;

        /// <summary>
        /// Unlike the check and get progress events, apply progress carries no byte counts or
        /// percentage.
        /// </summary>
        event EventHandler UpdateApplyProgressChanged;

        event EventHandler<ApplyUpdateCompleteEventArgs> UpdateApplyComplete;

        event EventHandler<UpdateFailedEventArgs> UpdateFailed;
    }
}
