/*
 * Lets the user edit a configuration, watch it in an interactive simulator and a queued preview,
 * and upload it from a finalize popup. The constructor builds the buttons in code. It uses a
 * generated demo configuration when none is passed in. The configuration in `_config` is handed to
 * the simulator, the preview queue and the settings handler. Settings edits call back into
 * `Update` or `ResetSimulator`. `Update` redraws the output buttons, rebuilds the settings
 * controls, pushes the configuration to the simulator and queues a new preview. `Activate` can
 * show a prompt to load the configuration from the device instead of activating the section.
 */
using System;
using System.CodeDom;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using IxviDor.Main.Models.Views;
using IxviDor.Main.ViewModels;
using IxviDor.Main.Views;
using IxviDor.Main.Views.Items;
using IxviDor.Products.Base.ViewModels;
using IxviDor.Products.Mc55Touch.Models.Configurator.Config.Generators;
using IxviDor.Products.Mc55Touch.Models.Configurator.Config;
using IxviDor.Products.Mc55Touch.Models.Device;
using IxviDor.Products.Mc55Touch.Models.Device.Config;
using IxviDor.Products.Mc55Touch.Models.Device.RestApi.RequestBundles;
using IxviDor.Products.Mc55Touch.Models.Views;
using IxviDor.Products.Mc55Touch.ViewModels.DeviceApi;
using IxviDor.Products.Mc55Touch.ViewModels.Sections.Configurator;
using IxviDor.Products.Mc55Touch.ViewModels.Sections.Device.RestApiResponseReceiver;
using IxviDor.Products.Mc55Touch.Views.Items;
using IxviDor.Products.Mc55Touch.Views.Sections.Configurator;
using DeviceConfig = IxviDor.Products.Mc55Touch.Models.Device.Config.Config;
using Section = IxviDor.Main.ViewModels.Section;

namespace IxviDor.Products.Mc55Touch.Views.Sections.Configurator
{
    /// <summary>
    /// Interaction logic for Configurator.xaml
    /// </summary>
    public partial class Configurator : AbstractSection, IDisposable
    {
        /// <summary>
        /// Simulator shown in `SimulatorContent`. Play and stop switch its `ModeInteractive`
        /// between the YES and NO constants.
        /// </summary>
        private readonly Simulator _simulator;
        /// <summary>
        /// Configuration being edited. `SetConfig` replaces it and hands the new instance to the
        /// preview queue, the settings handler (through `Update`) and the simulator.
        /// </summary>
        private Models.Configurator.Config.Config _config;

        /// <summary>
        /// Invoked by the back-to-wizard button. `Update` collapses the button while this is null,
        /// and `SetConfig` sets it to null, so a configuration set that way hides the button.
        /// </summary>
        private RoutedEventHandler? _onClickBackToWizardHandler;

        private readonly ButtonSmall _backToWizardButton;
        private readonly ButtonIconSmallBordered _outputModeButton;
        private readonly ButtonIconSmallBordered _outputInvertButton;
        private readonly PrimaryButton _finalizeButton;

        /// <summary>
        /// Not readonly because `InitSettingsControlHandler` replaces it on every `SetConfig`.
        /// </summary>
        private ConfigSettingsControlHandler _configSettingsControlHandler;
        private readonly ConfigPreviewQueue _configPreviewQueue;

        /// <summary>
        /// Drives whether `UpdateSimulator` shows the play button or the stop button. It is always
        /// changed together with the simulator's `ModeInteractive`.
        /// </summary>
        private bool _simulationIsRunning;
        private readonly ButtonIconSmall _playButton;
        private readonly ButtonIconSmall _stopButton;

        /// <summary>
        /// One-shot flag. `ShowSuggestToLoadFromDevice` clears it the first time it acts on it.
        /// </summary>
        private bool _shouldSuggestToLoadFromDevice;
        /// <summary>
        /// Makes repeated `Dispose` calls return early.
        /// </summary>
        private bool _isDisposed;

