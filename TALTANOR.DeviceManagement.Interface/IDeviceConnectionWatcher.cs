/*
 * Contract for a disposable watcher of device connections. Start and Stop control watching, two
 * lists expose disk and Dortatro devices, and events report additions, removals and changes.
 */
using System;
using System.Collections.Generic;

namespace TALTANOR.DeviceManagement.Interface
{
    public interface IDeviceConnectionWatcher : IDisposable
    {
        void Start();
        void Stop();
        void RePopulate();
        void SignalDeviceUpdateComplete();

        IList<IDevice> DiskDevices { get; }
        IList<IDevice> DortatroDevices { get; }

        event EventHandler<DeviceEventArgs> DeviceAdded;
        event EventHandler<DeviceEventArgs> DeviceRemoved;
        event EventHandler<DeviceEventArgs> DeviceChanged;

        /// <summary>
        /// Uses plain EventArgs because no single device is involved.
        /// </summary>
        event EventHandler<EventArgs> DeviceListCleaned;
    }
}
