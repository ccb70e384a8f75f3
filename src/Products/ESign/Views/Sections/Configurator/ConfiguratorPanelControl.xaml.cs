/*
 * Lays out the configurator's working area around one shared configuration: a live simulator, a
 * queue that renders preview images, a finalize button, a simulation control panel and a settings
 * panel. The settings panel is given UpdateSimulator and Update as callbacks, so its edits flow
 * back into a refresh of this control. Update refreshes the control panel, rebuilds the add-state
 * button, rebuilds the settings and then pushes the configuration to the simulator and queues
 * preview renders. The finalize button stays hidden until the preview queue reports completion.
 * SetConfig hands the new configuration to each child before refreshing.
 */
using System.Windows;
using System.Windows.Controls;
using IxviDor.Main.Models.Views;
using IxviDor.Main.ViewModels;
using IxviDor.Main.Views;
using IxviDor.Main.Views.Items;
using IxviDor.Main.Views.Items.Popup;
using IxviDor.Products.Base.Views.Sections.Configurator;
using IxviDor.Products.ESign.Models.Configurator.Config;
using IxviDor.Products.ESign.Models.Views;
using IxviDor.Products.ESign.ViewModels.DeviceApi;
using IxviDor.Products.ESign.ViewModels.Sections.Configurator;
using IxviDor.Products.ESign.Views.Items;
using IxviDor.Properties;
using Section = IxviDor.Main.ViewModels.Section;

namespace IxviDor.Products.ESign.Views.Sections.Configurator
{
    public partial class ConfiguratorPanelControl : UserControl
    {
        private Models.Configurator.Config.Config _config = null;
        private readonly Simulator _simulator;
        /// <summary>
        /// Renders previews into Simulator2Content and calls ConfigPreviewQueue_OnFinish when it
        /// finishes.
        /// </summary>
        private readonly ConfigPreviewQueue _configPreviewQueue;

        private readonly PrimaryButton _finalizeButton;

        private readonly SettingsPanelControl _settingsPanelControl;
        private readonly SimulationControlPanelControl _simulationControlPanelControl;

        public ConfiguratorPanelControl(Models.Configurator.Config.Config config)
        {
            _config = config;

            if (_config == null)
            {
                Models.Configurator.Config.Generators.Empty configGenerator = new ();
                _config = configGenerator.GenerateDemo();
            }

            InitializeComponent();

            _simulator = new Simulator(_config, false, true);
            SimulatorContent.Content = _simulator;

            _configPreviewQueue = new ConfigPreviewQueue(Simulator2Content, _config, ConfigPreviewQueue_OnFinish);

            _finalizeButton = new PrimaryButton();
            // Hidden rather than collapsed, so the button's layout space is kept until the preview
            // queue makes it visible.
            _finalizeButton.Visibility = Visibility.Hidden;
            _finalizeButton.SetContent(Properties.Resources.SectionConfigurator_FinalizeButton);
            _finalizeButton.MinWidth = 150;
            _finalizeButton.OnClick(FinalizeButton_OnClick);
            RightControlStackPanel.Children.Add(_finalizeButton);

            _simulationControlPanelControl = new SimulationControlPanelControl(_config, _simulator);
            SimulationControlPanel.Content = _simulationControlPanelControl;

            // The sound control inserts its button into the simulation control panel through the
            // passed method. It is built before the settings panel, which takes it as an argument.
            SimulatorSoundControl simulatorSoundControl = new (_simulationControlPanelControl.AddButtonToStackPanel, _simulator);
            simulatorSoundControl.Build();

            _settingsPanelControl = new (_config, UpdateSimulator, Update, simulatorSoundControl);
            SettingsPanel.Content = _settingsPanelControl;

            Update();
        }

        private void ConfigPreviewQueue_OnFinish()
        {
            _finalizeButton.Visibility = Visibility.Visible;
        }

        private void FinalizeButton_OnClick(object? sender, RoutedEventArgs args)
        {
            // A 410 by 430 popup shown by assigning it to the shared section context's
            // PopupContent. FinalizePopup is given a delegate that starts a ConfigUpload of the
            // current configuration, and saving closes the popup.
            Main.Views.Items.Popup.Base popup = new (410, 430, Properties.Resources.SectionConfigurator_FinalizePopupTitle, Section.GetInstance().Context);
            FinalizePopup finalizePopup = new (_config, delegate
            {
                ConfigUpload upload = new (_config);
                upload.Start();
            });
            finalizePopup.OnSave(new RoutedEventHandler((object o, RoutedEventArgs eventArgs) =>
            {
                popup.Close();
            }));
            popup.AddContent(finalizePopup);
            Section.GetInstance().Context.PopupContent = popup;
        }

        public void SetConfig(Models.Configurator.Config.Config config)
        {
            _config = config;
            // The simulator is not updated directly here; it receives the configuration through
            // Update, which calls UpdateSimulator.
            _configPreviewQueue.SetConfig(_config);
            _settingsPanelControl.SetConfig(_config);
            _simulationControlPanelControl.SetConfig(_config);
            Update();
        }

        public void Update()
        {
            _simulationControlPanelControl.Update();

            LeftControlStackPanel.Children.Clear();
            // The add button appears only in INDIVIDUAL mode with between 6 states and one below
            // the maximum. For example, with a maximum of 10, counts from 6 to 9 show it, while 5
            // or 10 hide it.
            if (_config.GetMode() == ModeEnum.INDIVIDUAL && _config.GetStates().Count < _config.GetMaximumStates() && _config.GetStates().Count >= 6)
            {
                ButtonSmall addButton = new ();
                addButton.Margin = new Thickness(70, 0, 0, 0);
                addButton.SetContent(Properties.Resources.SectionConfiguration_Button_AddState);
                addButton.VerticalAlignment = VerticalAlignment.Top;
                addButton.OnClick(delegate(object? sender, RoutedEventArgs args)
                {
                    // The new state is the first state of a freshly generated Individual demo for
                    // the current device, then given the next free pin combination.
                    State state = new Models.Configurator.Config.Generators.Individual().GenerateDemo(_config.GetDevice()).GetStates()[0];
                    state.PinCombination = _config.GetNextFreePinCombination();
                    
                    _config.GetStates().Add(state);
                    // Update rebuilds the button row, so the button disappears once the state
                    // count reaches the maximum.
                    Update();
                });
                LeftControlStackPanel.Children.Add(addButton);
            }

            _settingsPanelControl.Rebuild(_config);
            UpdateSimulator();
        }

        private void UpdateSimulator()
        {
            _simulator.SetConfig(_config);
            UpdatePreviewImages();
        }

        /// <summary>
        /// Queues an update of the preview images of the current configuration
        /// For INDIVIDUAL (ultima) mode, it will detect which segments need to be updated and will update the preview images of the segments who need to be updated
        /// For all other modes, it will update the preview image of the current configuration
        /// </summary>
        private void UpdatePreviewImages()
        {
            if (_config.GetMode() != ModeEnum.INDIVIDUAL)
            {
                _configPreviewQueue.Add(_config);
                return;
            }
            
            // check all segments if they need to be updated
            foreach (State state in _config.GetStates())
            {
                // Only states whose preview image reports NeedsUpdate are queued.
                if (_config.GetPreviewImageFromState(state).NeedsUpdate())
                {
                    _configPreviewQueue.Add(state);
                }
            }
            
            // if no segments need to be updated, update the preview image of the current configuration
            if (_configPreviewQueue.GetEntriesLength() == 0)
            {
                _configPreviewQueue.Add(_config);
            }
        }
    }
}
