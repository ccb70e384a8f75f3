/*
 * Builds the configurator section: it holds one configuration object, falls back to a generated
 * demo configuration when none is given, and hands that same object to the embedded panel control.
 * Update is the central refresh. It sets the back-to-wizard button's visibility and the
 * power-limitation icon, rebuilds the device selector, relabels the mode and then cascades into
 * the panel control. The optional back-to-wizard handler acts as a switch: while it is set the
 * back button shows and the device selector is left out, and SetConfig clears it. Click handlers
 * flip flags on the shared configuration and then refresh either the icon alone or the whole
 * section.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using IxviDor.Products.ESign.Models.Configurator.Config;
using IxviDor.Main.Models.Views;
using IxviDor.Main.Views;
using IxviDor.Main.Views.Items;
using IxviDor.Properties;

namespace IxviDor.Products.ESign.Views.Sections.Configurator
{

    public partial class Configurator : AbstractSection
    {
        /// <summary>
        /// Replaced by a demo configuration in the constructor when null, so the rest of the class
        /// can dereference it without checks.
        /// </summary>
        private Models.Configurator.Config.Config _config = null;
        /// <summary>
        /// Whether this is null decides two things in Update: the back button's visibility and
        /// whether the device selector is shown.
        /// </summary>
        private RoutedEventHandler? _onClickBackToWizardHandler = null;
        private readonly ButtonSmall _backToWizardButton;
        private readonly ButtonIconSmallBordered _powerLimitationButton;
        
        private readonly ConfiguratorPanelControl _configuratorPanelControl;

        public Configurator(Models.Configurator.Config.Config config = null, RoutedEventHandler? onClickBackToWizardHandler = null)
        {
            _config = config;
            _onClickBackToWizardHandler = onClickBackToWizardHandler;

            // The fallback must run before the panel control and the buttons are built, because
            // they all read from _config.
            if (_config == null)
            {
                Models.Configurator.Config.Generators.Empty configGenerator = new ();
                _config = configGenerator.GenerateDemo();
            }

            InitializeComponent();

            // back to wizard
            _backToWizardButton = new ButtonSmall();
            _backToWizardButton.SetContent(Properties.Resources.SectionConfiguration_BackToWizardButton);
            _backToWizardButton.VerticalAlignment = VerticalAlignment.Top;
            _backToWizardButton.HorizontalAlignment = HorizontalAlignment.Left;
            _backToWizardButton.Margin = new Thickness(10, 18, 0, 0);
            _backToWizardButton.OnClick(BackToWizardButton_OnClick);
            
            SectionTitleStackPanel.Children.Add(_backToWizardButton);

            // The panel control receives the same configuration instance, so flag changes made
            // here are visible to it once it updates.
            _configuratorPanelControl = new ConfiguratorPanelControl(_config);
            ConfiguratorPanelContent.Content = _configuratorPanelControl;
            
            ButtonIconSmallBordered flipButton = new();
            flipButton.SetContent(Properties.Resources.SectionConfigurator_Simulator_ButtonFlip, (ImageSource)Application.Current.FindResource("IconFlipPictogram")!);
            flipButton.HorizontalAlignment = HorizontalAlignment.Left;
            flipButton.Margin = new Thickness(0, 10, 0, 0);
            flipButton.OnClick(FlipButton_OnClick);
            SubConfigStackPanel.Children.Add(flipButton);

            _powerLimitationButton = new ButtonIconSmallBordered();
            // The icon resource key reflects the current flag: SelectPinActive when power
            // limitation is on, SelectPinInactive otherwise.
            _powerLimitationButton.SetContent(Properties.Resources.SectionConfigurator_Simulator_ButtonPowerLimitation, (ImageSource)Application.Current.FindResource(_config.IsPowerLimitationActive ? "SelectPinActive" : "SelectPinInactive")!);
            _powerLimitationButton.HorizontalAlignment = HorizontalAlignment.Left;
            _powerLimitationButton.Margin = new Thickness(10, 10, 0, 0);
            _powerLimitationButton.OnClick(PowerLimitationButton_OnClick);
            SubConfigStackPanel.Children.Add(_powerLimitationButton);

            // Runs once after every child control exists, because Update touches the buttons, the
            // ConfigStackPanel and the panel control.
            Update();
        }
        private void PowerLimitationButton_OnClick(object? sender, RoutedEventArgs args)
        {
            // Only the icon is refreshed after the toggle. No Update runs, so the device selector
            // and the panel control are not rebuilt.
            _config.IsPowerLimitationActive = !_config.IsPowerLimitationActive;
            _powerLimitationButton.SetContent(Properties.Resources.SectionConfigurator_Simulator_ButtonPowerLimitation, (ImageSource)Application.Current.FindResource(_config.IsPowerLimitationActive ? "SelectPinActive" : "SelectPinInactive")!);
        }
        private void FlipButton_OnClick(object? sender, RoutedEventArgs args)
        {
            _config.IsUpsideDown = !_config.IsUpsideDown;
            // A full Update follows so the panel control and its simulator pick up the new
            // orientation.
            Update();
        }

        private void BackToWizardButton_OnClick(object? sender, RoutedEventArgs args)
        {
            BackToWizardButtonClicked();
        }

        public override AbstractSection? DuplicateStateful()
        {
            // The constructor keeps the reference it is given, so the duplicate and this section
            // edit the same configuration object.
            return new Configurator(_config, _onClickBackToWizardHandler);
        }

        public void OnDefaultDeviceVariantHasChanged()
        {
            // The demo replaces only a configuration still in its default state, so user edits
            // survive a change of default device variant.
            if (!_config.IsDefaultConfig()) { return; }

            // Dispatcher.Invoke runs the replacement on the UI thread, because SetConfig rebuilds
            // WPF controls.
            Application.Current.Dispatcher.Invoke(delegate
            {
                Models.Configurator.Config.Generators.Empty generator = new ();
                SetConfig(generator.GenerateDemo());
            });
        }

        public override void Activate(ViewContext context)
        {
            base.Activate(context);

            context.SectionContext.GetTitle().Content = Properties.Resources.SectionConfigurator_Title;
        }

        public void SetConfig(Models.Configurator.Config.Config config)
        {
            _config = config;
            // Clearing the handler means the following Update collapses the back button and shows
            // the device selector.
            _onClickBackToWizardHandler = null;
            _configuratorPanelControl.SetConfig(_config);
            Update();
        }

        public Models.Configurator.Config.Config GetConfig()
        {
            return _config;
        }

        public void Update()
        {
            _backToWizardButton.Visibility = _onClickBackToWizardHandler is null ? Visibility.Collapsed : Visibility.Visible;
            _powerLimitationButton.SetContent(Properties.Resources.SectionConfigurator_Simulator_ButtonPowerLimitation, (ImageSource)Application.Current.FindResource(_config.IsPowerLimitationActive ? "SelectPinActive" : "SelectPinInactive")!);

            // A new selector is created on every Update, seeded from the current device's variant
            // and color. It replaces the previous one after the panel is cleared below.
            ViewModels.Sections.DeviceSelector deviceSelector = new (_config.GetDevice().Variant, _config.GetDevice().GetColor());
            deviceSelector.View.OnChange(delegate(object? sender, SelectionChangedEventArgs args)
            {
                Action saveAction = () =>
                {
                    // Drops the stages the new device cannot hold. For example, with SegmentCount
                    // 3 and 5 stages, RemoveRange(3, 2) removes the stages at indexes 3 and 4.
                    if (deviceSelector.GetSelected().SegmentCount < _config.GetStages().Count)
                    {
                        _config.GetStages().RemoveRange(deviceSelector.GetSelected().SegmentCount, _config.GetStages().Count - deviceSelector.GetSelected().SegmentCount);
                    }
                    _config.SetDevice(deviceSelector.GetSelected());
                    Update();
                };
                
                // Confirmation is asked only when stages would be lost. Choosing Cancel closes the
                // popup and leaves the configuration and its stages untouched.
                if (deviceSelector.GetSelected().SegmentCount < _config.GetStages().Count)
                {
                    // Declared before assignment so the button lambdas can capture the variable
                    // and close the popup once it exists.
                    MessagePopup popup = null;
                    popup = MessagePopup.CreateAttentionMessagePopup(
                        Properties.Resources.Configurator_Error_StagesWillBeLost_Title,
                        Properties.Resources.Configurator_Error_StagesWillBeLost_Text,
                        [new MessagePopupButtonItem(Properties.Resources.MessagePopup_Button_Yes, () =>
                            {
                                saveAction();
                                popup?.Close();
                            }
                        ),
                        new MessagePopupButtonItem(Properties.Resources.MessagePopup_Button_Cancel, () => { popup?.Close(); }
                        )]
                    );
                    popup.Show();
                }
                else
                {
                    saveAction();
                }
            });

            ConfigStackPanel.Children.Clear();
            // The device selector is added only when no back-to-wizard handler is set.
            if (_onClickBackToWizardHandler is null)
            {
                ConfigStackPanel.Children.Add(deviceSelector.View);  
            }
            TypeOfConfigurationLabel.Content = Mode.GetLabel(_config.GetMode());
            
            _configuratorPanelControl.Update();
        }

        public void EnableBackToWizardButton(RoutedEventHandler onClickHandler)
        {
            // The visibility set here is also reapplied by Update from the now non-null handler.
            _onClickBackToWizardHandler = onClickHandler;
            _backToWizardButton.Visibility = Visibility.Visible;
            Update();
        }

        private void BackToWizardButtonClicked()
        {
            // Passes the back button as the sender and null event args.
            _onClickBackToWizardHandler.Invoke(_backToWizardButton, null);
        }
    }
}
