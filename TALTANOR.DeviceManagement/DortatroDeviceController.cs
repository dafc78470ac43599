using System;
using System.Collections.Generic;
using System.IO;
using TALTANOR.Common;
using System.Management;
using System.Windows.Forms;
using TALTANOR.DeviceManagement.Properties;
using TALTANOR.DeviceManagement.Interface;


namespace TALTANOR.DeviceManagement
{
    /// <summary>
    /// Watches for new, and removal of, Dortatro Devices
    /// </summary>
    public class DortatroDeviceController : DeviceControllerBase
    {
        #region Events
        public override event EventHandler<DeviceEventArgs> DeviceAdded;

        public override event EventHandler<DeviceEventArgs> DeviceRemoved;

        #endregion

        /// <summary>
        /// Default constructor.
        /// </summary>
        public DortatroDeviceController() : base () 
        {
      
        }

     
        
        /// <summary>
        /// Overloaded method.  Adds and a device to the list from a driveInfo
        /// </summary>
        /// <param name="drive"></param>
        protected override void AddDevice(DriveInfo drive)
        {
            // Returns null when the factory gives no device; the drive is then neither listed nor
            // announced.
            IDevice device = DeviceFactory.CreateDevice(drive);

            if (device == null)
                return;

            // A device that looks licensed is initialised before it is stored, so listeners never
            // see a licensed device whose info failed to load.
            if (device.IsDortatroDevice)
            {
                try
                {
                    // Only DeviceInitException is caught here; any other exception from
                    // initialisation leaves AddDevice before the device is stored or announced.
                    device.InitDeviceInfo();
                }
                catch (DeviceInitException dive)
                {
                    string initErrorMessage = "";
                    initErrorMessage += DevMgmt_Resources.Text_DeviceInit_Error;
                    initErrorMessage += Environment.NewLine;
                    initErrorMessage += Environment.NewLine;
                    // The message reads the inner exception, so DeviceInitException must always be
                    // thrown with one set.
                    initErrorMessage += "[" + dive.InnerException.Message + "]";

                    TopMostMessageBox.Show(
                        initErrorMessage,
                      System.Windows.Forms.Application.ProductName,
                        MessageBoxButtons.OK,
                        MessageBoxIcon.Warning); 

                    // Create as disk drive until the problem is resolved
                    device = DeviceFactory.CreateDiskDrive(device.DriveLetter);;                 
                }               
            }

            // This is checked again because a failed initialisation above swaps the device for a
            // plain disk drive.
            if (device.IsDortatroDevice)
            {
                m_dortatroDevices.Add(device);
            }
            else
            {
                m_diskDevices.Add(device);

            }

            // notify interested parties about new device...
            DelegateMarshaller.ProcessDelegate(DeviceAdded, this, new DeviceEventArgs(device));
        }

        /// <summary>
        /// Overloaded method to remove the device from the lists
        /// </summary>
        /// <param name="drive"></param>
        protected override void RemoveDevice(DriveInfo drive)
        {
            IDevice lDevice = null;

            // Disk drives are searched before licensed devices, and the loop stops at the first
            // list that held the drive, so only one DeviceRemoved is raised per drive.
            foreach (List<IDevice> lDeviceList in new List<IDevice>[] { m_diskDevices, m_dortatroDevices })
            {
                DeviceListSearcher lSearcher = new DeviceListSearcher(drive.Name);

                // Find returns null when this list lacks the drive; Remove(null) then returns
                // false and the search goes on to the next list.
                lDevice = lDeviceList.Find(lSearcher.FindDevice);
                
                // A drive found in neither list raises no event.
                if (lDeviceList.Remove(lDevice))
                {
                    // notify any interested parties that a valid device (Service Diag, SOLUS, Vantage Pro) was removed.
                    DelegateMarshaller.ProcessDelegate(DeviceRemoved, this, new DeviceEventArgs(lDevice));
                    break;
                }
            }
        } 

    }

    /// <summary>
    /// Searches for a specific device stored in a list of devices
    /// </summary>
    public class DeviceListSearcher
    {
        #region Member Variables
        string _driveName;
        #endregion

        /// <summary>
        /// Default constructor searches for the drive name
        /// </summary>
        /// <param name="driveName"></param>
        public DeviceListSearcher(string driveName)
        {
            _driveName = driveName;
        }


        public bool FindDevice(IDevice device)
        {
            // DriveInfo.Name ends in a separator, as in "E:\", while stored drive letters do not
            // ("E:"), so the separator is trimmed before a case-insensitive compare.
            return String.Compare(device.DriveLetter, _driveName.TrimEnd(Path.DirectorySeparatorChar), true) == 0 ;
        }
    }

    /// <summary>
    /// Class to search a DriveInfo list for new drives, removed drives,
    /// or a specific drive.
    /// </summary>
    public class DriveInfoSearcher
    {
        #region Member Variables
        private List<DriveInfo> _cachedDriveList;
        private string _driveName;
        #endregion

