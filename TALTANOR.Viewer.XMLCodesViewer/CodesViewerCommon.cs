using System.Drawing;
using System.Windows;
using System.Windows.Interop;
using System.Windows.Media;
using System.Windows.Media.Imaging;

namespace TALTANOR.Viewer.XMLCodesViewer
{
    public static class CodesViewerCommon
    {
        /// <summary>
        /// Copies the icon's image into a WPF image source, which stays valid after the icon is disposed.
        /// </summary>
        public static ImageSource IconToImageSource(Icon icon)
        {
            return Imaging.CreateBitmapSourceFromHIcon(icon.Handle, Int32Rect.Empty, BitmapSizeOptions.FromEmptyOptions());
        }
    }
}
