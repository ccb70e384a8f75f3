/*
 * Draws link and split buttons between a state's stages. They let the user merge a stage into the
 * one before it in the list, or split a multi-unit stage in two. Each stage gets a column of rows,
 * one per span unit, with a button at the bottom edge of each row. Every click edits the state's
 * stage list directly and then calls InvokeOnChange.
 */
using IxviDor.Products.ESign.Models.Configurator.Config;
using System.Windows.Controls;
using System.Windows.Media.Animation;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using IxviDor.Main.Models;
using Image = System.Windows.Controls.Image;
using Grid = System.Windows.Controls.Grid;
using IxviDor.Products.ESign.ViewModels.Sections.Configurator.SettingControls;
using Button = System.Windows.Controls.Button;
using System.Windows.Controls.Primitives;
using System.Windows.Documents;

namespace IxviDor.Products.ESign.ViewModels.Sections.Configurator.SettingControls
{
    public class StateStageLinkControl : AbstractSettingControl
    {
        private State state;
        public StateStageLinkControl(Models.Configurator.Config.Config config, State state, ContentControl targetControl, Action onChangeAction) : base(config, targetControl, onChangeAction)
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

            Grid linkGrid = new Grid();


            // One star row per span unit, so a Span 3 stage gets three equal rows.
            for (int i = 0; i < itemStage.Span; i++)
            {
                RowDefinition rowDefinition = new RowDefinition();
                rowDefinition.Height = new GridLength(1, GridUnitType.Star);
                linkGrid.RowDefinitions.Add(rowDefinition);

                // The last row of the first stage gets no button, because merging needs a stage at
                // index - 1.
                if (!(state.GetStages().IndexOf(itemStage) == 0 && i == (itemStage.Span - 1)))
                {
                    Image image = new Image();
                    image.Source = (System.Windows.Media.ImageSource)Application.Current.FindResource("LinkItems");
                    image.VerticalAlignment = VerticalAlignment.Center;
                    image.HorizontalAlignment = HorizontalAlignment.Center;
                    image.Width = 10;
                    image.Height = 20;
                    // A copy of i is captured because the for loop variable is shared by all
                    // iterations; without the copy, every closure would see its final value.
                    int buttonIndex = i;
                    Button button = new Button();
                    button.ToolTip = (buttonIndex == itemStage.Span - 1) ? Properties.Resources.SectionConfiguration_LinkControl_LinkStage : Properties.Resources.SectionConfiguration_LinkControl_SplitStage;
                    button.BorderBrush = System.Windows.Media.Brushes.Transparent;
                    button.Background = System.Windows.Media.Brushes.Transparent;
                    button.Style = (Style)Application.Current.FindResource("ButtonHoverTransparentStyles");
                    button.Content = image;
                    button.VerticalAlignment = VerticalAlignment.Bottom;
                    button.HorizontalAlignment = HorizontalAlignment.Center;
                    // The negative bottom margin lets the button reach past the row's lower edge.
                    button.Margin = new Thickness(0, 0, 0, -11);
                    button.Opacity = (buttonIndex == itemStage.Span - 1) ? 1 : 0.2;
                    button.Click += (sender, args) =>
                    {
                        // The button on a stage's last row merges: for example, Span 1 at index -
                        // 1 and Span 2 here become one stage of Span 3, and this stage is removed.
                        if (buttonIndex == (itemStage.Span - 1))
                        {
                            state.GetStages()[index - 1].Span += itemStage.Span;
                            state.GetStages().Remove(itemStage);
                        }
                        else
                        {
                            // Any other row splits the stage after that row: with Span 3 and a
                            // click on row 0, this stage keeps Span 1, and a duplicate with Span 2
                            // is inserted at index, ahead of it in the list.
                            int totalSpan = itemStage.Span;
                            itemStage.Span = buttonIndex + 1;
                            Stage newStage = itemStage.Duplicate();
                            newStage.Span = totalSpan - itemStage.Span;
                            state.GetStages().Insert(index, newStage);
                        }

                        InvokeOnChange();
                    };
                    linkGrid.Children.Add(button);
                    Grid.SetRow(button, i);
                }
            }

            grid.Children.Add(linkGrid);
            Grid.SetRow(linkGrid, GetRowFromGridIndex(GetGridIndexFromItemIndex(index)));
            Grid.SetRowSpan(linkGrid, 1);

            // The link grid is placed in the parent grid directly, on the item's row, and null is
            // returned in place of a wrapper control.
            return null;
        }
    }
}