        /// <summary>
        /// A null config is replaced with a demo configuration. `InitSettingsControlHandler` must
        /// run before `Update`, because `Update` calls `Rebuild` on the handler.
        /// </summary>
        public Configurator(
            Models.Configurator.Config.Config? config = null,
            RoutedEventHandler? onClickBackToWizardHandler = null
        )
        {
            _config = config;
            _onClickBackToWizardHandler = onClickBackToWizardHandler;

            if (_config == null)
            {
                _config = new Empty().GenerateDemo();
            }

            // Must run before any named XAML element, such as `SectionTitleStackPanel` or
            // `SimulatorContent`, is touched, or those references are still null.
            InitializeComponent();

            _backToWizardButton = new ButtonSmall();
            _backToWizardButton.SetContent(Properties.Resources.SectionConfiguration_BackToWizardButton);
            _backToWizardButton.VerticalAlignment = VerticalAlignment.Top;
            _backToWizardButton.HorizontalAlignment = HorizontalAlignment.Left;
            _backToWizardButton.Margin = new Thickness(10, 18, 0, 0);
            _backToWizardButton.OnClick(BackToWizardButton_OnClick);
            SectionTitleStackPanel.Children.Add(_backToWizardButton);

            // The simulator starts non-interactive, matching `_simulationIsRunning` being false.
            _simulator = new Simulator(_config);
            _simulator.ModeInteractive = DeviceConfig.MODE_INTERACTIVE_NO;
            SimulatorContent.Content = _simulator;

            // Previews render into `Simulator2Content`, and `ConfigPreviewQueue_OnFinish` runs
            // when the queue reports it is finished.
            _configPreviewQueue = new ConfigPreviewQueue(
                Simulator2Content,
                _config,
                ConfigPreviewQueue_OnFinish
            );

            _finalizeButton = new PrimaryButton();
            // Hidden rather than Collapsed, so its space in the panel is kept until the preview
            // queue finishes and shows it.
            _finalizeButton.Visibility = Visibility.Hidden;
            _finalizeButton.SetContent(Properties.Resources.SectionConfigurator_FinalizeButton);
            _finalizeButton.MinWidth = 150;
            _finalizeButton.OnClick(FinalizeButton_OnClick);

            _outputInvertButton = new ButtonIconSmallBordered();
            // The icon mapping is reversed relative to the mode button: `OutputInverted` true
            // shows "SelectPinInactive" and false shows "SelectPinActive".
            _outputInvertButton.SetContent(
                _config.GetOutputInvertedText(),
                (ImageSource)
                    System.Windows.Application.Current.FindResource(
                        _config.OutputInverted ? "SelectPinInactive" : "SelectPinActive"
                    )
            );
            _outputInvertButton.HorizontalAlignment = HorizontalAlignment.Left;
            _outputInvertButton.VerticalAlignment = VerticalAlignment.Center;
            _outputInvertButton.Margin = new Thickness(0, -15, 0, 0);
            _outputInvertButton.OnClick(OutputInvertButton_OnClick);

            _outputModeButton = new ButtonIconSmallBordered();
            _outputModeButton.SetContent(
                _config.GetOutputModeText(),
                (ImageSource)
                    System.Windows.Application.Current.FindResource(
                        _config.OutputMode == OutputModeEnum.ON
                            ? "SelectPinActive"
                            : "SelectPinInactive"
                    )
            );
            _outputModeButton.HorizontalAlignment = HorizontalAlignment.Left;
            _outputModeButton.VerticalAlignment = VerticalAlignment.Center;
            _outputModeButton.Margin = new Thickness(0, -15, 20, 0);
            _outputModeButton.OnClick(OutputModeButton_OnClick);
            // The order of these `Add` calls sets the order of the controls inside
            // `RightControlStackPanel`: mode, invert, help, finalize.
            RightControlStackPanel.Children.Add(_outputModeButton);
            RightControlStackPanel.Children.Add(_outputInvertButton);

            var outputModeHelpButton = new ButtonIconSmall();
            outputModeHelpButton.SetContent(
                (ImageSource)System.Windows.Application.Current.FindResource("IconQuestionCircle")
            );
            outputModeHelpButton.VerticalAlignment = VerticalAlignment.Center;
            outputModeHelpButton.Margin = new Thickness(0, -15, 10, 0);
            outputModeHelpButton.OnClick(OutputModeHelpButton_OnClick);

            RightControlStackPanel.Children.Add(outputModeHelpButton);
            RightControlStackPanel.Children.Add(_finalizeButton);

            _playButton = new ButtonIconSmall();
            _stopButton = new ButtonIconSmall();

            _playButton.SetContent(
                (ImageSource)System.Windows.Application.Current.FindResource("IconPlay")
            );
            _playButton.OnClick(PlayButton_OnClick);
            _playButton.HorizontalAlignment = HorizontalAlignment.Right;
            SimulationBottomStackPanel.Children.Add(_playButton);

            _stopButton.SetContent(
                (ImageSource)System.Windows.Application.Current.FindResource("IconStop")
            );
            _stopButton.OnClick(StopButton_OnClick);
            // Collapsed at first because no simulation is running; `UpdateSimulator` swaps it with
            // the play button.
            _stopButton.Visibility = Visibility.Collapsed;
            _stopButton.HorizontalAlignment = HorizontalAlignment.Right;
            SimulationBottomStackPanel.Children.Add(_stopButton);

            InitSettingsControlHandler();
            Update();
        }

