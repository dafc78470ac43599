/*
 * Launches the external viewer program named in the application settings, passing one quoted file
 * path. Any launch failure is shown in a message box instead of being thrown.
 */
using System;
using System.Diagnostics;
using System.Windows.Forms;

using TALTANOR.Viewer.ScannerDataViewer.Properties;

namespace TALTANOR.Viewer.ScannerDataViewer
{
    public class ScannerViewer
    {
        public void Show(string filePath)
        {
            try
            {
                // The quotes keep a path with spaces together as one argument, so C:\My
                // Scans\a.SCM reaches the viewer whole.
                string strArgument = "\"" + filePath + "\"";
                string exePath = TALTANOR.Viewer.ScannerDataViewer.Properties.Settings.Default.ScannerExePath; 
                ProcessStartInfo ScannerProcessInfo = new ProcessStartInfo(exePath, strArgument);

                ScannerProcessInfo.UseShellExecute = true;
                ScannerProcessInfo.Verb = "open";
                ScannerProcessInfo.ErrorDialog = true;
                ScannerProcessInfo.WindowStyle = ProcessWindowStyle.Normal;
                Process.Start(ScannerProcessInfo);
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }
    }
}
