/*
 * Builds the IDevice for a drive: a ready drive whose volume label DeviceSettings reports as
 * licensed becomes a LicensedDevice, and any other drive becomes a DiskDrive.
 */
using TALTANOR.DeviceManagement.Interface;
using System.IO;
using TALTANOR.Common;

namespace TALTANOR.DeviceManagement
{
    class DeviceFactory
    {
        public static IDevice CreateDevice(DriveInfo driveInfo)
        {
            // VolumeLabel is only read on a ready drive, because DriveInfo throws for a drive with
            // no medium; a drive that is not ready always becomes a DiskDrive.
            if (driveInfo.IsReady)
            {
                string volumeName = driveInfo.VolumeLabel;

                if (DeviceSettings.IsDortaTroDevice(volumeName))
                    return new LicensedDevice(driveInfo);
            }           

            return CreateDiskDrive(driveInfo);
        }

        public static IDevice CreateDiskDrive(string driveLetter)
        {
            // Appends the separator so a bare letter such as "E:" becomes the root "E:\".
            return CreateDiskDrive(new DriveInfo(driveLetter + Path.DirectorySeparatorChar));
        }

        public static IDevice CreateDiskDrive(DriveInfo driveInfo)
        {
            return new DiskDrive(driveInfo);
        }
       
    }
}