        private void BackToWizardButton_OnClick(object sender, RoutedEventArgs args)
        {
            BackToWizardButtonClicked();
        }

        private void ConfigPreviewQueue_OnFinish()
        {
            _finalizeButton.Visibility = Visibility.Visible;
        }

        /// <summary>
        /// Opens a 410 by 430 popup holding the finalize form. Saving the form closes the popup,
        /// and the form's upload callback starts a `ConfigUpload` of the configuration.
        /// </summary>
        private void FinalizeButton_OnClick(object sender, RoutedEventArgs args)
        {
            var popup = new Main.Views.Items.Popup.Base(
                410,
                430,
                Properties.Resources.SectionConfigurator_FinalizePopupTitle,
                Section.GetInstance().Context
            );
            var finalizePopup = new Base.Views.Sections.Configurator.FinalizePopup(
                _config,
                () =>
                {
                    // The lambda reads the `_config` field when it runs, so if `SetConfig` has
                    // replaced the configuration in the meantime, the newer one is uploaded.
                    var configUpload = new ConfigUpload(_config);
                    configUpload.Start();
                }
            );
            finalizePopup.OnSave((o, eventArgs) => popup.Close());
            popup.AddContent(finalizePopup);
            Section.GetInstance().Context.PopupContent = popup;
        }

        private void StopButton_OnClick(object sender, RoutedEventArgs e)
        {
            StopSimulation();
            UpdateSimulator();
        }

        /// <summary>
        /// Starts the simulation by making the simulator interactive. `UpdateSimulator` then swaps
        /// play for stop, re-sends the configuration and queues a preview.
        /// </summary>
        private void PlayButton_OnClick(object sender, RoutedEventArgs e)
        {
            _simulationIsRunning = true;
            _simulator.ModeInteractive = DeviceConfig.MODE_INTERACTIVE_YES;
            UpdateSimulator();
        }

        private static void OutputModeHelpButton_OnClick(object sender, RoutedEventArgs e)
        {
            Section.GetInstance().Activate(Section.GetInstance().SectionHelpPnpNpn);
        }

        private void OutputModeButton_OnClick(object sender, RoutedEventArgs args)
        {
            // Toggles between ON and PULSE; any value other than ON becomes ON. Only this button
            // is redrawn here; the simulator and preview are not refreshed.
            _config.OutputMode = _config.OutputMode == OutputModeEnum.ON ? OutputModeEnum.PULSE : OutputModeEnum.ON;
            _outputModeButton.SetContent(
                _config.GetOutputModeText(),
                (ImageSource)
                    System.Windows.Application.Current.FindResource(
                        _config.OutputMode == OutputModeEnum.ON
                            ? "SelectPinActive"
                            : "SelectPinInactive"
                    )
            );
        }

