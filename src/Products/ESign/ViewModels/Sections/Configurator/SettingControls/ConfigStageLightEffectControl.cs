/*
 * Builds a dropdown per stage for choosing its light effect, listing every LightEffect name as an
 * enabled entry and preselecting the stage's current effect. Choosing an entry writes the effect
 * id at the same position back to the stage and signals the change.
 */
using System;
using System.Collections.Generic;
using System.Windows.Controls;
using IxviDor.Main.Models;
using IxviDor.Main.Models.Views;
using IxviDor.Main.Views.Items.Form;
using IxviDor.Products.ESign.Models.Configurator.Config;

namespace IxviDor.Products.ESign.ViewModels.Sections.Configurator.SettingControls
{
    public class ConfigStageLightEffectControl : AbstractSettingControl
    {
        public ConfigStageLightEffectControl(IxviDor.Products.ESign.Models.Configurator.Config.Config config, ContentControl targetControl, Action onChangeAction) : base(config, targetControl, onChangeAction)
        {
        }

        protected override ContentControl GetContentControl(GridItemInterface item, Grid grid, int index)
        {
            Stage stage = (Stage)item;
            List<SelectItem> items = LightEffect.GetStrings().ConvertAll((string input) => new SelectItem(input, enabled: true));
            // The initial index comes from finding the stage's effect name in the name list, and
            // the change handler uses the same index into GetIds(). Both lists must therefore be
            // in the same order.
            Select select = new Select(items, LightEffect.GetStrings().IndexOf(LightEffect.GetString(stage.LightEffectEnum)));
            select.OnChange(delegate (object sender, SelectionChangedEventArgs args)
            {
                stage.LightEffectEnum = LightEffect.GetIds()[select.GetSelectedIndex()];
                InvokeOnChange();
            });
            select.VerticalAlignment = System.Windows.VerticalAlignment.Center;
            return select;
        }
    }
}
