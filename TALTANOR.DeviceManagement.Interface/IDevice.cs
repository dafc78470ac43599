/*
 * Contract for a connected storage device. It exposes identity (name, drive letter, DID, serial
 * bytes, bundle name), readiness, drive type, version, images and directory reads, plus a writable
 * subscription status.
 */
using System;
using System.Drawing;
using System.IO;

namespace TALTANOR.DeviceManagement.Interface
{
    public interface IDevice
    {
        void InitDeviceInfo();
        string Name { get; }
        string DriveLetter { get; }
        string DataFolderPath { get; }
        bool IsDortatroDevice { get;}
        bool HasPresetFiles { get; }
        bool IsReady { get; }
        DriveType DriveType { get; }
        string DID { get; }
        byte[] DeviceSerial { get; }
        string BundleName { get; }
        [Obsolete("Use Version.ToString() instead.")]
        string BuildNumber { get; }
        /// <summary>
        /// Unlike the string form, DeviceSerial leaves formatting to the caller.
        /// </summary>
        [Obsolete("Use byte[] DeviceSerial to format the string the way you want.")]
        string SerialNumber { get; }
        Version Version { get; }
        Image DeviceImage { get; }
        DirectoryInfo ReadDeviceDirectory(string path);

        /// <summary>
        /// These indexes pick which image to show for the unselected and selected states.
        /// </summary>
        int UnselectedImageIndex { get; }
        int SelectedImageIndex { get; }

        /// <summary>
        /// This is the only member of the contract that has a setter.
        /// </summary>
        string SubscriptionStatus { get; set; }
    }
}
