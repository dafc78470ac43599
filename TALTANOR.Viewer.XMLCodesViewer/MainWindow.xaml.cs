/*
 * Starts the main window and saves its size and position between runs. The constructor first
 * migrates user settings once. It then parses the command-line arguments into the input path, the
 * file name and ShopInfo, builds the XAML, restores the saved window bounds, and sets the icon and
 * title. Last, it hands the path, the shop info and itself to MainWindowViewModel. Argument
 * parsing must come first, because SetTitleBar reads _inputFileName and the view model reads both
 * fields. Settings.Default is shared state: every move or resize writes the current bounds, and
 * each start opens offset from the saved position, so several viewers cascade instead of stacking.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows;
using System.Windows.Controls;
using TALTANOR.Viewer.XMLCodesViewer.Properties;

namespace TALTANOR.Viewer.XMLCodesViewer
{
    /// <summary>
    /// Interaction logic for MainWindow.xaml
    /// </summary>
    public partial class MainWindow
    {
        /// <summary>
        /// Added to the saved top and left when a non-maximized window opens; for example, a saved
        /// Top of 100 opens at 130.
        /// </summary>
        private const double WindowCascadeOffset = 30;
        /// <summary>
        /// Distance from the right and bottom edges of the primary screen past which a cascaded
        /// position falls back to 0.
        /// </summary>
        private const double ScreenMargin = 100;

        private ShopInfo _shopInfo;
        private string _inputFilePath = string.Empty;
        private string _inputFileName = string.Empty;

        public MainWindow()
        {
            try
            {
                if (Settings.Default.UpgradeRequired)
                {
                    MigrateUserSettingsFromPreviousVersion();
                }

                ProcessCommandLineArgs();

                InitializeComponent();
                LoadWindowsSettings();
                SetTitleBar();

                DataContext = new MainWindowViewModel(_shopInfo, _inputFilePath, this);
            }
            catch (Exception)
            {
                // ignored
            }
        }

        /// <summary>
        /// Upgrade copies the values saved by the previous application version; clearing the flag
        /// and saving makes this run only on the first start after an update.
        /// </summary>
        private static void MigrateUserSettingsFromPreviousVersion()
        {
            Settings.Default.Upgrade();
            Settings.Default.UpgradeRequired = false;
            Settings.Default.Save();
        }

        private void ProcessCommandLineArgs()
        {
            var args = Environment.GetCommandLineArgs();

            // Index 0 is the executable path, so 14 entries mean the file path, a true/false flag
            // read by bool.Parse and eleven header strings; a flag other than "True" or "False"
            // throws FormatException.
            if (args.Length == 14)
            {
                // File path followed by the shop header information
                _inputFilePath = args[1];
                _inputFileName = Path.GetFileName(_inputFilePath);
                _shopInfo = new ShopInfo
                {
                    PrintShopHeader = bool.Parse(args[2]),
                    ShopName = args[3],
                    ShopAddress1 = args[4],
                    ShopAddress2 = args[5],
                    ShopCity = args[6],
                    ShopStateProvince = args[7],
                    ShopZipPostalCode = args[8],
                    ShopPhone1 = args[9],
                    ShopPhone2 = args[10],
                    ShopMessage1 = args[11],
                    ShopMessage2 = args[12],
                    ShopMessage3 = args[13]
                };
                return;
            }

            // A relative argument is resolved against the current directory; Path.Combine returns
            // args[1] unchanged when it is already rooted.
            if (args.Length == 2)
            {
                // File path only
                _inputFilePath = Path.Combine(Environment.CurrentDirectory, args[1]);
                _inputFileName = Path.GetFileName(_inputFilePath);
                _shopInfo = new ShopInfo { PrintShopHeader = false };
                return;
            }

            // Any other argument count opens with no file and no shop header.
            _inputFilePath = string.Empty;
            _inputFileName = string.Empty;
            _shopInfo = new ShopInfo { PrintShopHeader = false };
        }

        private void LoadWindowsSettings()
        {
            var maxLeft = SystemParameters.PrimaryScreenWidth - ScreenMargin;
            var maxTop = SystemParameters.PrimaryScreenHeight - ScreenMargin;

            // The minimums are set first because the height and width checks below compare against
            // them.
            MinHeight = Settings.Default.MinWindowHeight;
            MinWidth = Settings.Default.MinWindowWidth;

            SizeChanged += MainWindow_SizeChanged;
            LocationChanged += MainWindow_LocationChanged;
            Closed += MainWindow_Closed;

            // A maximized window reopens at its saved restore bounds without the cascade offset,
            // clamped to 0 or to the minimum size, so un-maximizing returns to the last normal
            // size.
            if (Settings.Default.WindowMaximized)
            {
                Top = Settings.Default.WindowTop >= 0 ? Settings.Default.WindowTop : 0;
                Left = Settings.Default.WindowLeft >= 0 ? Settings.Default.WindowLeft : 0;
                Height = Settings.Default.WindowHeight >= MinHeight ? Settings.Default.WindowHeight : MinHeight;
                Width = Settings.Default.WindowWidth >= MinWidth ? Settings.Default.WindowWidth : MinWidth;
                WindowState = WindowState.Maximized;
                return;
            }

            // On a 1080-pixel-high screen maxTop is 980, so a saved Top of 960 becomes 990 and
            // falls back to 0, while a saved Top of 400 becomes 430.
            var top = Settings.Default.WindowTop + WindowCascadeOffset;
            Top = top >= 0 && top < maxTop ? top : 0;

            var left = Settings.Default.WindowLeft + WindowCascadeOffset;
            Left = left >= 0 && left < maxLeft ? left : 0;

            Height = Settings.Default.WindowHeight >= MinHeight ? Settings.Default.WindowHeight : MinHeight;
            Width = Settings.Default.WindowWidth >= MinWidth ? Settings.Default.WindowWidth : MinWidth;
        }

        private void SetTitleBar()
        {
            var assembly = Assembly.GetExecutingAssembly();
            using (var iconStream = assembly.GetManifestResourceStream("TALTANOR.Viewer.XMLCodesViewer.Images.App.ico"))
            using (var icon = new System.Drawing.Icon(iconStream))
            {
                Icon = CodesViewerCommon.IconToImageSource(icon);
            }

            // With a file loaded the title reads like "codes.xml - " followed by the resource
            // title.
            if (!string.IsNullOrEmpty(_inputFileName))
            {
                Title = string.Format("{0} - {1}", _inputFileName, Properties.Resources.Text_MainWindow_Title);
                return;
            }

            Title = string.Format("{0}", Properties.Resources.Text_MainWindow_Title);
        }

        private void SaveWindowSettings()
        {
            // RestoreBounds holds the size and location the window returns to when un-maximized,
            // and that is what gets stored.
            if (WindowState == WindowState.Maximized)
            {
                // Negative positions and sizes below the minimum are not written, so the value
                // stored before is kept.
                if (RestoreBounds.Top >= 0)
                {
                    Settings.Default.WindowTop = RestoreBounds.Top;
                }
                if (RestoreBounds.Left >= 0)
                {
                    Settings.Default.WindowLeft = RestoreBounds.Left;
                }
                if (RestoreBounds.Height >= MinHeight)
                {
                    Settings.Default.WindowHeight = RestoreBounds.Height;
                }
                if (RestoreBounds.Width >= MinWidth)
                {
                    Settings.Default.WindowWidth = RestoreBounds.Width;
                }
                Settings.Default.WindowMaximized = true;
            }
            else
            {
                if (Top >= 0)
                {
                    Settings.Default.WindowTop = Top;
                }
                if (Left >= 0)
                {
                    Settings.Default.WindowLeft = Left;
                }
                if (Height >= MinHeight)
                {
                    Settings.Default.WindowHeight = Height;
                }
                if (Width >= MinWidth)
                {
                    Settings.Default.WindowWidth = Width;
                }
                Settings.Default.WindowMaximized = false;
            }

            // This runs on every size or location change, so the settings are saved repeatedly
            // while the window is dragged or resized.
            Settings.Default.Save();
        }

        /// <summary>
        /// Close raises Closed, which runs MainWindow_Closed.
        /// </summary>
        private void closeMenuItem_Click(object sender, RoutedEventArgs e)
        {
            Close();
        }

        private void MainWindow_SizeChanged(object sender, SizeChangedEventArgs e)
        {
            SaveWindowSettings();
        }

        private void MainWindow_LocationChanged(object sender, EventArgs e)
        {
            SaveWindowSettings();
        }

        private void MainWindow_Closed(object sender, EventArgs e)
        {
            try
            {
                // The cascade offset is removed only when no other viewer is running (the count
                // holds this one). The next start then reopens at this position.
                if (Process.GetProcessesByName("TALTANOR.Viewer.XMLCodesViewer").Count().Equals(1))
                {
                    // A window closed at Top 130 stores 100, so the offset added at the next start
                    // brings it back to 130.
                    Settings.Default.WindowTop = Top - WindowCascadeOffset;
                    Settings.Default.WindowLeft = Left - WindowCascadeOffset;
                    Settings.Default.Save();
                }
            }
            catch (IOException)
            {
                // ignored
            }
        }
    }
}
