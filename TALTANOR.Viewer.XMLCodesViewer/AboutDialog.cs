using System;
using System.Drawing;
using System.Reflection;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using TALTANOR.Viewer.XMLCodesViewer.Properties;

namespace TALTANOR.Viewer.XMLCodesViewer
{
    /// <summary>
    /// AboutDialog Window class
    /// </summary>
    public partial class AboutDialog : Window
    {
        #region Protected Constructors
        /// <summary>
        /// Initializes a new instance of the <see cref = "AboutDialog" /> class.
        /// </summary>
        protected AboutDialog()
        {
            // The public constructor chains here first, so ImgBanner exists before it is used.
            InitializeComponent();
        }
        #endregion

        #region Public Constructors
        /// <summary>
        /// Initializes a new instance of the <see cref = "AboutDialog" /> class.
        /// </summary>
        /// <param name = "parent">The parent.</param>
        public AboutDialog(Window parent)
            : this()
        {
            // Owner is set before the dialog is shown.
            Owner = parent;

            var bitmapImage = new BitmapImage();
            var thisExecutingAssembly = Assembly.GetExecutingAssembly();
            // The name must exactly match the embedded resource's qualified name, folders
            // included, or no stream is returned.
            var imageStream = thisExecutingAssembly.GetManifestResourceStream("TALTANOR.Viewer.XMLCodesViewer.Images.about_graphic.png");
            // StreamSource only takes effect when it is set between BeginInit and EndInit.
            bitmapImage.BeginInit();
            bitmapImage.StreamSource = imageStream;
            bitmapImage.EndInit();
            ImgBanner.Source = bitmapImage;
        }
        #endregion

        #region Public Properties

        /// <summary>
        /// Gets the product title.
        /// </summary>
        /// <value>The product title.</value>
        public static string ProductTitle
        {
            get
            {
                return string.Format("{0}", Properties.Resources.Text_MainWindow_MenuItem_About);
            }
        }

        /// <summary>
        /// Gets the product icon.
        /// </summary>
        /// <value>The product icon.</value>
        public static ImageSource ProductIcon
        {
            get
            {
                ImageSource imageSource;

                var thisExecutingAssembly = Assembly.GetExecutingAssembly();
                // The Icon and its stream are disposed once it is converted, so the returned
                // ImageSource must not depend on them staying alive.
                using (var iconStream = thisExecutingAssembly.GetManifestResourceStream("TALTANOR.Viewer.XMLCodesViewer.Images.App.ico"))
                using (var icon = new Icon(iconStream))
                {
                    imageSource = CodesViewerCommon.IconToImageSource(icon);
                }

                return imageSource;
            }
        }

        /// <summary>
        /// Gets the version.
        /// </summary>
        /// <value>The version.</value>
        public static string Version
        {
            get
            {
                var versionString = string.Empty;

                // Main executing assembly
                var assembly = Assembly.GetExecutingAssembly();
                var assemblyName = assembly.GetName();
                var fileVersion = assemblyName.Version;

                // This is the assembly version. When it is absent the property returns an empty
                // string rather than a bare label.
                if (fileVersion != null)
                {
                    versionString = string.Format("{0} - {1}", Properties.Resources.Text_Version, fileVersion);
                }

                return versionString;
            }
        }

        public static string Product
        {
            get
            {
                return Properties.Resources.Text_MainWindow_Title;
            }
        }

        public static string Copyright
        {
            get
            {
                // The year is read from the clock on every read, not fixed at build time.
                return string.Format("© {0} {1}", DateTime.Now.Year, Company);
            }
        }

        public static string RightsStatement
        {
            get
            {
                return Properties.Resources.Text_CopyrightRightsStatement;
            }
        }

        public static string Company
        {
            get
            {
                return Properties.Resources.Text_CompanyName;
            }
        }

        public static string OkButtonText
        {
            get
            {
                return Properties.Resources.Text_OK_Button;
            }
        }
        #endregion

    }
}