        /// <summary>
        /// Determines the type of disk drive that the DriveInfo is referring to.
        /// </summary>
        /// <param name="driveInfo"></param>
        /// <returns>
        /// True if it is a disk drive.  False, if it is not.
        /// </returns>
        public static bool IsDiskDrive(DriveInfo driveInfo)
        {
            bool lIsDiskDrive = false;

            // A ready drive whose volume label the device settings class as licensed is never
            // counted as a disk drive, whatever its drive type.
            if (driveInfo.IsReady && DeviceSettings.IsDortaTroDevice(driveInfo.VolumeLabel))
                return false;

            // Fixed, removable, CD-ROM and network drives count as disks; any other type, such as
            // a RAM disk or an unknown type, does not.
            switch (driveInfo.DriveType)
            {
                case DriveType.Fixed:
                    lIsDiskDrive = true;
                    break;
                case DriveType.Removable:
                    lIsDiskDrive = true;
                    break;
                case DriveType.CDRom:
                    lIsDiskDrive = true;
                    break;
                case DriveType.Network:
                    lIsDiskDrive = true;
                    break;
            }

            return lIsDiskDrive;
        }
        

        /// <summary>
        /// Determines if the DriveInfo drive is ready.
        /// </summary>
        /// <param name="driveInfo"></param>
        /// <returns>
        /// True if it is ready
        /// </returns>
        public static bool IsReadyDrive(DriveInfo driveInfo)
        {
            return driveInfo.IsReady;
        }

       
        /// <summary>
        /// Finds the difference between two DriveInfo lists and
        /// returns a new list with the removed DriveInfo objects
        /// </summary>
        /// <param name="originalDriveList"></param>
        /// <param name="newDriveList"></param>
        /// <returns>
        /// A new DriveInfo list with objects removed
        /// </returns>
        public static List<DriveInfo> FindRemovedDrives(List<DriveInfo> originalDriveList,
                                                        List<DriveInfo> newDriveList)
        {
            List<DriveInfo> removedDrives = new List<DriveInfo>();
            DriveInfoSearcher dis;
            DriveInfo remainingDriveInfo;
            // This costs one linear search of the new list for each original drive, so it is
            // O(n·m); drive lists are small.
            foreach (DriveInfo driveInfo in originalDriveList)
            {
                remainingDriveInfo = null;
                dis = new DriveInfoSearcher(driveInfo.Name);
                // A drive missing from the new list, compared case-insensitively by name, counts
                // as removed.
                remainingDriveInfo = newDriveList.Find(dis.HasDrive);

                if (remainingDriveInfo == null)
                {
                    removedDrives.Add(driveInfo);
                }
            }

            return removedDrives;
        }


        #region Properties / Overloaded Constructors
        /// <summary>
        /// Default constructor that searches for the drive
        /// name using Find
        /// </summary>
        /// <param name="driveName"></param>
        public DriveInfoSearcher(string driveName)
        {
            _driveName = driveName;
            // This instance only serves HasDrive; IsNewDevice on it always returns true because
            // the cached list is empty.
            _cachedDriveList = new List<DriveInfo>();
        }

        /// <summary>
        /// Overloaded constructor that searches for drive name
        /// using FindAll
        /// </summary>
        /// <param name="cachedDriveList"></param>
        public DriveInfoSearcher(List<DriveInfo> cachedDriveList)
        {
            // This instance only serves IsNewDevice; HasDrive on it always returns false because
            // the name is null.
            _driveName = null;
            _cachedDriveList = cachedDriveList;
        }

        #endregion

        /// <summary>
        /// Determines if a drive is new.
        /// </summary>
        /// <param name="driveInfo"></param>
        /// <returns>
        /// True if the drive is new.  
        /// False if the drive was already in the list.
        /// </returns>
        public bool IsNewDevice(DriveInfo driveInfo)
        {
            foreach (DriveInfo cachedDrive in _cachedDriveList)
            {
                // Names are compared case-sensitively here, while HasDrive ignores case.
                if (cachedDrive.Name == driveInfo.Name)
                {
                    return false;
                }
            }

            return true;
        }

        /// <summary>
        /// Searches to see if a list has the specific drive name. Used over FindAll
        /// in which a faster performance.
        /// </summary>
        /// <param name="driveInfo"></param>
        /// <returns>
        /// True if it does have the drive.
        /// False if it does not have the drive.
        /// </returns>
        public bool HasDrive(DriveInfo driveInfo)
        {
            // A searcher without a name never matches, which keeps the list-based searcher from
            // matching anything.
            if (String.IsNullOrEmpty(_driveName))
            {
                return false;
            }
            return String.Compare(driveInfo.Name, _driveName, true) == 0 ;
        }

    }
}
