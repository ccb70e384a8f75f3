/*
 * Builds a two-row cell per stage with up to two arrow buttons that move the stage one place
 * within Config.GetStages(). The first stage gets no button to move it earlier, and the last gets
 * none to move it later. Each button removes the stage and reinserts it at its build-time index
 * minus or plus one, then signals the change.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using IxviDor.Main.Models;
using IxviDor.Main.Views.Items;
using IxviDor.Products.ESign.Models.Configurator.Config;
using Button = System.Windows.Controls.Button;

namespace IxviDor.Products.ESign.ViewModels.Sections.Configurator.SettingControls
{
    public class ConfigStageMoveControl : AbstractSettingControl
    {
        public ConfigStageMoveControl(IxviDor.Products.ESign.Models.Configurator.Config.Config config, ContentControl targetControl, Action onChangeAction) : base(config, targetControl, onChangeAction)
        {
        }

        protected override ContentControl GetContentControl(GridItemInterface item, Grid grid, int index)
        {
            Stage stage = (Stage)item;
            ContentControl contentControl = new ContentControl();
            Grid buttonGrid = new Grid();
            // Two equal star rows split the cell height in half, one row for each arrow button.
            RowDefinition rowDefinition = new RowDefinition();
            rowDefinition.Height = new GridLength(1.0, GridUnitType.Star);
            buttonGrid.RowDefinitions.Add(rowDefinition);
            rowDefinition = new RowDefinition();
            rowDefinition.Height = new GridLength(1.0, GridUnitType.Star);
            buttonGrid.RowDefinitions.Add(rowDefinition);
            AddMoveUpButton(buttonGrid, stage);
            AddMoveDownButton(buttonGrid, stage);
            contentControl.Content = buttonGrid;
            return contentControl;
        }

        private void AddMoveUpButton(Grid grid, Stage stage)
        {
            // The position is looked up once here and captured by the click handler, not
            // recomputed on click.
            int index = GetItems().IndexOf(stage);
            if (index != 0)
            {
                Button button = CreateButton("IconArrowDown");
                button.Click += delegate (object sender, RoutedEventArgs args)
                {
                    Config.GetStages().Remove(stage);
                    // With stages A, B, C, clicking on B (index 1) gives A, C after removal and B,
                    // A, C after the insert at index 0.
                    Config.GetStages().Insert(index - 1, stage);
                    InvokeOnChange();
                };
                grid.Children.Add(button);
                // The button that moves the stage earlier sits in the lower row.
                Grid.SetRow(button, 1);
            }
        }

        private void AddMoveDownButton(Grid grid, Stage stage)
        {
            int index = GetItems().IndexOf(stage);
            // The last item has no later position to move to, so it gets no button here.
            if (index != GetItems().Count - 1)
            {
                Button button = CreateButton("IconArrowUp");
                button.Click += delegate (object sender, RoutedEventArgs args)
                {
                    Config.GetStages().Remove(stage);
                    // With stages A, B, C, clicking on B (index 1) gives A, C after removal and A,
                    // C, B after the insert at index 2.
                    Config.GetStages().Insert(index + 1, stage);
                    InvokeOnChange();
                };
                grid.Children.Add(button);
                // The button that moves the stage later sits in the upper row.
                Grid.SetRow(button, 0);
            }
        }

        /// <summary>
        /// Both arrow buttons share this look: a transparent, hover-styled button holding a 10 by
        /// 10 icon from the named application resource.
        /// </summary>
        private Button CreateButton(string resourceName)
        {
            var image = new Image();
            image.Source = (Application.Current.FindResource(resourceName) as ImageSource);
            image.VerticalAlignment = VerticalAlignment.Center;
            image.HorizontalAlignment = HorizontalAlignment.Center;
            image.Width = 10.0;
            image.Height = 10.0;

            var button = new Button();
            button.BorderBrush = Brushes.Transparent;
            button.Background = Brushes.Transparent;
            button.Style = (Application.Current.FindResource("ButtonHoverTransparentStyles") as Style);
            button.Content = image;
            button.VerticalAlignment = VerticalAlignment.Center;
            button.HorizontalAlignment = HorizontalAlignment.Center;
            return button;
        }
    }
}
