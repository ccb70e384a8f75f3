/*
 * Lays out the state settings area as two grids of five fixed-width pixel columns, both built once
 * in the constructor. One is a header grid with bold labels in labelsControl, and the other a
 * matching content grid in contentsControl. Rebuild creates five state stage controls for a config
 * and state, each bound to one content column. Link, move and light effect get the plain update
 * callback, while color and brightness get the simulator update callback.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using IxviDor.Main.ViewModels;
using IxviDor.Main.Views.Items;
using IxviDor.Products.ESign.Models.Configurator.Config;
using IxviDor.Products.ESign.ViewModels.Sections.Configurator.SettingControls;
using IxviDor.Properties;

namespace IxviDor.Products.ESign.ViewModels.Sections.Configurator;

public class StateSettingsControlHandler
{
    private Action updateSimulatorAction;
    private Action updateAction;

    private ContentControl contentsControl;
    private ContentControl labelsControl;

    /// <summary>
    /// Both lists are filled in Init in the order link, move, color, effect, brightness, and
    /// Rebuild indexes contentColumns by that order.
    /// </summary>
    private List<ContentControl> labelColumns = new List<ContentControl>();
    private List<ContentControl> contentColumns = new List<ContentControl>();


    public StateSettingsControlHandler(ContentControl labelsControl, ContentControl contentsControl,
        Action updateSimulatorAction, Action updateAction)
    {
        this.labelsControl = labelsControl;
        this.contentsControl = contentsControl;
        this.updateAction = updateAction;
        this.updateSimulatorAction = updateSimulatorAction;

        Init();
    }

    private void Init()
    {
        Grid grid = new Grid();
        RowDefinition row = new RowDefinition();
        // A single star-sized row makes the one row fill the grid's full height.
        row.Height = new GridLength(1, GridUnitType.Star);
        grid.RowDefinitions.Add(row);

        // The widths 145, 25, 120, 120 and 165 (575 pixels in total) must match the content
        // columns below so the headers line up with their cells.
        labelColumns.Add(AddLabelColumn(grid, 145, Resources.SectionConfiguration_ColumnLink));
        labelColumns.Add(AddLabelColumn(grid, 25, Resources.SectionConfiguration_ColumnPosMove));
        labelColumns.Add(AddLabelColumn(grid, 120, Resources.SectionConfiguration_ColumnColor));
        labelColumns.Add(AddLabelColumn(grid, 120, Resources.SectionConfiguration_ColumnEffect));
        labelColumns.Add(AddLabelColumn(grid, 165, Resources.SectionConfiguration_ColumnBrightness));

        labelsControl.Content = grid;

        grid = new Grid();
        row = new RowDefinition();
        row.Height = new GridLength(1, GridUnitType.Star);
        grid.RowDefinitions.Add(row);

        contentColumns.Add(AddColumn(grid, 145));
        contentColumns.Add(AddColumn(grid, 25));
        contentColumns.Add(AddColumn(grid, 120));
        contentColumns.Add(AddColumn(grid, 120));
        contentColumns.Add(AddColumn(grid, 165));

        contentsControl.Content = grid;
    }

    private ContentControl AddLabelColumn(Grid grid, int width, string text)
    {
        // Reuses AddColumn so a header cell gets the same sizing and placement as a content cell.
        ContentControl column = this.AddColumn(grid, width);
        TextBoldLabel label = new TextBoldLabel(text);
        column.Content = label;

        return column;
    }

    private ContentControl AddColumn(Grid grid, int width)
    {
        ColumnDefinition column = new ColumnDefinition();
        column.Width = new GridLength(width, GridUnitType.Pixel);
        grid.ColumnDefinitions.Add(column);

        ContentControl contentControl = new ContentControl();
        contentControl.HorizontalAlignment = HorizontalAlignment.Stretch;
        contentControl.VerticalAlignment = VerticalAlignment.Stretch;
        // Count - 1 is read after the definition is added, so each cell lands in the column just
        // created: the first call gives 0 and the fifth gives 4.
        Grid.SetColumn(contentControl, grid.ColumnDefinitions.Count - 1);

        grid.Children.Add(contentControl);

        return contentControl;
    }

    public void Rebuild(Config config, State state)
    {
        // Each call builds new control objects into existing columns. The effect control (column
        // 3) is built after the brightness control (column 4), and only the color control also
        // gets the Section instance's context.
        new StateStageLinkControl(config, state, contentColumns[0], updateAction).Build();
        new StateStageMoveControl(config, state, contentColumns[1], updateAction).Build();
        new StateStageChangeColorControl(config, state, contentColumns[2],
            Section.GetInstance().Context, updateSimulatorAction).Build();
        new StateStageBrightnessControl(config, state, contentColumns[4],
            updateSimulatorAction).Build();
        new StateStageLightEffectControl(config, state, contentColumns[3],
            updateAction).Build();
    }
}
