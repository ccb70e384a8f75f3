/*
 * Hosts a WebView2 browser control that renders HTML built from a template. Setup waits for the
 * Loaded event, then starts the browser core, loads the generated HTML and changes the browser
 * settings. Dispose runs only once and releases the browser and the template.
 */
using System;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using IxviDor.Main.Models.Views;

namespace IxviDor.Main.Views.Items
{
    public partial class WebView2 : UserControl, IDisposable
    {
        private WebView2Template _template;
        private bool _isDisposed;

        public WebView2(WebView2Template template)
        {
            _template = template;
            InitializeComponent();
            // Setup is put off until the control is loaded into the visual tree.
            this.Loaded += WebView2_Loaded;
        }

        private async void WebView2_Loaded(object sender, RoutedEventArgs e)
        {
            await InitializeAsync();
        }

        private async Task InitializeAsync()
        {
            // CoreWebView2 stays null until this call completes, so navigation and the settings
            // must come after it. Passing null uses the default environment.
            await WebView.EnsureCoreWebView2Async(null);
            WebView.NavigateToString(_template.BuildHtml());
            WebView.CoreWebView2.Settings.IsStatusBarEnabled = false; // Deaktiviert die Statusleiste
            WebView.CoreWebView2.Settings.AreDefaultContextMenusEnabled = false; // Deaktiviert das Kontextmenü
        }

        public void Dispose()
        {
            // Repeated calls to Dispose do nothing.
            if (_isDisposed)
            {
                return;
            }
            _isDisposed = true;

            // Ressourcen freigeben
            WebView?.Dispose();
            _template = null;
        }
    }
}
