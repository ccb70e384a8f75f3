/*
 * Builds the two-grid layout of the configurator table: a labels grid and a contents grid, in
 * which each added column gets a header cell and a content cell of the same width. Initialize
 * clears the three parallel lists and creates both grids with one row each. It then lets the
 * subclass's AddElements add columns through AddLabelContentColumn. Rebuild later replays each
 * column's stored rebuild action against that column's own label and content cells, so it does
 * nothing until Initialize has registered columns.
 */
using IxviDor.Products.ESign.Models.Configurator.Config;
using System.Windows.Controls;
using System;
using System.Collections.Generic;
using IxviDor.Main.Views.Items;
using IxviDor.Products.ESign.ViewModels.Sections.Configurator.SettingControls;
using IxviDor.Main.ViewModels;
using IxviDor.Main.Models.Views;
using System.Windows;

namespace IxviDor.Products.ESign.ViewModels.Sections.Configurator.ConfigElementsStrategy
{
    abstract class BaseConfigElementsStrategy : ConfigElementsStrategyInterface
    {
        /// <summary>
        /// Subclasses add their columns here, in left-to-right order, through AddLabelContentColumn
        /// and AddPlaceholderControl.
        /// </summary>
        abstract protected void AddElements(Grid labelsGrid, Grid contentsGrid, Models.Configurator.Config.Config config);
        private ContentControl _labelsControl;
        private ContentControl _contentsControl;
        private SimulatorSoundControl simulatorSoundControl;
        /// <summary>
        /// labelColumns, contentColumns and rebuildActions are kept in parallel: entry i of each
        /// list belongs to the same column.
        /// </summary>
        private List<ContentControl> labelColumns = new List<ContentControl>();
        private List<ContentControl> contentColumns = new List<ContentControl>();
        private List<Action<ContentControl, ContentControl>> rebuildActions = new List<Action<ContentControl, ContentControl>>();
        protected readonly Action _onUpdateSimulator;
        protected readonly Action _onUpdate;

        public BaseConfigElementsStrategy(ContentControl labelsControl, ContentControl contentsControl, Action onUpdateSimulator, Action onUpdate)
        {
            _labelsControl = labelsControl;
            _contentsControl = contentsControl;
            _onUpdateSimulator = onUpdateSimulator;
            _onUpdate = onUpdate;
        }

        public void Initialize(Models.Configurator.Config.Config config)
        {
            // The lists are replaced here, so a second Initialize does not replay the previous
            // layout's columns on Rebuild.
            labelColumns = new List<ContentControl>();
            contentColumns = new List<ContentControl>();
            rebuildActions = new List<Action<ContentControl, ContentControl>>();

            Grid labelsGrid = new Grid();
            RowDefinition rowDefinition = new RowDefinition();
            rowDefinition.Height = new GridLength(1, GridUnitType.Star);
            labelsGrid.RowDefinitions.Add(rowDefinition);
            _labelsControl.Content = labelsGrid;

            Grid contentsGrid = new Grid();
            rowDefinition = new RowDefinition();
            // In INDIVIDUAL mode the first content row sizes to its content instead of filling the
            // available height.
            rowDefinition.Height = new GridLength(1, config.GetMode() == ModeEnum.INDIVIDUAL ? GridUnitType.Auto : GridUnitType.Star);
            contentsGrid.RowDefinitions.Add(rowDefinition);

            AddElements(labelsGrid, contentsGrid, config);
            _contentsControl.Content = contentsGrid;
        }

        /// <summary>
        /// Each action receives the cells registered with it; for example, the third registered
        /// action receives labelColumns[2] and contentColumns[2].
        /// </summary>
        public void Rebuild()
        {
            foreach (Action<ContentControl, ContentControl> rebuildAction in rebuildActions)
            {
                int index = rebuildActions.IndexOf(rebuildAction);
                rebuildAction(labelColumns[index], contentColumns[index]);
            }
        }

        /// <summary>
        /// Appends one column to both grids and records the two new cells and the rebuild action at
        /// the same index. It runs initialAction on the cells at once when one is given, while
        /// rebuildAction runs only when Rebuild is called.
        /// </summary>
        protected void AddLabelContentColumn(Grid labelsGrid, Grid contentsGrid, GridLength columnWidth, string text, Action<ContentControl, ContentControl> rebuildAction, Action<ContentControl, ContentControl>? initialAction = null)
        {
            ContentControl labelContent = AppendLabelTo(labelsGrid, columnWidth, text);
            ContentControl content = AppendContentTo(contentsGrid, columnWidth);
            labelColumns.Add(labelContent);
            contentColumns.Add(content);
            rebuildActions.Add(rebuildAction);

            if (initialAction != null)
            {
                initialAction(labelContent, content);
            }
        }

        /// <summary>
        /// Adds a 15-pixel spacer column with an empty header; its content is built by
        /// ConfigPlaceholderControl on each Rebuild.
        /// </summary>
        protected void AddPlaceholderControl(Grid labelsGrid, Grid contentsGrid, Models.Configurator.Config.Config config)
        {
            GridLength width = new GridLength(15, GridUnitType.Pixel);
            AddLabelContentColumn(labelsGrid, contentsGrid, width, "", (labelControl, contentControl) =>
            {
                new ConfigPlaceholderControl(config, contentControl, _onUpdate).Build();
            });
        }

        private static ContentControl AppendLabelTo(Grid grid, GridLength columnWidth, string text)
        {
            ContentControl contentControl = AppendContentTo(grid, columnWidth);
            TextBoldLabel contentLabel = new TextBoldLabel(text);
            contentControl.Content = contentLabel;

            return contentControl;
        }

        /// <summary>
        /// The new cell stretches to fill the column that was just appended, found as
        /// ColumnDefinitions.Count - 1; with two existing columns it goes into column 2.
        /// </summary>
        private static ContentControl AppendContentTo(Grid grid, GridLength columnWidth)
        {
            AddColumn(grid, columnWidth);
            ContentControl contentControl = new ContentControl();
            contentControl.HorizontalAlignment = HorizontalAlignment.Stretch;
            contentControl.VerticalAlignment = VerticalAlignment.Stretch;
            Grid.SetColumn(contentControl, grid.ColumnDefinitions.Count - 1);
            grid.Children.Add(contentControl);

            return contentControl;
        }

        private static void AddColumn(Grid grid, GridLength columnWidth)
        {
            ColumnDefinition columnDefinition = new ColumnDefinition();
            columnDefinition.Width = columnWidth;
            grid.ColumnDefinitions.Add(columnDefinition);
        }
    }
}
