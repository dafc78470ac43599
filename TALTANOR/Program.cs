using System;
using System.IO;
using System.Windows.Forms;
using DortaTro.XtFramework;
using TALTANOR.Common;
using TALTANOR.DeviceManagement;
using TALTANOR.PrintService;
using TALTANOR.Viewer.ImageViewer;
using TALTANOR.Viewer.ScannerDataViewer;

namespace TALTANOR
{
    internal static class Program
    {
        /// <summary>
        /// Loads the preferences and the device list, registers the service providers and shows
        /// the shell. The device list that ships beside the program is put in the machine-wide
        /// data folder when none is there yet.
        /// </summary>
        [STAThread]
        private static void Main()
        {
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);

            ApplicationPreferences.Preferences.LoadApplicationPreferences();
            if (!File.Exists(DeviceSettings.ZippedDeviceSettingsFile))
            {
                File.Copy(Path.Combine(Application.StartupPath, Path.GetFileName(DeviceSettings.ZippedDeviceSettingsFile)), DeviceSettings.ZippedDeviceSettingsFile);
            }
            DeviceSettings.Settings.LoadDeviceSettings();

            XtServiceBroker broker = new XtServiceBroker(new PrintServiceProvider(), new DortatroDeviceWatcherService(), new ImageViewerService(), new ScannerDataViewerService());
            Application.Run(new ShellForm(broker));
        }
    }
}
