/*
 * Reuses the stage pin editor for states and only changes the row height to 80 pixels per Span
 * unit of the item in that row, so this column lines up with the other state columns.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using IxviDor.Main.Models;

namespace IxviDor.Products.ESign.ViewModels.Sections.Configurator.SettingControls
{
    public class ConfigStatePinControl : ConfigStagePinControl
    {

        public ConfigStatePinControl(IxviDor.Products.ESign.Models.Configurator.Config.Config config, ContentControl targetControl, Action onChangeAction) : base(config, targetControl, onChangeAction)
        {
        }

        protected override GridLength GetGridRowHeight(int index)
        {
            return new GridLength(80 * GetItems()[GetItemIndexFromGridIndex(index)].Span, GridUnitType.Pixel);
        }
    }
}