        private void OutputInvertButton_OnClick(object sender, RoutedEventArgs args)
        {
            // Changing the output inversion needs confirmation. The flag flips only in the Yes
            // callback, and Cancel just closes the popup.
            var popup = MessagePopup.CreateAttentionMessagePopup(
                Properties.Resources.ConfiguratorMC55TouchS_Warning_OutputPnpNpnChange_Title,
                Properties.Resources.ConfiguratorMC55TouchS_Warning_OutputPnpNpnChange_Text
            );
            var items = new System.Collections.Generic.List<MessagePopupButtonItem>();
            items.Add(
                new MessagePopupButtonItem(
                    Properties.Resources.MessagePopup_Button_Yes,
                    () =>
                    {
                        _config.OutputInverted = !_config.OutputInverted;
                        _outputInvertButton.SetContent(
                            _config.GetOutputInvertedText(),
                            (ImageSource)
                                System.Windows.Application.Current.FindResource(
                                    _config.OutputInverted ? "SelectPinInactive" : "SelectPinActive"
                                )
                        );
                        popup?.Close();
                    }
                )
            );
            items.Add(
                new MessagePopupButtonItem(
                    Properties.Resources.MessagePopup_Button_Cancel,
                    () => popup?.Close()
                )
            );
            popup.SetButtons(items);
            popup.Show();
        }

        /// <summary>
        /// Only the configuration and the back-to-wizard handler carry over to the copy; the
        /// running-simulation state and the load-from-device flag start fresh.
        /// </summary>
        public override AbstractSection DuplicateStateful()
        {
            return new Configurator(
                _config,
                _onClickBackToWizardHandler
            );
        }

        private void InitSettingsControlHandler()
        {
            // Settings edits call back either into `Update` for a full redraw or into
            // `ResetSimulator`, which stops the simulation and then refreshes the simulator.
            _configSettingsControlHandler = new ConfigSettingsControlHandler(
                ConfigControlControl,
                SettingsContentControl,
                () => Update(),
                () => ResetSimulator()
            );
        }

        /// <summary>
        /// When the load-from-device prompt is shown, `base.Activate` and the title update are
        /// skipped for this call. The flag is cleared by then, so the next `Activate` goes through.
        /// </summary>
        public override void Activate(ViewContext context)
        {
            if (ShowSuggestToLoadFromDevice())
            {
                return;
            }

            base.Activate(context);
            context.SectionContext.GetTitle().Content = Properties.Resources.SectionConfigurator_Title;
        }

        /// <summary>
        /// Expects `PinCombinationDescriptions` to have at least one entry; indexing `[0]` throws
        /// on an empty list. The first combination becomes the active one. The back-to-wizard
        /// handler is dropped, which hides that button.
        /// </summary>
        public void SetConfig(Models.Configurator.Config.Config config)
        {
            _simulationIsRunning = false;
            _config = config;
            _config.activePinCombination = _config.PinCombinationDescriptions[0].Combination;
            _onClickBackToWizardHandler = null;

            _configPreviewQueue.SetConfig(_config);

            InitSettingsControlHandler();

            // Turns off interactive mode so it matches `_simulationIsRunning`, which was reset
            // above.
            _simulator.ModeInteractive = DeviceConfig.MODE_INTERACTIVE_NO;
            Update();
        }

        public void SetShouldSuggestToLoadFromDevice(bool value)
        {
            _shouldSuggestToLoadFromDevice = value;
        }

