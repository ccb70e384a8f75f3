/*
 * Contract for a setting that holds sound choices: an identifier, loudness, play length and a
 * custom sound of the device config Sound type.
 */
using IxviDor.Products.ESign.Models.Device.Config;
using Sound = IxviDor.Products.ESign.Models.Device.Config.Sound;

namespace IxviDor.Products.ESign.Models.Configurator.Config
{
    public interface SoundParentInterface
    {
        string SoundIdent { get; set; }

        SoundLoudnessEnum SoundLoudnessEnum { get; set; }

        SoundLengthEnum SoundLengthEnum { get; set; }

        Sound CustomSound { get; set; }
    }
}
