/*
 * Adds the per-stage structure buttons (append, remove and insert) straight into the shared grid
 * instead of returning a cell. Each button edits Config.GetStages() in its click handler and then
 * signals the change. The append button appears only on the last stage, and only while the stage
 * count differs from the maximum. The remove button appears only while there is more than one
 * stage. The insert button appears on every stage while the count differs from the maximum. New
 * stages take their pins from GetNextFreePinCombination, which is virtual so a subclass can supply
 * them differently.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Media;
using IxviDor.Main.Models;
using IxviDor.Main.Views.Items;
using IxviDor.Products.ESign.Models.Configurator.Config;
using Button = System.Windows.Controls.Button;

namespace IxviDor.Products.ESign.ViewModels.Sections.Configurator.SettingControls
{
    public class ConfigStageControl : AbstractSettingControl
    {
        public ConfigStageControl(IxviDor.Products.ESign.Models.Configurator.Config.Config config, ContentControl targetControl, Action onChangeAction) : base(config, targetControl, onChangeAction)
        {
        }

        /// <summary>
        /// By default every stage created by the append or insert buttons gets the config's next
        /// free pin combination.
        /// </summary>
        protected virtual PinCombination GetNextFreePinCombination()
        {
            return Config.GetNextFreePinCombination();
        }

        protected override ContentControl GetContentControl(Main.Models.GridItemInterface item, Grid grid, int index)
        {
            Stage stage = (Stage)item;
            Image image = new Image();
            image.Source = (Application.Current.FindResource("IconClose") as ImageSource);
            image.VerticalAlignment = VerticalAlignment.Center;
            image.HorizontalAlignment = HorizontalAlignment.Center;
            image.Width = 10.0;
            image.Height = 10.0;
            // For example, with a maximum of 8 and 3 stages, only the item at index 2 gets an
            // append button; at 8 stages no item gets one. The test is != rather than <, so it
            // assumes the count never exceeds the maximum.
            if (index == GetItems().Count - 1 && GetItems().Count != Config.GetMaximumStages(Config.STAGE_LIMIT))
            {
                Image appendImage = new Image();
                appendImage.Source = (Application.Current.FindResource("IconNewActive") as ImageSource);
                appendImage.VerticalAlignment = VerticalAlignment.Center;
                appendImage.HorizontalAlignment = HorizontalAlignment.Center;
                appendImage.Width = 10.0;
                appendImage.Height = 10.0;
                ButtonSmall appendButton = new ButtonSmall();
                appendButton.SetContent(appendImage);
                appendButton.VerticalAlignment = VerticalAlignment.Top;
                // The negative top margin of 11 pulls the small button up past the top edge of its
                // row.
                appendButton.Margin = new Thickness(-0.0, -11.0, 0.0, 0);
                appendButton.OnClick(delegate (object sender, RoutedEventArgs args)
                {
                    // The count is read when the button is clicked, so the new stage lands at the
                    // end of the list as it stands then.
                    Config.GetStages().Insert(GetItems().Count, new Stage(GetNextFreePinCombination()));
                    InvokeOnChange();
                });
                grid.Children.Add(appendButton);
                // Starts one row above the item's row and spans two rows, placing the button
                // across the boundary between them.
                Grid.SetRow(appendButton, GetRowFromGridIndex(GetGridIndexFromItemIndex(index)) - 1);
                Grid.SetRowSpan(appendButton, 2);
            }

            // Removal is offered only while at least two stages exist, so this button can never
            // empty the list.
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
                    // Removes by reference the stage this cell was built for.
                    Config.GetStages().Remove(stage);
                    InvokeOnChange();
                };
                grid.Children.Add(button);
                Grid.SetRow(button, GetRowFromGridIndex(GetGridIndexFromItemIndex(index)));
            }

            if (GetItems().Count != Config.GetMaximumStages(Config.STAGE_LIMIT))
            {
                Image insertImage = new Image();
                insertImage.Source = (Application.Current.FindResource("IconNewActive") as ImageSource);
                insertImage.VerticalAlignment = VerticalAlignment.Center;
                insertImage.HorizontalAlignment = HorizontalAlignment.Center;
                insertImage.Width = 10.0;
                insertImage.Height = 10.0;

                ButtonSmall insertButton = new ButtonSmall();
                insertButton.SetContent(insertImage);
                insertButton.VerticalAlignment = VerticalAlignment.Top;
                insertButton.Margin = new Thickness(-0.0, -11.0, 0.0, 0);
                insertButton.OnClick(delegate (object sender, RoutedEventArgs args)
                {
                    // The index is captured when the cell is built; inserting there puts the new
                    // stage in front of this one and pushes this one down.
                    Config.GetStages().Insert(index, new Stage(GetNextFreePinCombination()));
                    InvokeOnChange();
                });
                grid.Children.Add(insertButton);
                // Placed in the row below the item's row. The first item's insert button spans one
                // row, and the others span two.
                Grid.SetRow(insertButton, GetRowFromGridIndex(GetGridIndexFromItemIndex(index)) + 1);
                if (index != 0)
                {
                    Grid.SetRowSpan(insertButton, 2);
                }
            }
            // Everything this method creates has already been added to the grid, so no cell is
            // returned.
            return null;
        }

        /// <summary>
        /// This column is drawn without the bottom line.
        /// </summary>
        protected override bool HasBottomLine()
        {
            return false;
        }
    }
}
