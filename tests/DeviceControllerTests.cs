/*
 * Checks the device controller's bookkeeping for plain disk drives. A subclass opens up the
 * non-public add and remove methods, and handlers record the objects that each event reports. An
 * added root goes into DiskDevices, not DortatroDevices, and the removal event carries the same
 * object that was added.
 */
using System.Collections.Generic;
using System.IO;
using TALTANOR.DeviceManagement;
using TALTANOR.DeviceManagement.Interface;
using Xunit;

namespace Tests
{
    public class DeviceControllerTests
    {
        /// <summary>
        /// AddDevice and RemoveDevice are not public, so this subclass passes them through.
        /// </summary>
        private class Controller : DortatroDeviceController
        {
            public void Add(DriveInfo drive) { AddDevice(drive); }

            public void Remove(DriveInfo drive) { RemoveDevice(drive); }
        }

        [Fact]
        public void AnAddedDriveIsListedAndAnnouncedAndItsRemovalOnlyOnce()
        {
            Controller controller = new Controller();
            List<IDevice> added = new List<IDevice>();
            List<IDevice> removed = new List<IDevice>();
            controller.DeviceAdded += (sender, e) => added.Add(e.Device);
            controller.DeviceRemoved += (sender, e) => removed.Add(e.Device);

            controller.Add(new DriveInfo("/"));
            Assert.IsType<DiskDrive>(Assert.Single(controller.DiskDevices));
            Assert.Empty(controller.DortatroDevices);
            Assert.Same(controller.DiskDevices[0], Assert.Single(added));

            controller.Remove(new DriveInfo("/"));
            // The second removal finds the drive already gone. It neither throws nor raises
            // another event.
            controller.Remove(new DriveInfo("/"));
            Assert.Empty(controller.DiskDevices);
            // The event reports the listed object, not the new DriveInfo that the removal was
            // given.
            Assert.Same(added[0], Assert.Single(removed));
        }
    }
}
