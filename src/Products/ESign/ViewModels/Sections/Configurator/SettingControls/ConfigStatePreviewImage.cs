/*
 * Shows each state's preview image in the configurator table, one image per row, taken from the
 * config for that state. The image source is refreshed whenever the preview reports an update, and
 * each row is 80 pixels high per span unit.
 */
using IxviDor.Main.Views.Items;
using IxviDor.Products.ESign.Models.Configurator.Config;
using System.Windows.Controls;
using System;
using System.Windows;
using IxviDor.Main.Models;
using IxviDor.Products.ESign.ViewModels.Sections.Configurator.SettingControls;
using Color = System.Windows.Media.Color;
using Point = System.Windows.Point;
using NAudio.Wave;
using Image = System.Windows.Controls.Image;
using LightEffect = IxviDor.Products.ESign.Models.Configurator.Config.LightEffect;

namespace IxviDor.Products.ESign.ViewModels.Sections.Configurator.SettingControls
{
    public class ConfigStatePreviewImage : AbstractSettingControl
    {
        public ConfigStatePreviewImage(Models.Configurator.Config.Config config, ContentControl targetControl, Action onChangeAction) : base(config, targetControl, onChangeAction)
        {
           
        }

        protected override ContentControl GetContentControl(GridItemInterface item, Grid grid, int index)
        {
            State itemState = (State)item;
            ContentControl contentControl = new ContentControl();
            Image image = new Image();
            image.Source = Config.GetPreviewImageFromState(itemState).GetBitmapImage();
            image.HorizontalAlignment = HorizontalAlignment.Center;
            image.VerticalAlignment = VerticalAlignment.Center;
            contentControl.Content = image;
            // Dispatcher.Invoke runs the source assignment on the UI thread, as WPF requires for
            // changing an Image that was created there.
            Config.GetPreviewImageFromState(itemState).SetOnUpdate(() => { Application.Current.Dispatcher.Invoke(() => { image.Source = Config.GetPreviewImageFromState(itemState).GetBitmapImage(); }); });
                
            return contentControl;
        }

        protected override GridLength GetGridRowHeight(int index)
        {
            // The grid row index is mapped back to its item first; an item with Span 2 gets a
            // 160-pixel row.
            return new GridLength(80 * GetItems()[GetItemIndexFromGridIndex(index)].Span, GridUnitType.Pixel);
        }
    }
}
