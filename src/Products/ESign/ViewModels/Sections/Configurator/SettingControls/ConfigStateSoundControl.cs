/*
 * Reuses the inherited stage sound control for states, overriding only the row height to 80 pixels
 * per span unit, the same height the preview image column uses.
 */
using IxviDor.Main.Models.Views;
using IxviDor.Products.ESign.Models.Configurator.Config;
using System.Windows.Controls;
using System;
using System.Windows;
using IxviDor.Main.Models;
using IxviDor.Products.ESign.ViewModels.Sections.Configurator.SettingControls;
using Color = System.Windows.Media.Color;
using Point = System.Windows.Point;
using NAudio.Wave;

namespace IxviDor.Products.ESign.ViewModels.Sections.Configurator.SettingControls
{
    public class ConfigStateSoundControl : ConfigStageSoundControl
    {
        public ConfigStateSoundControl(Models.Configurator.Config.Config config, ContentControl targetControl, ViewContext viewContext, Action onChangeAction) : base(config, targetControl, viewContext, onChangeAction) { }

        protected override GridLength GetGridRowHeight(int index)
        {
            // For an item with Span 3 the row is 240 pixels high.
            return new GridLength(80 * GetItems()[GetItemIndexFromGridIndex(index)].Span, GridUnitType.Pixel);
        }
    }
}
