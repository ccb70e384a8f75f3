/*
 * Hosts a web page in a WebView2 that animates a device, and feeds it configurations from a
 * Config. SetConfig converts the Config to a device simulator config, skips it if its string
 * matches the last one sent, and posts that string to the page. The page sends back messages.
 * SIMULATOR_READY forces a resend of the current config. CYCLE_START runs the queued one-shot
 * actions and starts, stops or times a looping sound for the first state. CaptureScreenAsync takes
 * a PNG of the page through the DevTools protocol.
 */
using System;
using System.Collections.Generic;
using System.CodeDom.Compiler;
using System.Diagnostics;
using System.IO;
using System.Threading;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media.Imaging;
using System.Windows.Threading;
using Microsoft.Web.WebView2.Core;
using NAudio.Wave;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using IxviDor.Main.Extensions;
using IxviDor.Main.Models.Views;
using IxviDor.Main.Views.Items;
using IxviDor.Products.Base.Models.Utilities;
using IxviDor.Products.ESign.Models.Configurator.Config;
using IxviDor.Products.ESign.Models.Configurator.Config.Generators;
using IxviDor.Products.ESign.Models.Views;
using File = System.IO.File;

namespace IxviDor.Products.ESign.Views.Items;

public partial class Simulator : UserControl
{
    /// <summary>
    /// Null means SetConfig shows a demo generated from Empty. The null itself is kept so later
    /// resends regenerate the demo.
    /// </summary>
    private Config? _config;
    private readonly WebView2 _webView2;
    private readonly bool _showAllStates;
    private PinCombination? _pinCombination;

    /// <summary>
    /// Starts muted. Muting while a sound plays stops it at the next cycle start, and unmuting lets
    /// the next cycle start a sound.
    /// </summary>
    public bool IsMuted { get; set; } = true;
    private readonly WaveOutEvent _soundPlayer = new();
    private bool _hasSoundPlayerStarted = false;
    /// <summary>
    /// Created for each playback. Cancelling it drops the pending timed stop of that playback.
    /// </summary>
    private CancellationTokenSource? _cancellationTokenSource;

    private Models.Device.Config.Config? _activeDeviceConfig;
    
    /// <summary>
    /// The last string posted to the page. A config with the same string is not posted again.
    /// </summary>
    private string? _lastDeviceConfigString;
    /// <summary>
    /// Reference point for the startup time logged when the page reports it is ready.
    /// </summary>
    private readonly DateTime _start;
    private readonly bool _animateLightEffects;
    private WebView2Template _template;
    /// <summary>
    /// Actions queued by OnNextCycleStart. Each runs at the next CYCLE_START message and is then
    /// removed.
    /// </summary>
    private readonly List<Action> _onNextCycleStartActions = new List<Action>();
    public Simulator(Config? config = null, bool showAllStates = false, bool animateLightEffects = true)
    {
        _start = DateTime.Now;
        _animateLightEffects = animateLightEffects;
        _showAllStates = showAllStates;
        
        _config = config;
        InitializeComponent();
        _template = WebView2TemplateSimulator.Build();
        _webView2 = new WebView2(_template);
        Content = _webView2;
        // Initialization waits for Loaded, so the message handler is attached only once the
        // control is shown.
        Loaded += Simulator_Loaded;
    }

    private async void Simulator_Loaded(object sender, RoutedEventArgs e)
    {
        await InitializeAsync();
    }

    private async Task InitializeAsync()
    {
        await _webView2.WebView.EnsureCoreWebView2Async();
        // Loaded runs again each time the control is shown again, so the handler is detached
        // first to keep it attached once.
        _webView2.WebView.CoreWebView2.WebMessageReceived -= WebView2_OnWebMessageReceived;
        _webView2.WebView.CoreWebView2.WebMessageReceived += WebView2_OnWebMessageReceived;
    }

