/*
 * Places a remove button for each state straight into the shared grid and returns no cell. The
 * button exists only while there is more than one state. A click removes that state from
 * Config.GetStates() and signals the change. Row heights scale with each item's Span.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using IxviDor.Main.Models;
using IxviDor.Products.ESign.Models.Configurator.Config;

namespace IxviDor.Products.ESign.ViewModels.Sections.Configurator.SettingControls
{
    public class ConfigStateControl : AbstractSettingControl
    {
        public ConfigStateControl(IxviDor.Products.ESign.Models.Configurator.Config.Config config, ContentControl targetControl, Action onChangeAction) : base(config, targetControl, onChangeAction)
        {
        }

        protected override ContentControl GetContentControl(GridItemInterface item, Grid grid, int index)
        {
            IxviDor.Products.ESign.Models.Configurator.Config.State state = (IxviDor.Products.ESign.Models.Configurator.Config.State)item;
            Image image = new Image();
            image.Source = (Application.Current.FindResource("IconClose") as ImageSource);
            image.VerticalAlignment = VerticalAlignment.Center;
            image.HorizontalAlignment = HorizontalAlignment.Center;
            image.Width = 10.0;
            image.Height = 10.0;
            // With a single state no remove button is built, so this column cannot empty the state
            // list.
            if (GetItems().Count > 1)
            {
                Button button = new Button();
                button.BorderBrush = Brushes.Transparent;
                button.Background = Brushes.Transparent;
                button.Style = (Application.Current.FindResource("ButtonHoverTransparentStyles") as Style);
                button.Content = image;
                button.VerticalAlignment = VerticalAlignment.Center;
                button.Click += delegate (object sender, RoutedEventArgs args)
                {
                    Config.GetStates().Remove(state);
                    InvokeOnChange();
                };
                grid.Children.Add(button);
                Grid.SetRow(button, GetRowFromGridIndex(GetGridIndexFromItemIndex(index)));
            }
            return null;
        }

        protected override GridLength GetGridRowHeight(int index)
        {
            // The grid row index is mapped back to its item, and that item's Span sets the height
            // at 80 pixels per unit; for example, a Span of 2 gives 160 pixels.
            return new GridLength(80* GetItems()[GetItemIndexFromGridIndex(index)].Span, GridUnitType.Pixel);
        }
    }
}
