/*
 * A setting control whose GetContentControl returns null for every item, grid and index, so it
 * supplies no per-item content to the base grid logic.
 */
using System;
using System.Windows.Controls;
using IxviDor.Main.Models;
using IxviDor.Products.ESign.Models.Configurator.Config;

namespace IxviDor.Products.ESign.ViewModels.Sections.Configurator.SettingControls;

public class ConfigPlaceholderControl : AbstractSettingControl
{
    public ConfigPlaceholderControl(Config config, ContentControl targetControl, Action? onChangeAction) : 
        base(config, targetControl, onChangeAction)
    {
    }

    protected override ContentControl? GetContentControl(GridItemInterface item, Grid grid, int index)
    {
        return null;
    }
}
