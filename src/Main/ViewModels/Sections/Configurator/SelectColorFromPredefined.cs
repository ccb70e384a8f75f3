using System;
using System.Windows;
using System.Windows.Controls;
using IxviDor.Main.Models.Configurator.Config;
using IxviDor.Main.ViewModels.Utilities;

namespace IxviDor.Main.ViewModels.Sections.Configurator;

/// <summary>
/// One button for each colour of Color.GetPredefined(). A click selects the colour and hands it
/// to the callback; until then GetSelectedColor returns null.
/// </summary>
public class SelectColorFromPredefined : WrapPanel, SelectColorInterface
{
    private Color? _selectedColor;

    public SelectColorFromPredefined(Action<Color> onSelect)
    {
        Margin = new Thickness(0, 0, 0, 20);
        foreach (var color in Color.GetPredefined())
        {
            var button = new Button
            {
                Width = 40,
                Height = 40,
                Margin = new Thickness(0, 0, 10, 10),
                Background = Converter.GetSolidColorBrushFromColor(color)
            };
            button.Click += (_, _) =>
            {
                _selectedColor = color;
                onSelect(color);
            };
            Children.Add(button);
        }
    }

    public Color GetSelectedColor()
    {
        return _selectedColor!;
    }

    public void Hide()
    {
        Visibility = Visibility.Collapsed;
    }

    public void Show()
    {
        Visibility = Visibility.Visible;
    }
}
