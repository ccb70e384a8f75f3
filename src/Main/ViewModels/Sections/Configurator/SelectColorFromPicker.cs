/*
 * Colour picker panel holding a 25 by 25 grid of buttons, each painted with a colour computed from
 * its row and column. Clicking a button stores its colour as SelectedColor. The constructor builds
 * the grid into the panel itself. OnSelect adds an extra click handler to every button, and that
 * handler runs after the one that records the colour.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using IxviDor.Main.Models.Configurator.Config;
using IxviDor.Main.ViewModels.Utilities;

namespace IxviDor.Main.ViewModels.Sections.Configurator;

public class SelectColorFromPicker : StackPanel, SelectColorInterface
{
    private List<Button> buttons = new();

    public Color SelectedColor { get; private set; }

    /// <summary>
    /// Starts with the given colour selected, so saving without a click keeps it.
    /// </summary>
    public SelectColorFromPicker(Color selectedColor)
    {
        SelectedColor = selectedColor;
        // Building here means OnSelect finds all 625 buttons. Calling AddTo again would add a
        // second grid and more buttons to the list.
        AddTo(this);
    }

    public Color GetSelectedColor()
    {
        return SelectedColor;
    }

    public void Hide()
    {
        Visibility = Visibility.Collapsed;
    }

    public void Show()
    {
        Visibility = Visibility.Visible;
    }

    public void AddTo(StackPanel stackPanel)
    {
        // A double, so the colour formulas divide in floating point before truncating.
        var buttonCount = 25.0;

        var grid = new Grid
        {
            Margin = new Thickness(0, 0, 0, 20),
            ShowGridLines = false
        };
        // Equal 11-pixel rows and columns make each colour cell a fixed square.
        for (var i = 0; i < buttonCount; i++)
        {
            var rowDefinition = new RowDefinition
            {
                Height = new GridLength(11, GridUnitType.Pixel)
            };

            grid.RowDefinitions.Add(rowDefinition);
        }

        for (var i = 0; i < buttonCount; i++)
        {
            var columnDefinition = new ColumnDefinition
            {
                Width = new GridLength(11, GridUnitType.Pixel)
            };

            grid.ColumnDefinitions.Add(columnDefinition);
        }

        for (var row = 0; row < buttonCount; row++)
        {
            for (var column = 0; column < buttonCount; column++)
            {
                // Red follows the row, green the column, and blue falls as the larger index grows.
                // Row 12, column 6 gives red (int)127.5 = 127, green (int)63.75 = 63, and blue
                // (24-12)/24*255 = 127. Cell (0,0) is pure blue; cell (24,24) is full red plus
                // full green.
                var color = new Color(
                    (int)(row * 255.0 / (buttonCount - 1)),
                    (int)(column * 255.0 / (buttonCount - 1)),
                    (int)((buttonCount - 1 - Math.Max(row, column)) / (buttonCount - 1) * 255.0)
                    );

                var button = new Button
                {
                    Style = (Style)Application.Current.FindResource("ButtonHoverTransparentStyles")
                };
                buttons.Add(button);
                button.Background = Converter.GetSolidColorBrushFromColor(color);
                button.BorderThickness = new Thickness(0, 0, 0, 0);
                button.VerticalAlignment = VerticalAlignment.Stretch;
                button.HorizontalAlignment = HorizontalAlignment.Stretch;
                // Negative right and bottom margins let each button reach past its 11-pixel cell
                // into its neighbours.
                button.Margin = new Thickness(0, 0, -2.2, -2.2);
                // color is declared inside the loop, so each closure keeps its own button's value.
                button.Click += (sender, args) => { SelectedColor = color; };

                Grid.SetRow(button, row);
                Grid.SetColumn(button, column);
                grid.Children.Add(button);
            }
        }

        stackPanel.Children.Add(grid);
    }

    public void OnSelect(RoutedEventHandler handler)
    {
        // These handlers are added after the colour-recording handler from AddTo, so a handler
        // reading SelectedColor sees the colour just clicked.
        foreach (var button in buttons) button.Click += handler;
    }
}