        /// <summary>
        /// Full redraw from `_config`: back-button visibility, both output buttons, the settings
        /// controls, and then the simulator and preview.
        /// </summary>
        private void Update()
        {
            _backToWizardButton.Visibility = _onClickBackToWizardHandler != null
                ? Visibility.Visible
                : Visibility.Collapsed;

            _outputModeButton.SetContent(
                _config.GetOutputModeText(),
                (ImageSource)
                    System.Windows.Application.Current.FindResource(
                        _config.OutputMode == OutputModeEnum.ON
                            ? "SelectPinActive"
                            : "SelectPinInactive"
                    )
            );
            _outputInvertButton.SetContent(
                _config.GetOutputInvertedText(),
                (ImageSource)
                    System.Windows.Application.Current.FindResource(
                        _config.OutputInverted ? "SelectPinInactive" : "SelectPinActive"
                    )
            );
            _configSettingsControlHandler.Rebuild(_config);
            UpdateSimulator();
        }

        private void ResetSimulator()
        {
            StopSimulation();
            UpdateSimulator();
        }

        private void StopSimulation()
        {
            _simulationIsRunning = false;
            _simulator.ModeInteractive = DeviceConfig.MODE_INTERACTIVE_NO;
        }

        /// <summary>
        /// Every call adds an entry to the preview queue, so play, stop, settings edits and
        /// `Update` each queue a preview render.
        /// </summary>
        private void UpdateSimulator()
        {
            _playButton.Visibility = _simulationIsRunning ? Visibility.Collapsed : Visibility.Visible;
            _stopButton.Visibility = _simulationIsRunning ? Visibility.Visible : Visibility.Collapsed;
            _simulator.SetConfig(_config);

            UpdatePreviewImages();
        }

        private void UpdatePreviewImages()
        {
            _configPreviewQueue.Add();
        }

        /// <summary>
        /// Invokes the handler directly. This relies on the button being collapsed whenever the
        /// handler is null.
        /// </summary>
        private void BackToWizardButtonClicked()
        {
            _onClickBackToWizardHandler(_backToWizardButton, null);
        }

        /// <summary>
        /// Returns true only when it shows the prompt. Yes shows the load indicator, starts
        /// `GetConfig` with a `GetConfigConfigurator` receiver for success and failure, and closes
        /// the prompt without waiting for the response. No just closes it.
        /// </summary>
        private bool ShowSuggestToLoadFromDevice()
        {
            if (!_shouldSuggestToLoadFromDevice)
            {
                return false;
            }

            // Cleared before the prompt is shown, so each `SetShouldSuggestToLoadFromDevice(true)`
            // produces at most one prompt.
            _shouldSuggestToLoadFromDevice = false;

            var popup = MessagePopup.CreateAttentionMessagePopup(
                Properties.Resources.Configurator_MessagePopup_Title_DoYouWantToLoadFromTheDevice,
                Properties.Resources.Configurator_MessagePopup_Text_DoYouWantToLoadFromTheDevice
            );
            var items = new System.Collections.Generic.List<MessagePopupButtonItem>
            {
                new MessagePopupButtonItem(
                    Properties.Resources.MessagePopup_Button_Yes,
                    () =>
                    {
                        Section.GetInstance().ShowLoadIndicator(
                            Properties.Resources.LoadIndicator_DeviceTransmissionInProgress
                        );

                        var receiver = new GetConfigConfigurator();
                        GetConfig.Start(
                            (config) => receiver.OnResponseReceived(config),
                            (response, errorMessages) => receiver.OnFailure(response, errorMessages)
                        );

                        popup?.Close();

                        return;
                    }
                ),
                new MessagePopupButtonItem(
                    Properties.Resources.MessagePopup_Button_No,
                    () => popup?.Close()
                )
            };
            popup.SetButtons(items);
            popup.Show();

            return true;
        }

        /// <summary>
        /// Idempotent: the flag makes a second call return before disposing the simulator or
        /// preview queue again.
        /// </summary>
        public void Dispose()
        {
            if (_isDisposed)
            {
                return;
            }

            _isDisposed = true;

            _simulator?.Dispose();
            _configPreviewQueue?.Dispose();
        }
    }
}
