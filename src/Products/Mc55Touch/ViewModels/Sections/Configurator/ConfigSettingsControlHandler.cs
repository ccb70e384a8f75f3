/*
 * Builds the configurator header into the header ContentControl: a device selector, a button that
 * opens the pin-combination editor, and a row of tabs with one tab per pin combination. The body
 * is handed to a ConfigStatesSettingsControlHandler, which owns the content control. Rebuild must
 * be called first, because it stores the Config that every later handler reads; each call replaces
 * the header content and rebuilds the states area. User actions change the stored Config in place
 * and then call the update action.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using IxviDor.Main.Views.Items;
using IxviDor.Products.Mc55Touch.Models.Configurator.Config;
using IxviDor.Products.Mc55Touch.Views.Items;
using IxviDor.Products.Mc55Touch.Views.Sections.Configurator;
using Popup = IxviDor.Main.Views.Items.Popup.Base;
using Section = IxviDor.Main.ViewModels.Section;

namespace IxviDor.Products.Mc55Touch.ViewModels.Sections.Configurator
{
    public class ConfigSettingsControlHandler
    {
        private readonly ContentControl _headerContentControl;
        private readonly Action _updateAction;
        private readonly ConfigStatesSettingsControlHandler _statesSettingsControlHandler;
        private Config _config;

        /// <summary>
        /// contentsControl and resetSimulatorAction are only passed on to the states handler; this
        /// class itself keeps just the header control and the update action.
        /// </summary>
        public ConfigSettingsControlHandler(ContentControl headerContentsControl, ContentControl contentsControl, Action updateAction, Action resetSimulatorAction)
        {
            _headerContentControl = headerContentsControl;
            _updateAction = updateAction;
            _statesSettingsControlHandler = new ConfigStatesSettingsControlHandler(contentsControl,updateAction, resetSimulatorAction);
        }

        public void Rebuild(Config config)
        {
            _config = config;
            Build();
        }

        private void Build()
        {
            BuildHeader();
            _statesSettingsControlHandler.Rebuild(_config);
        }

        private void BuildHeader()
        {
            StackPanel headerStackPanel = new StackPanel
            {
                Orientation = Orientation.Vertical,
            };

            StackPanel headerContainsStack = new StackPanel()
            {
                Orientation = Orientation.Horizontal,
                Margin = new Thickness(0, 0, 0, 10)
            };

            DeviceSelector deviceSelector = new DeviceSelector(_config.device.Variant);
            deviceSelector.View.Width = 200;
            deviceSelector.View.VerticalAlignment = VerticalAlignment.Center;
            // A device change writes the selection into the Config and reports it. It then calls
            // Rebuild, so the header's selector and the states area are rebuilt from the new
            // device.
            deviceSelector.View.OnChange((sender, args) =>
            {
                _config.device = deviceSelector.GetSelected();
                _updateAction();
                Rebuild(_config);
            });

            headerContainsStack.Children.Add(deviceSelector.View);

            ButtonSmall pinCombinationButton = new ButtonSmall();
            pinCombinationButton.SetContent(IxviDor.Properties.Resources.SectionConfigurator_PinCombinationsButton);
            pinCombinationButton.VerticalAlignment = VerticalAlignment.Center;
            pinCombinationButton.HorizontalAlignment = HorizontalAlignment.Center;
            pinCombinationButton.Margin = new Thickness(74, 0, 10, 0);
            pinCombinationButton.OnClick((sender, args) =>
            {
                Popup configStatePopup = new Popup(
                    600,
                    430,
                    IxviDor.Properties.Resources.SectionConfigurator_PinCombinationsPopup_Title,
                    Section.GetInstance().Context
                );
                // The popup receives the Config's PinCombinationDescriptions directly, and saving
                // only calls the update action before closing; the tabs below are not rebuilt
                // here.
                ConfigurePinCombinationsPopup popup = new ConfigurePinCombinationsPopup(_config.PinCombinationDescriptions);
                popup.OnSave((o, eventArgs) =>
                {
                    _updateAction();
                    configStatePopup.Close();
                });
                configStatePopup.AddContent(popup);
                Section.GetInstance().Context.PopupContent = configStatePopup;
            });
            headerContainsStack.Children.Add(pinCombinationButton);
            
            headerStackPanel.Children.Add(headerContainsStack);
            
            // Add StateConfig Tabs
            Grid headerGrid = new Grid()
            {
                HorizontalAlignment = HorizontalAlignment.Stretch
            };
            // One star-sized column per description splits the row width equally; for example,
            // four combinations give each tab a quarter of the row. The second loop then places
            // button n in column n using counter.
            foreach (var pinCombination in _config.PinCombinationDescriptions)
            {
                headerGrid.ColumnDefinitions.Add(new ColumnDefinition(){Width = new GridLength(1,GridUnitType.Star)});
            }
            int counter = 0;
            foreach (PinCombinationDescription pinCombination in _config.PinCombinationDescriptions)
            {
                StateConfigSelectorButton button = new StateConfigSelectorButton();
                // A tab is drawn as active when its Combination equals the Config's
                // activePinCombination.
                button.SetContentFrom(
                    pinCombination,
                    _config.activePinCombination.Equals(pinCombination.Combination)
                );
                Grid.SetColumn(button, counter);
                headerGrid.Children.Add(button);
                // In a C# foreach, each iteration's pinCombination is a fresh variable, so every
                // click handler captures its own combination. Clicking only updates
                // activePinCombination and calls the update action; this handler does not rebuild
                // the tabs itself.
                button.OnClick((sender, args) =>
                {
                    _config.activePinCombination = pinCombination.Combination;
                    _updateAction();
                });
                counter++;
            }
            
            headerStackPanel.Children.Add(headerGrid);
            
            // add header to content
            
            _headerContentControl.Content = headerStackPanel;
            _headerContentControl.HorizontalAlignment = HorizontalAlignment.Stretch;
        }
    }
}
