/*
 * Shows a loading view whose label displays the title given at construction.
 */
using System.Windows;
using System.Windows.Controls;

namespace IxviDor.Main.Views;

public partial class LoadIndicator
{
    public LoadIndicator(string title)
    {
        InitializeComponent();
        TitleLabel.Content = title;
    }
}
