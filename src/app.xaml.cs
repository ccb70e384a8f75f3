/*
 * Creates and shows one WindowMain at startup and, on exit, closes and disposes it before removing
 * the WebView2 temporary directory.
 */
using System.Windows;
using IxviDor.Main.Models.Utilities;

namespace IxviDor
{
    /// <summary>
    /// Interaction logic for App.xaml
    /// </summary>
    public partial class App
    {
        /// <summary>
        /// Nullable because it is only set in App_Startup and cleared in App_Exit.
        /// </summary>
        private WindowMain? _window;

        public App()
        {
            InitializeComponent();

            Startup += App_Startup;
            Exit += App_Exit;
        }

        private void App_Startup(object sender, StartupEventArgs e)
        {
           _window = new WindowMain();
           _window.Show();
        }
        
        private void App_Exit(object sender, ExitEventArgs e)
        {
            _window?.Close();
            _window?.Dispose();
            _window = null;
            WebView2Helper.RemoveTemporaryDirectory();
        }
    }
}
