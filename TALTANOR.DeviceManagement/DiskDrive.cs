/*
 * Wraps a DriveInfo as an IDevice for ordinary drives: fixed, removable, optical and network. The
 * constructor caches a drive letter, an initial volume name and an image index taken from the
 * drive type. Name, IsReady and DriveType query the wrapped DriveInfo on each call, so media
 * changes show up without rebuilding the object. ReadDeviceDirectory resolves paths against the
 * cached drive letter. GetDefaultName gives the localized fallback text used in display names.
 */
using System;
using TALTANOR.DeviceManagement.Interface;
using System.IO;
using TALTANOR.Common;
using System.Drawing;
using TALTANOR.DeviceManagement.Properties;

namespace TALTANOR.DeviceManagement
{
    /// <summary>
    /// The DiskDrive class implements a physical disk drive connected to the system.
    ///  This class can be be any type of drive except for licensed devices.  This includes
    ///  hard drives, Floppy Drives, USB drives and etc.
    /// </summary>
    public class DiskDrive : IDevice
    {
        #region Member Vaiables
        protected string m_driveLetter;
        protected string m_volumeName = string.Empty;
        protected bool m_IsDortatroDevice;
        protected DriveInfo m_DriveInfo;
        /// <summary>
        /// Set once in the constructor from the drive type and returned for both the selected and
        /// the unselected image.
        /// </summary>
        private int _imageIndex;
        #endregion

        public DiskDrive(DriveInfo driveInfo)
        {
            m_DriveInfo = driveInfo;
            // The trailing separator and any spaces are trimmed, so a drive named "C:\" is stored
            // as "C:". Both the display name and the path handling rely on this form.
            m_driveLetter = driveInfo.Name.TrimEnd(' ', Path.DirectorySeparatorChar);

            if (driveInfo.IsReady && !string.IsNullOrEmpty(driveInfo.VolumeLabel))
            {
                m_volumeName = driveInfo.VolumeLabel;
            }

            // A ready network drive shows the localized network-drive text instead of its share
            // label.
            if (driveInfo.IsReady && driveInfo.DriveType == DriveType.Network)
                m_volumeName = DevMgmt_Resources.Text_Network_Drive;

            _imageIndex = GetImageIndex(this);
           
        }

        #region IDevice Members

        public void InitDeviceInfo()
        {
            //Not really needed
        }

        public string Name
        {
            get
            {
                // Recomputed on every call and written back to m_volumeName, so the name follows
                // the drive's current label and readiness rather than the one seen at
                // construction.
                m_volumeName = IsReady ? m_DriveInfo.VolumeLabel : String.Empty;

                if (m_DriveInfo.DriveType == DriveType.Network)
                {
                    m_volumeName = GetDefaultName(this);
                }

                // For example, a ready drive "C:" labelled "DATA" shows as "<C:> DATA". The same
                // drive with no label shows as "<C:> " plus the Local Disk text. A drive type with
                // no default text leaves only "<C:> ".
                return m_volumeName != String.Empty ? 
                                    "<" + m_driveLetter + "> " + m_volumeName :
                                     "<" + m_driveLetter + "> " + GetDefaultName(this);
            }
        }

        public string DriveLetter
        {
            get { return m_driveLetter; }
        }


        public string DataFolderPath
        {
            get { return TALTANOR.Common.CommonResources.ApplicationDataFolder; }
        }

        public bool IsDortatroDevice
        {
            get { return m_IsDortatroDevice; }
            set { m_IsDortatroDevice = value; }
        }

        public bool HasPresetFiles
        {
            get { return true; }
        }

        public bool IsReady
        {
            get { return m_DriveInfo.IsReady; }
        }

        public DriveType DriveType
        {
            get { return m_DriveInfo.DriveType; }
        }

        public string BundleName
        {
            get { throw new Exception("The method or operation is not implemented."); }
        }

        public string BuildNumber
        {
            get { throw new Exception("The method or operation is not implemented."); }
        }
         public Version Version
        {
            get { throw new Exception("The method or operation is not implemented."); }
        }
        public string SerialNumber
        {
            get { throw new Exception("The method or operation is not implemented."); }
        }

        public string DID
        {
            get { throw new Exception("The method or operation is not implemented."); }
        }

        public byte[] DeviceSerial
        {
            get { throw new Exception("The method or operation is not implemented."); }
        }



        public DirectoryInfo ReadDeviceDirectory(string path)
        {
            // Returns null rather than throwing when the drive has no medium; callers must check
            // for null.
            if (!IsReady)
            {
                return null;
            }

            if (string.IsNullOrEmpty(path))
            {
                // A null or empty path means the drive root, e.g. "C:\".
                path = m_driveLetter + Path.DirectorySeparatorChar;
            }

            // The drive letter is prefixed as-is with no separator, so callers pass paths like
            // "\Data", which become "C:\Data".
            path = path.StartsWith(m_driveLetter) ? path : path.Insert(0, m_driveLetter);

            if (!Directory.Exists(path))
                throw new DirectoryNotFoundException("ReadDeviceDirectory could not find path: " + path);

            return new DirectoryInfo(path);
        }


        public Image DeviceImage
        {
            get { return DevMgmt_Resources.Data_Files; }
        }

        public int UnselectedImageIndex
        {
            get { return _imageIndex; }
        }

        public int SelectedImageIndex
        {
            get { return _imageIndex; }
        }


        public string SubscriptionStatus
        {
            get { return "Unknown"; }
            set { }
        }
        #endregion

        /// <summary>
        /// Gets a default name for the drive if there is no volume name
        /// </summary>
        /// <param name="drive"></param>
        /// <returns>Default name of drive</returns>
        private static string GetDefaultName(DiskDrive drive)
        {
            // Unlisted types, such as Unknown, Ram or NoRootDirectory, map to an empty string.
            switch (drive.DriveType)
            {
                case DriveType.CDRom:
                    return DevMgmt_Resources.Text_CD_DVD_Drive;
                case DriveType.Fixed:
                    return DevMgmt_Resources.Text_Local_Disk;
                case DriveType.Removable:
                    return DevMgmt_Resources.Text_Removable_Disk;
                case DriveType.Network:
                    return DevMgmt_Resources.Text_Network_Drive;
                default:
                    return string.Empty;
            }            

        }

        /// <summary>
        /// Maps each drive type to a fixed image index; any type not listed gets 0.
        /// </summary>
        private static int GetImageIndex(DiskDrive drive)
        {
            switch (drive.DriveType)
            {
                case DriveType.Removable:
                    return 12;
                    
                case DriveType.CDRom:
                    return 14;
                    
                case DriveType.Fixed:
                    return 15;

                case DriveType.Network:
                    return 16;
                    
                default:
                    return 0;
            }         
        }
    }
}
