using System.Windows.Media;
using IxviDor.Products.Mc55Touch.Models.Configurator.Config;

namespace IxviDor.Products.Mc55Touch.Models.Views;

/// <summary>
/// A null sound gives an empty Prefix and Description, leaving only image and label.
/// </summary>
public class SoundSelectItem
{
    /// <summary>
    /// Index + 1 of the Sound object, ex: 1:
    /// </summary>
    public string Prefix { get; }

    public ImageSource? Image { get; }

    /// <summary>
    /// Frequency in Hz
    /// </summary>
    public string? Description { get; }

    /// <summary>
    /// Name of the sound
    /// </summary>
    public string? Label { get; }

    public SoundSelectItem(ImageSource? image, string? label, Sound? sound = null)
    {
        Image = image;
        Label = label;
        Prefix = sound == null ? "" : $"{Sound.GetIndexFromDefault(sound) + 1}:";
        Description = sound == null ? "" : sound.FrequencyDescription;
    }
}
