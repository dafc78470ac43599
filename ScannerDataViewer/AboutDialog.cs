/*
 * Replaces the about label's designer-set resource text when the dialog loads, with a title
 * formatted with the running executable's file version, a blank line, then a rights notice.
 */
using System;
using System.Diagnostics;
using System.Windows.Forms;
using Properties = ScannerDataViewer.Properties;

namespace DortaTro.ScannerDataViewer
{
    public partial class AboutDialog : Form
    {
        public AboutDialog()
        {
            InitializeComponent();
        }

        private void AboutDialog_Load(object sender, EventArgs e)
        {
            // Reads the version from the executable's own file version resource, not from the
            // assembly attributes.
            FileVersionInfo versionInfo = FileVersionInfo.GetVersionInfo(Application.ExecutablePath);
            label1.Text = string.Format(Properties.Resources.ShopStreamScannerDataViewerV, versionInfo.FileVersion) + 
                Environment.NewLine + 
                Environment.NewLine +  
                Properties.Resources.DortaTroIncorporatedAllRightsReserved;
                
        }
    }
}
