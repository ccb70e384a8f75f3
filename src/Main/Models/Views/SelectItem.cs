/*
 * Display data for one selectable option. A disabled item gets opacity 0.5 instead of 1.0. The
 * text brush comes from the DefaultColor resource, and FindResource throws if that key is missing.
 */
using System.Windows;
using System.Windows.Media;

namespace IxviDor.Main.Models.Views;

public class SelectItem
{
    public string Label { get; }
    public bool Enabled { get; }
    public double Opacity { get; }
    public Brush TextColor { get; }

    public SelectItem(string label, bool enabled = true)
    {
        Label = label;
        Enabled = enabled;
        Opacity = Enabled ? 1.0 : 0.5;
        TextColor = (Brush)Application.Current.FindResource("DefaultColor");
    }
}
