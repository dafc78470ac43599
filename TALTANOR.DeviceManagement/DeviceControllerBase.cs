using System;
using System.Collections.Generic;
using System.IO;
using System.Windows.Forms;
using TALTANOR.DeviceManagement.Interface;

namespace TALTANOR.DeviceManagement
{
    /// <summary>
    /// Keeps the lists of attached drives: Start adds the drives attached now, then a timer on the
    /// UI thread compares the drive list each second and calls AddDevice or RemoveDevice for the
    /// drives that came or went.
    /// </summary>
    public abstract class DeviceControllerBase : IDeviceConnectionWatcher
    {
        protected List<IDevice> m_diskDevices = new List<IDevice>();
        protected List<IDevice> m_dortatroDevices = new List<IDevice>();
        private List<DriveInfo> m_drives = new List<DriveInfo>();
        private Timer m_timer;

        public virtual event EventHandler<DeviceEventArgs> DeviceAdded;
        public virtual event EventHandler<DeviceEventArgs> DeviceRemoved;
        public event EventHandler<DeviceEventArgs> DeviceChanged;
        public event EventHandler<EventArgs> DeviceListCleaned;

        protected abstract void AddDevice(DriveInfo drive);
        protected abstract void RemoveDevice(DriveInfo drive);

        public IList<IDevice> DiskDevices { get { return m_diskDevices; } }
        public IList<IDevice> DortatroDevices { get { return m_dortatroDevices; } }

        public void Start()
        {
            RePopulate();
            m_timer = new Timer();
            m_timer.Interval = 1000;
            m_timer.Tick += delegate { CheckDrives(); };
            m_timer.Start();
        }

        public void Stop()
        {
            if (m_timer != null)
            {
                m_timer.Dispose();
                m_timer = null;
            }
        }

        /// <summary>
        /// Empties both lists and adds every drive attached now again.
        /// </summary>
        public void RePopulate()
        {
            m_diskDevices.Clear();
            m_dortatroDevices.Clear();
            DelegateMarshaller.ProcessDelegate(DeviceListCleaned, this, EventArgs.Empty);

            m_drives = ReadyDrives();
            foreach (DriveInfo drive in m_drives)
            {
                AddDevice(drive);
            }
        }

        /// <summary>
        /// Compares the ready drives with those seen last time.
        /// </summary>
        protected void CheckDrives()
        {
            List<DriveInfo> drives = ReadyDrives();
            List<DriveInfo> newDrives = drives.FindAll(new DriveInfoSearcher(m_drives).IsNewDevice);
            List<DriveInfo> removedDrives = DriveInfoSearcher.FindRemovedDrives(m_drives, drives);
            m_drives = drives;

            foreach (DriveInfo drive in removedDrives)
            {
                RemoveDevice(drive);
            }
            foreach (DriveInfo drive in newDrives)
            {
                AddDevice(drive);
            }
        }

        private static List<DriveInfo> ReadyDrives()
        {
            return new List<DriveInfo>(DriveInfo.GetDrives()).FindAll(DriveInfoSearcher.IsReadyDrive);
        }

        public void SignalDeviceUpdateComplete()
        {
            DelegateMarshaller.ProcessDelegate(DeviceChanged, this, new DeviceEventArgs(null));
        }

        public void Dispose()
        {
            Stop();
        }
    }
}
