/*
 * Sets the print preview window's icon from the embedded application icon and its title from
 * resources, after InitializeComponent has built the XAML content.
 */
using System.Drawing;
using System.Reflection;
using System.Windows;
using TALTANOR.Viewer.XMLCodesViewer.Properties;

namespace TALTANOR.Viewer.XMLCodesViewer
{
    /// <summary>
    /// Interaction logic for PrintPreviewView.xaml
    /// </summary>
    public partial class PrintPreviewView
    {
        public PrintPreviewView()
        {
            InitializeComponent();

            var assembly = Assembly.GetExecutingAssembly();
            using (var iconStream = assembly.GetManifestResourceStream("TALTANOR.Viewer.XMLCodesViewer.Images.App.ico"))
            using (var icon = new Icon(iconStream))
            {
                Icon = CodesViewerCommon.IconToImageSource(icon);
            }

            // Uses the same resource text as the main window's print-preview menu item.
            Title = Properties.Resources.Text_MainWindow_MenuItem_PrintPreview;
        }
    }
}
