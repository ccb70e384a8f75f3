/*
 * Base for configurator setting controls. It passes the config, target control and optional change
 * callback to AbstractGridControl, and keeps the config in a protected property for subclasses.
 */
using System;
using System.Windows.Controls;
using IxviDor.Main.Models.Views;
using IxviDor.Main.ViewModels;
using IxviDor.Main.Views.Items;
using IxviDor.Products.ESign.Models.Configurator.Config;

namespace IxviDor.Products.ESign.ViewModels.Sections.Configurator.SettingControls;

public abstract class AbstractSettingControl : AbstractGridControl
{
    protected Config Config { get; private set; }

    public AbstractSettingControl(Config config, ContentControl targetControl, Action? onChangeAction) : 
        base(config, targetControl, onChangeAction)
    {
        Config = config;
    }
}
