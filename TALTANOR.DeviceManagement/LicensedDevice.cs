/*
 * Wraps a drive whose volume label selects a Device entry in DeviceSettings; the constructor looks
 * that entry up once, and the bundle name, image and image indexes are read from it. The serial
 * display stays empty until InitDeviceInfo asks SPIFInterface for it from the drive root, throwing
 * DeviceInitException when that call reports failure. Members declared with new hide the DiskDrive
 * ones, so callers holding a DiskDrive reference get the base members.
 */
using System;
using System.Drawing;
using System.IO;
using System.Text;
using TALTANOR.Common;
using TALTANOR.DeviceManagement.Interface;
using TALTANOR.DeviceManagement.Properties;

namespace TALTANOR.DeviceManagement
{
    /// <summary>
    /// A Dortatro device: a drive whose volume label names a device in DeviceSettings. Its data
    /// folder is the device type's root on the drive, and its serial is read from system.bin.
    /// </summary>
    public class LicensedDevice : DiskDrive, IDevice
    {
        private Device m_device;
        private string m_serialNumberDisplay = string.Empty;
        private string m_subscriptionStatus = DevMgmt_Resources.Text_DeviceInitialSubscriptionStatus;

        public LicensedDevice(DriveInfo driveInfo) : base(driveInfo)
        {
            m_IsDortatroDevice = true;
            m_device = DeviceSettings.GetDevice(m_volumeName);
        }

        /// <summary>
        /// The drive root path goes in as a StringBuilder and the display string is written into
        /// serial; on failure m_serialNumberDisplay keeps its earlier value.
        /// </summary>
        public new void InitDeviceInfo()
        {
            StringBuilder serial = new StringBuilder();
            if (!SPIFInterface.GetDeviceSerialNumberDisplayString(new StringBuilder(m_DriveInfo.RootDirectory.FullName), serial, false))
            {
                throw new DeviceInitException(DevMgmt_Resources.Text_DeviceInit_Error, new Exception(DevMgmt_Resources.Text_SPIF_SerialNumber_Error));
            }
            m_serialNumberDisplay = serial.ToString();
        }

        public string SerialNumberDisplay
        {
            get { return m_serialNumberDisplay; }
        }

        public new string Name
        {
            get { return m_volumeName; }
        }

        public new string DataFolderPath
        {
            // Joins the drive root with the root folder of the device type named by the volume
            // label, so E:\ and Data give E:\Data.
            get { return Path.Combine(m_DriveInfo.RootDirectory.FullName, DeviceSettings.GetDeviceType(m_volumeName).root); }
        }

        public new string BundleName
        {
            get { return m_device.type; }
        }

        /// <summary>
        /// The device's software version is not read from the device; 0.0 stands for unknown.
        /// </summary>
        public new Version Version
        {
            get { return new Version(0, 0); }
        }

        public new Image DeviceImage
        {
            get { return (Image)DevMgmt_Resources.ResourceManager.GetObject(m_device.image); }
        }

        public new int UnselectedImageIndex
        {
            get { return m_device.unselectedindex; }
        }

        public new int SelectedImageIndex
        {
            get { return m_device.selectedindex; }
        }

        public new string SubscriptionStatus
        {
            get { return m_subscriptionStatus; }
            set { m_subscriptionStatus = value; }
        }
    }
}
