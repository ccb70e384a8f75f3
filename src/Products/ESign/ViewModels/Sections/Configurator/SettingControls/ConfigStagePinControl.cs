/*
 * Builds the pin editor for one stage or state. In FILLING_LEVEL or INDIVIDUAL mode it is a
 * multi-selector that edits the whole pin combination and writes it back on every change. In other
 * modes it is a dropdown of the assignable pins, and choosing one assigns that pin number to the
 * stage through Config.AssignPin. Both editors signal the change after writing.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Controls;
using IxviDor.Main.Models;
using IxviDor.Main.Models.Views;
using IxviDor.Main.Views.Items.Form;
using IxviDor.Products.ESign.Models.Configurator.Config;
using IxviDor.Products.ESign.Views.Items;

namespace IxviDor.Products.ESign.ViewModels.Sections.Configurator.SettingControls
{
    public class ConfigStagePinControl : AbstractSettingControl
    {
        public ConfigStagePinControl(IxviDor.Products.ESign.Models.Configurator.Config.Config config, ContentControl targetControl, Action onChangeAction) : base(config, targetControl, onChangeAction)
        {
        }

        protected override ContentControl GetContentControl(GridItemInterface item, Grid grid, int index)
        {
            ConfigItemInterface configItem = (ConfigItemInterface)item;
            ContentControl select;
            if (Config.GetMode() == ModeEnum.FILLING_LEVEL || Config.GetMode() == ModeEnum.INDIVIDUAL)
            {
                select = new PinMultiSelector(Config, configItem.PinCombination, false);
                ((PinMultiSelector)select).OnChange(delegate
                {
                    configItem.PinCombination = ((PinMultiSelector)select).GetPinCombination();
                    InvokeOnChange();
                });
                return select;
            }

            // A pin is enabled only if no stage holds it or the current item holds it, so the
            // dropdown offers no pin that another stage already uses.
            List<SelectItem> list = Config.Pins.Where((Pin x) => x.IsAssignable()).ToList()
                .ConvertAll((Pin input) =>
                    new SelectItem(input.GetLabel(), Config.GetStageFromPin(input.Number) == null ||
                                                     Config.GetStageFromPin(input.Number) == item));

            // The preselected entry is the active pin number minus one; for example, active pin 3
            // selects entry 2.
            select = new Select(list, configItem.PinCombination.GetActiveNumber() - 1);
            ((Select)select).OnChange(delegate
            {
                Config.AssignPin((Stage)item, Config.Pins[((Select)select).GetSelectedIndex()].Number);
                InvokeOnChange();
            });
            select.VerticalAlignment = System.Windows.VerticalAlignment.Center;
            return select;
        }
    }
}
