/*
 * Supplies per-stage brightness controls for the configurator grid. A stage whose light effect is
 * OFF gets an empty content control. Any other stage gets a slider that starts at the stage's
 * brightness, writes changes back to the stage and fires the change callback.
 */
using System;
using System.Windows.Controls;
using IxviDor.Main.Models;
using IxviDor.Main.Views.Items.Form;
using IxviDor.Products.ESign.Models.Configurator.Config;
using Slider = IxviDor.Main.Views.Items.Form.Slider;
using LightEffectEnum = IxviDor.Products.ESign.Models.Device.Config.LightEffectEnum;

namespace IxviDor.Products.ESign.ViewModels.Sections.Configurator.SettingControls;

public class ConfigStageBrightnessControl : AbstractSettingControl
{
    public ConfigStageBrightnessControl(Config config, ContentControl targetControl, Action? onChangeAction) :
        base(config, targetControl, onChangeAction)
    {
    }

    protected override ContentControl? GetContentControl(GridItemInterface item, Grid grid, int index)
    {
        // The cast assumes every grid item is a Stage, so any other item type throws
        // InvalidCastException.
        Stage stage = (Stage) item;
        if (stage.LightEffectEnum == LightEffectEnum.OFF)
        {
            // An empty control rather than null, so the cell still gets content for an OFF stage.
            return new ContentControl();
        }

        Slider slider = new ((int)stage.GetBrightness(), 25, 100, 25, false, Brightness.GetLabels());
        slider.OnChange((sender, args) =>
        {
            // The slider's new value is truncated to int before it is stored, and the change
            // callback runs only after the stage is updated.
            stage.SetBrightness((int)args.NewValue);
            InvokeOnChange();
        });

        slider.VerticalAlignment = System.Windows.VerticalAlignment.Center;
        slider.Margin = new System.Windows.Thickness(15, 0, 15, 0);

        return slider;
    }
}
