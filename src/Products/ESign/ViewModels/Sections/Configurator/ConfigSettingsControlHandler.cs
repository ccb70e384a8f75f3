/*
 * Rebuilds the configuration settings area for a config. It picks a strategy from the config's
 * mode, initializes that strategy with the config, shows or hides the simulator mute button
 * depending on whether the config's device has sound, and then lets the strategy rebuild. The
 * handler keeps the two target content controls and both callbacks, and hands them to every new
 * strategy.
 */
using System;
using System.Windows.Controls;
using IxviDor.Products.ESign.Models.Configurator.Config;
using IxviDor.Products.ESign.ViewModels.Sections.Configurator.ConfigElementsStrategy;

namespace IxviDor.Products.ESign.ViewModels.Sections.Configurator;

public class ConfigSettingsControlHandler
{
    private readonly Action updateSimulatorAction;
    private readonly Action updateAction;

    private SimulatorSoundControl simulatorSoundControl;
    private ContentControl contentsControl;
    private ContentControl labelsControl;

    public ConfigSettingsControlHandler(ContentControl labelsControl, ContentControl contentsControl,
        Action updateSimulatorAction, Action updateAction, SimulatorSoundControl simulatorSoundControl)
    {
        this.labelsControl = labelsControl;
        this.contentsControl = contentsControl;
        this.simulatorSoundControl = simulatorSoundControl;
        this.updateAction = updateAction;
        this.updateSimulatorAction = updateSimulatorAction;
    }

    public void Rebuild(Config config)
    {
        // A new strategy object is created on every Rebuild call, and no strategy is kept between
        // calls.
        ConfigElementsStrategyInterface strategy = GetStrategy(config.GetMode());
        strategy.Initialize(config);

        // Toggle uses the button that SimulatorSoundControl.Build creates, so Build must have run
        // before the first Rebuild.
        simulatorSoundControl.Toggle(config.GetDevice().HasSound);

        strategy.Rebuild();
    }

    private ConfigElementsStrategyInterface GetStrategy(ModeEnum modeEnum)
    {
        ConfigElementsStrategyInterface strategy;
        // Only INDIVIDUAL selects the individual strategy, and every other mode value falls
        // through to the stage strategy.
        if (modeEnum == ModeEnum.INDIVIDUAL)
        {
            strategy = new IndividualConfigElementsStrategy(labelsControl, contentsControl, updateSimulatorAction,
                updateAction);
        }
        else
        {
            strategy = new StageConfigElementsStrategy(labelsControl, contentsControl, updateSimulatorAction,
                updateAction);
        }

        return strategy;
    }
}
