using System.Windows;
using IxviDor.Main.ViewModels.Utilities;
using Color = IxviDor.Main.Models.Configurator.Config.Color;

namespace IxviDor.Main.Views.Items
{
    /// <summary>
    /// A Button filled with a configured colour.
    /// </summary>
    public class ColoredButton : Button
    {
        public void SetBackground(Color color)
        {
            TheButton.Background = Converter.GetSolidColorBrushFromColor(color);
        }

        /// <summary>
        /// Drops the border and padding, so only the colour strip is left.
        /// </summary>
        public void ClearStyles()
        {
            TheButton.BorderThickness = new Thickness(0);
            TheButton.Padding = new Thickness(0);
        }
    }
}