    private void WebView2_OnWebMessageReceived(object? sender, CoreWebView2WebMessageReceivedEventArgs args)
    {
        var duration = DateTime.Now.Subtract(_start);
        // The checks are substring tests on the raw JSON. One message can match both branches.
        if (args.WebMessageAsJson.Contains("SIMULATOR_READY"))
        {
            // Logs seconds and zero-padded milliseconds, for example "2.045s".
            Trace.WriteLine("Simulator ready after " + (int)duration.TotalSeconds + "." + duration.Milliseconds.ToString("000") + "s");
            // Clearing the last string makes the resend below get past the duplicate check,
            // because a freshly loaded page has no config yet.
            _lastDeviceConfigString = null;
            SetConfig(_config, _pinCombination); // Resend current config
        }
        if (args.WebMessageAsJson.Contains("CYCLE_START"))
        {
            foreach (var onNextCycleStartAction in _onNextCycleStartActions)
            {
                onNextCycleStartAction.Invoke();
            }
            _onNextCycleStartActions.Clear();
            // A muted player is stopped on the UI thread here, since this handler's stop is tied
            // to cycle starts.
            if (_hasSoundPlayerStarted == true && IsMuted == true)
            {
                Application.Current.Dispatcher.Invoke(() =>
                {
                    _soundPlayer.Stop();
                    _hasSoundPlayerStarted = false;
                });
            }

            // A sound starts only for a single chosen pin combination, outside the all-states
            // view, while unmuted and when nothing is already playing. It uses the first state of
            // the active device config.
            if (_pinCombination != null && _showAllStates == false && IsMuted == false && _hasSoundPlayerStarted == false && _activeDeviceConfig.States.Count > 0)
            {
                var deviceState = _activeDeviceConfig.States[0];
                if (deviceState.Sound is { DefaultIdent: not null })
                {
                    var sound = Sound.GetDefaultFromIdent(deviceState.Sound.DefaultIdent);
                    var soundStream = Application.GetResourceStream(sound.GetUri()).Stream;
                    var waveStream = new LoopedWaveStream(new WaveFileReader(soundStream));
                    _soundPlayer.Init(waveStream);
                    // The loudness percentage is scaled to the player's 0 to 1 range; 50 becomes
                    // 0.5.
                    _soundPlayer.Volume = (float)(SoundLoudness.GetPercentage(deviceState.Sound.LoudnessEnum) / 100d);
                    _hasSoundPlayerStarted = true;
                    _soundPlayer.Play();
                    _cancellationTokenSource = new CancellationTokenSource();
                    // Any stop, including the one in SetConfig, cancels the pending delay, so an
                    // earlier timer cannot stop a later playback. The handler then detaches itself
                    // and releases this playback's streams, so neither piles up across cycles.
                    EventHandler<StoppedEventArgs>? onStopped = null;
                    onStopped = (o, eventArgs) =>
                    {
                        _cancellationTokenSource.Cancel();
                        _soundPlayer.PlaybackStopped -= onStopped;
                        waveStream.Dispose();
                        soundStream.Dispose();
                    };
                    _soundPlayer.PlaybackStopped += onStopped;
                    // Endless sounds loop until something else stops them. Every other length gets
                    // a timed stop.
                    if (deviceState.Sound.LengthEnum != SoundLengthEnum.ENDLESS)
                    {
                        Task.Delay(SoundLength.GetSeconds(deviceState.Sound.LengthEnum) * 1000, _cancellationTokenSource.Token).ContinueWith(
                            delegate(Task task)
                            {
                                Application.Current.Dispatcher.Invoke(() =>
                                {
                                    _soundPlayer.Stop();
                                });
                            }
                            , TaskContinuationOptions.OnlyOnRanToCompletion);
                    }
                }
            }
        }
    }

    public void SetConfig(Config? config, PinCombination? pinCombination = null)
    {
        // The given values are stored before the demo substitution, so a later resend sees null
        // and generates the demo again.
        _pinCombination = pinCombination;
        _config = config;
        if (config == null)
        {
            config = new Empty().GenerateDemo();
        }
        // Stopping here lets the next CYCLE_START begin the sound that matches the new config.
        if (_hasSoundPlayerStarted == true)
        {
            _soundPlayer.Stop();
            _hasSoundPlayerStarted = false;
        }
        _activeDeviceConfig = config.ToDeviceSimulatorConfig(_showAllStates, pinCombination, _animateLightEffects);
        var deviceConfigString = _activeDeviceConfig.Stringify();

        // Equal strings mean the page already shows this config.
        if (_lastDeviceConfigString == deviceConfigString)
        {
            return;
        }
        _lastDeviceConfigString = deviceConfigString;
        
        this.InvokeOnMainThread(async () =>
        {
            await _webView2.WebView.EnsureCoreWebView2Async();
            // The config string is serialized as a JSON string literal, so the page receives it as
            // one string through postMessage.
            await _webView2.WebView.ExecuteScriptAsync("window.postMessage(" + JsonConvert.SerializeObject(deviceConfigString) + ")");
        });
    }

    /// <summary>
    /// Used for debugging (To be able to test simulator config manually)
    /// </summary>
    [Conditional("DEBUG")]
    private static void WriteDeviceConfigToFileOnDebug(string deviceConfigString)
    {
        // Writes to a relative path, so the file lands in the process's current working directory.
        File.WriteAllText("deviceConfigString.html", deviceConfigString);
    }

    /// <summary>
    /// Queues an action for the next CYCLE_START message from the page.
    /// </summary>
    public void OnNextCycleStart(Action action)
    {
        _onNextCycleStartActions.Add(action);
    }

    public async Task<BitmapImage?> CaptureScreenAsync()
    {
        try
        {
            // Parameters for Page.captureScreenshot: a PNG that includes content beyond the
            // visible viewport.
            var properties = new JObject
            {
                { "format", "png" },
                { "captureBeyondViewport", true },
                { "fromSurface", false },
            };
            
            var propertiesString =  JsonConvert.SerializeObject(properties, Formatting.None);
            // The DevTools reply is JSON whose "data" field holds the image as base64.
            var base64Data = (string)JObject.Parse(await _webView2.WebView.CoreWebView2.CallDevToolsProtocolMethodAsync("Page.captureScreenshot", propertiesString)).GetValue("data");
            var data = new MemoryStream(Convert.FromBase64String(base64Data));
            var image = new BitmapImage();
            image.BeginInit();
            image.StreamSource = data;
            image.EndInit();
            return image;
        }
        catch (Exception e)
        {
            // Any failure is written to the console with the qualified method name, and the method
            // returns null.
            Console.WriteLine(@$"{nameof(IxviDor)}.{nameof(Products)}.{nameof(ESign)}.{nameof(Views)}.{nameof(Items)}.{nameof(Simulator)}.{nameof(CaptureScreenAsync)}: " + e.GetType().FullName + ":" + e.Message);
        }
        return null;
    }
}
