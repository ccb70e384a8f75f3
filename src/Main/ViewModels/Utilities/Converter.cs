/*
 * Turns the configurator's Color type into a WPF SolidColorBrush by casting each channel to byte.
 * The picker only produces channel values from 0 to 255.
 */
using System.Windows.Media;
using IxviDor.Main.Models.Configurator.Config;
using Color = IxviDor.Main.Models.Configurator.Config.Color;

namespace IxviDor.Main.ViewModels.Utilities;

public class Converter
{
    public static Brush GetSolidColorBrushFromColor(Color color)
    {
        return new SolidColorBrush(
            System.Windows.Media.Color.FromRgb(
                (byte)color.GetRed(),
                (byte)color.GetGreen(),
                (byte)color.GetBlue()
            )
        );
    }
}
