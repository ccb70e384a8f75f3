/*
 * Hosts the configuration settings area and delegates building it to a
 * ConfigSettingsControlHandler. In INDIVIDUAL mode the settings sit inside an always-visible
 * vertical scroll bar. SetConfig replaces the config and builds a new handler, and Rebuild asks
 * the current handler to redraw from the stored config.
 */
using System;
using System.Windows.Controls;
using IxviDor.Products.ESign.Models.Configurator.Config;
using IxviDor.Products.ESign.ViewModels.Sections.Configurator;

namespace IxviDor.Products.ESign.Views.Sections.Configurator;

public partial class SettingsPanelControl
{
    private Config _config;
    private readonly Action _onUpdateSimulator;
    private readonly Action _onUpdate;
    private readonly SimulatorSoundControl _simulatorSoundControl;
    /// <summary>
    /// Replaced on every InitView, so it always targets the content control chosen for the current
    /// mode.
    /// </summary>
    private ConfigSettingsControlHandler _configSettingsControlHandler;

    public SettingsPanelControl(Config config, Action onUpdateSimulator, Action onUpdate, SimulatorSoundControl simulatorSoundControl)
    {
        InitializeComponent();

        _config = config;
        _onUpdateSimulator = onUpdateSimulator;
        _onUpdate = onUpdate;
        _simulatorSoundControl = simulatorSoundControl;
        
        InitView();
    }

    private void InitView()
    {
        var contentControl = SettingsContentControl;
        if (_config.GetMode() == ModeEnum.INDIVIDUAL)
        {
            // The scroll viewer fills the outer control, and the handler is given a nested
            // ContentControl inside it, so rebuilt content scrolls instead of replacing the
            // viewer.
            var scrollViewer = new ScrollViewer
            {
                VerticalScrollBarVisibility = ScrollBarVisibility.Visible
            };
            SettingsContentControl.Content = scrollViewer;
            contentControl = new ContentControl();
            scrollViewer.Content = contentControl;
        }

        _configSettingsControlHandler =
            new ConfigSettingsControlHandler(SettingsLabelControl, contentControl, _onUpdateSimulator, _onUpdate, _simulatorSoundControl);
    }

    public void SetConfig(Config config)
    {
        _config = config;
        // Mode may have changed, so the layout is chosen again and a new handler created.
        InitView();
    }

    public void Rebuild(Config config)
    {
        // Uses the _config field set by the constructor or SetConfig.
        _configSettingsControlHandler.Rebuild(_config);
    }
}
