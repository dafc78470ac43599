using System;
using System.Windows;
using System.Windows.Interop;
using System.Windows.Controls;

namespace TALTANOR.Viewer.XMLCodesViewer
{
    /// <summary>
    /// Interaction logic for App.xaml
    /// </summary>
    public partial class App : Application
    {
        /// <summary>
        /// Replaces the generated entry point. WPF requires STAThread.
        /// </summary>
        [STAThread]
        public static void Main()
        {
            // Show the splash screen while the application starts up.
            SplashScreen newSplashScreen = new SplashScreen("images/splash.png");
            // Passing true closes the splash automatically once the application has finished
            // loading.
            newSplashScreen.Show(true);

            App app = new App();
            app.InitializeComponent();
            app.Run();
        }
    }
}
