/*
 * Hosts a web-based device simulator in a WebView2 control and feeds it a serialized device
 * configuration. Once the control is loaded and its browser core is ready, a message handler
 * reacts to page messages. A SIMULATOR_READY message clears the cached config string and resends
 * the current config. A CYCLE_START message runs and clears the queued one-shot actions and may
 * stop the sound player. SetConfig turns the editor config, or a generated demo when it is null,
 * into a simulator config string and posts it into the page only when it differs from the last one
 * sent. CaptureScreen returns a PNG snapshot of the page.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media.Imaging;
using Microsoft.Web.WebView2.Core;
using NAudio.Wave;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using IxviDor.Main.Extensions;
using IxviDor.Main.Models.Views;
using IxviDor.Main.Views.Items;
using IxviDor.Products.Mc55Touch.Models.Configurator.Config;
using IxviDor.Products.Mc55Touch.Models.Configurator.Config.Generators;
using IxviDor.Products.Mc55Touch.Models.Views;
using DeviceConfig = IxviDor.Products.Mc55Touch.Models.Device.Config.Config;

namespace IxviDor.Products.Mc55Touch.Views.Items
{
    public partial class Simulator : IDisposable
    {
        /// <summary>
        /// Read by SetConfig on each call, so a change here only reaches the page at the next
        /// SetConfig.
        /// </summary>
        public string ModeInteractive { get; set; } = DeviceConfig.MODE_INTERACTIVE_NEVER;
        private Config _config;
        private readonly WebView2 _webView2;
        private readonly WaveOutEvent _soundPlayer = new();
        private readonly bool _isMuted = true;
        private bool _hasSoundPlayerStarted;
        private DeviceConfig? _activeDeviceConfig;
        private bool _isDisposed;
        /// <summary>
        /// Lets SetConfig skip posting when the string is unchanged; a ready message resets it to
        /// null so a reloaded page receives the config again.
        /// </summary>
        private string _lastDeviceConfigString;
        private readonly DateTime _start;
        /// <summary>
        /// Callbacks run in insertion order at the next CYCLE_START message, then the list is
        /// emptied so each runs once.
        /// </summary>
        private readonly List<Action> _onNextCycleStartActions = new();
        private WebView2Template _template;

        public Simulator(Config? config = null)
        {
            _start = DateTime.Now;
            _config = config!;
            InitializeComponent();
            _template = WebView2TemplateSimulator.Build();
            _webView2 = new WebView2(_template)
            {
                Margin = new Thickness(0, 0, 10, 5)
            };
            Content = _webView2;
            Loaded += Simulator_Loaded;
        }

        private async void Simulator_Loaded(object sender, RoutedEventArgs e)
        {
            await InitializeAsync();
        }

        private async Task InitializeAsync()
        {
            await _webView2.WebView.EnsureCoreWebView2Async();
            _webView2.WebView.CoreWebView2.WebMessageReceived += (_, args) =>
            {
                var timePast = DateTime.Now.Subtract(_start);

                // Matching uses Contains on the raw JSON, so one message holding both markers
                // triggers both branches.
                if (args.WebMessageAsJson.Contains("SIMULATOR_READY"))
                {
                    Trace.WriteLine("Simulator ready after " + timePast.Seconds + "." + timePast.Milliseconds + "s");
                    _lastDeviceConfigString = null; // new instance begins with empty string
                    // The stored config may be null, in which case SetConfig generates and posts
                    // the demo config.
                    SetConfig(_config);
                }

                if (args.WebMessageAsJson.Contains("CYCLE_START"))
                {
                    foreach (var onNextCycleStartAction in _onNextCycleStartActions)
                    {
                        onNextCycleStartAction();
                    }
                    _onNextCycleStartActions.Clear();
                    
                    if (_hasSoundPlayerStarted && _isMuted)
                    {
                        // Stopping and resetting the flag run on the application dispatcher rather
                        // than on the calling thread.
                        Application.Current.Dispatcher.Invoke(() =>
                        {
                            _soundPlayer.Stop();
                            _hasSoundPlayerStarted = false;
                        });
                    }
                }
            };
        }

        public void SetConfig(Config config)
        {
            _config = config;
            // The field keeps null while only the local variable gets the demo, so later ready
            // messages regenerate the demo.
            if (config == null)
            {
                config = new Empty().GenerateDemo();
            }

            // The player is stopped before the comparison below, so an unchanged config still
            // stops it.
            if (_hasSoundPlayerStarted)
            {
                _soundPlayer.Stop();
                _hasSoundPlayerStarted = false;
            }
            
            _activeDeviceConfig = config.ToDeviceSimulatorConfig(ModeInteractive);
            var deviceConfigString = _activeDeviceConfig.Stringify();

            // Example: two SetConfig calls with identical settings produce equal strings, so the
            // second call posts nothing.
            if (_lastDeviceConfigString == deviceConfigString)
            {
                return;
            }

            _lastDeviceConfigString = deviceConfigString;
            this.InvokeOnMainThread(async () =>
            {
                await _webView2.WebView.EnsureCoreWebView2Async(); // just to make sure it's ready
                // The config string is embedded inside single quotes in the script and passed to
                // window.postMessage.
                await _webView2.WebView.ExecuteScriptAsync("window.postMessage('" + deviceConfigString + "')");
            });
        }

        /// <summary>
        /// Conditional("DEBUG") removes calls to this method from non-debug builds; the file is
        /// written relative to the working directory.
        /// </summary>
        [Conditional("DEBUG")]
        // ReSharper disable once UnusedMember.Local
        private static void WriteDeviceConfigToFileOnDebug(string deviceConfigString)
        {
            File.WriteAllText("deviceConfigMC55TouchProString.html", deviceConfigString);
        }

        public void OnNextCycleStart(Action action)
        {
            _onNextCycleStartActions.Add(action);
        }

        /// <summary>
        /// Because this is async void, callers cannot await it or catch its exceptions, and the
        /// callback runs only after the screenshot completes. It also needs CoreWebView2 to be
        /// initialized already.
        /// </summary>
        public async void CaptureScreen(Action<BitmapImage> action)
        {
            var frame = new JObject();
            frame["format"] = "png";
            frame["fromSurface"] = true;
            frame["captureBeyondViewport"] = false;
            var result = await _webView2.WebView.CoreWebView2.CallDevToolsProtocolMethodAsync("Page.captureScreenshot", frame.ToString(Formatting.None));
            // The DevTools call answers with JSON whose data field holds the base64-encoded PNG.
            var imageBytes = Convert.FromBase64String((string)JObject.Parse(result)["data"]!);
            var stream = new MemoryStream(imageBytes);
            var bitmapImage = new BitmapImage();
            bitmapImage.BeginInit();
            bitmapImage.StreamSource = stream;
            bitmapImage.EndInit();
            action(bitmapImage);
        }

        public void Dispose()
        {
            // The guard makes repeated Dispose calls harmless.
            if (_isDisposed)
            {
                return;
            }
            _isDisposed = true;
            _webView2?.Dispose();
            _template = null!;
            _soundPlayer?.Dispose();
        }
    }
}
