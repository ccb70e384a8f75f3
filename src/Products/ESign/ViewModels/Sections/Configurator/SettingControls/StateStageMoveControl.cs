/*
 * Adds a pair of buttons to each stage row for moving a state's stages by one position.
 * GetContentControl builds a two-row grid and asks for each button, leaving a button out at the
 * end of the list where it could not move. Each click removes the stage from the state's list,
 * reinserts it next to its old position and calls InvokeOnChange.
 */
using IxviDor.Products.ESign.Models.Configurator.Config;
using System.Windows.Controls;
using System.Windows.Media.Animation;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using IxviDor.Products.ESign.ViewModels.Sections.Configurator.SettingControls;
using Image = System.Windows.Controls.Image;
using Grid = System.Windows.Controls.Grid;
using IxviDor.Main.Models;

namespace IxviDor.Products.ESign.ViewModels.Sections.Configurator.SettingControls
{
    public class StateStageMoveControl : AbstractSettingControl
    {
        private State state;
        public StateStageMoveControl(Models.Configurator.Config.Config config, State state, ContentControl targetControl, Action onChangeAction) : base(config, targetControl, onChangeAction)
        {
            this.state = state;
        }

        protected override List<GridItemInterface> GetItems()
        {
            return state.GetStages().ToList<GridItemInterface>();
        }

        protected override ContentControl GetContentControl(GridItemInterface item, Grid grid, int index)
        {

            Stage itemStage = (Stage)item;
            ContentControl contentControl = new ContentControl();
            Grid moveGrid = new Grid();
            RowDefinition rowDefinition = new RowDefinition();
            rowDefinition.Height = new GridLength(1, GridUnitType.Star);
            moveGrid.RowDefinitions.Add(rowDefinition);
            rowDefinition = new RowDefinition();
            rowDefinition.Height = new GridLength(1, GridUnitType.Star);
            moveGrid.RowDefinitions.Add(rowDefinition);
            AddMoveUpButton(moveGrid, itemStage);
            AddMoveDownButton(moveGrid, itemStage);
            contentControl.Content = moveGrid;

            return contentControl;
        }

        private void AddMoveUpButton(Grid grid, Stage stage)
        {
            // The position is read once, when the button is built, and the click handler uses that
            // captured value.
            int index = GetItems().IndexOf(stage);

            // The first stage has no earlier position to move to.
            if (index == 0)
            {
                return;
            }
            // This button moves the stage toward index 0; it uses the IconArrowDown resource and
            // sits in the lower row.
            Button moveButton = CreateButton("IconArrowDown");
            moveButton.Click += (sender, args) =>
            {
                state.GetStages().Remove(stage);
                // For example, the stage at index 2 is removed and reinserted at 1, trading places
                // with the stage that was before it.
                state.GetStages().Insert(index - 1, stage);
                InvokeOnChange();

            };
            grid.Children.Add(moveButton);
            Grid.SetRow(moveButton, 1);
        }
        private void AddMoveDownButton(Grid grid, Stage stage)
        {
            int index = GetItems().IndexOf(stage);

            if (index == GetItems().Count - 1)
            {
                return;
            }
            Button moveButton = CreateButton("IconArrowUp");
            moveButton.Click += (sender, args) =>
            {
                state.GetStages().Remove(stage);
                // After removal the later stages shift down by one, so reinserting at index + 1
                // swaps with the next stage; in a list of three stages, the one at index 1 ends at
                // index 2.
                state.GetStages().Insert(index + 1, stage);
                InvokeOnChange();
            };
            grid.Children.Add(moveButton);
            Grid.SetRow(moveButton, 0);
        }

        /// <summary>
        /// Builds a transparent button holding a 10 by 10 image from the named application
        /// resource, with the shared hover style.
        /// </summary>
        private Button CreateButton(string resourceName)
        {
            Image image = new Image();
            image.Source = (System.Windows.Media.ImageSource)Application.Current.FindResource(resourceName);
            image.VerticalAlignment = VerticalAlignment.Center;
            image.HorizontalAlignment = HorizontalAlignment.Center;
            image.Width = 10;
            image.Height = 10;
            Button button = new Button();
            button.BorderBrush = System.Windows.Media.Brushes.Transparent;
            button.Background = System.Windows.Media.Brushes.Transparent;
            button.Style = (Style)Application.Current.FindResource("ButtonHoverTransparentStyles");
            button.Content = image;
            button.VerticalAlignment = VerticalAlignment.Center;
            return button;
        }
    }
}
