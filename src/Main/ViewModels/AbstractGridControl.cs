/*
 * Builds a WPF Grid that shows the items of a source as stacked rows and sets it as the content of
 * a target control. Build first calls CreateGrid, which defines all rows, adds optional divider
 * borders and assigns the grid to the target. It then asks the subclass's GetContentControl for a
 * control for each item and places each non-null result in that item's row. Grid positions run in
 * reverse item order, so grid index 0 holds the last item. GetItems asks the source again on each
 * call, so the source should return the same list throughout a build.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using IxviDor.Main.Models;

namespace IxviDor.Main.ViewModels
{
    public abstract class AbstractGridControl
    {
        private readonly ContentControl _targetControl;
        private readonly Action _onChangeAction;
        private readonly GridItemSourceInterface _gridItemSource;

        /// <summary>
        /// Subclasses return the control for one item; the index argument is the item index, not
        /// the grid index. Returning null leaves that row empty.
        /// </summary>
        protected abstract ContentControl GetContentControl(GridItemInterface item, Grid grid, int index);

        public AbstractGridControl(GridItemSourceInterface gridItemSource, ContentControl targetControl, Action onChangeAction)
        {
            _gridItemSource = gridItemSource;
            _onChangeAction = onChangeAction;
            _targetControl = targetControl;
        }

        public virtual void Build()
        {
            var itemCount = GetItems().Count;
            var contentGrid = CreateGrid();
            for (var gridIndex = 0; gridIndex < itemCount; gridIndex++)
            {
                // The grid index is converted to an item index, so with 3 items the first grid
                // position gets item 2.
                var contentControl = GetContentControl(GetItemFromGridIndex(gridIndex), contentGrid, GetItemIndexFromGridIndex(gridIndex));
                if (contentControl != null)
                {
                    AddToGrid(contentGrid, gridIndex, contentControl);
                }
            }
        }

        protected void InvokeOnChange()
        {
            _onChangeAction.Invoke();
        }

        private GridItemInterface GetItemFromGridIndex(int gridIndex)
        {
            return GetItems()[GetItemIndexFromGridIndex(gridIndex)];
        }
        
        /// <summary>
        /// Reverses the order: with 3 items, grid index 0 gives item 2 and grid index 2 gives item
        /// 0. GetGridIndexFromItemIndex uses the same formula, so each mapping is its own inverse.
        /// </summary>
        protected int GetItemIndexFromGridIndex(int gridIndex)
        {
            return GetItems().Count - (gridIndex + 1);
        }

        protected int GetGridIndexFromItemIndex(int itemIndex)
        {
            return GetItems().Count - (itemIndex + 1);
        }

        protected virtual List<GridItemInterface> GetItems()
        {
            return _gridItemSource.GetGridItems();
        }

        private void AddToGrid(Grid grid, int gridIndex, ContentControl contentControl)
        {
            grid.Children.Add(contentControl);
            Grid.SetRow(contentControl, GetRowFromGridIndex(gridIndex));
        }
        
        /// <summary>
        /// Row 0 is a 1-pixel top strip, and item rows are the odd rows between separator rows.
        /// Grid index 0 goes to row 1 and grid index 1 goes to row 3.
        /// </summary>
        protected int GetRowFromGridIndex(int gridIndex)
        {
            return 2 * gridIndex + 1;
        }

        protected virtual bool HasBottomLine()
        {
            return true;
        }

        private Grid CreateGrid()
        {
            var contentGrid = new Grid();
            var definition = new RowDefinition {Height = new GridLength(1, GridUnitType.Pixel)};
            contentGrid.RowDefinitions.Add(definition);
            for (var gridIndex = 0; gridIndex < GetItems().Count; gridIndex++)
            {
                definition = new RowDefinition {Height = GetGridRowHeight(gridIndex)};
                contentGrid.RowDefinitions.Add(definition);
                // The separator row after the last item is 20 pixels high and the others are 1
                // pixel, so the grid has 2 * count + 1 rows in all.
                definition = new RowDefinition {Height = new GridLength(GetItems().Count - 1 == gridIndex ? 20 : 1, GridUnitType.Pixel)};
                contentGrid.RowDefinitions.Add(definition);
                if (!HasBottomLine()) {
                    continue;
                }
                // Only the first item gets a line above it, drawn at the bottom of the top strip
                // in row 0.
                if (gridIndex == 0)
                {
                    var borderAbove = new Border
                    {
                        VerticalAlignment = VerticalAlignment.Bottom,
                        HorizontalAlignment = HorizontalAlignment.Stretch,
                        BorderThickness = new Thickness(0.5),
                        BorderBrush = new SolidColorBrush(Color.FromArgb(128, 128, 128, 128))
                    };
                    contentGrid.Children.Add(borderAbove);
                    Grid.SetRow(borderAbove, GetRowFromGridIndex(gridIndex) - 1);

                }
                // Each item gets a line at the top of the separator row below it.
                var border = new Border
                {
                    VerticalAlignment = VerticalAlignment.Top,
                    HorizontalAlignment = HorizontalAlignment.Stretch,
                    BorderThickness = new Thickness(0.5),
                    BorderBrush = new SolidColorBrush(Color.FromArgb(128, 128, 128, 128))
                };
                contentGrid.Children.Add(border);
                Grid.SetRow(border, GetRowFromGridIndex(gridIndex) + 1);
            }
            // The target's content is replaced on every build, before any item controls are added.
            _targetControl.Content = contentGrid;
            return contentGrid;
        }

        /// <summary>
        /// Gives a star height of 100 / count * Span. For example, with 4 items and Span 2 the
        /// height is 50*. Every row divides by the same count, so the row heights are in proportion
        /// to Span.
        /// </summary>
        protected virtual GridLength GetGridRowHeight(int index)
        {
            return new GridLength(100 / (double) GetItems().Count * GetItems()[GetItemIndexFromGridIndex(index)].Span, GridUnitType.Star);
        }
    }
}
