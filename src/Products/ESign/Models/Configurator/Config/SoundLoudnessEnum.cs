/*
 * Loudness levels as codes spaced by 100, from low at 0 to very high at 300.
 */
using IxviDor.Products.ESign.Models.Configurator.Config.Generators;

namespace IxviDor.Products.ESign.Models.Configurator.Config
{
    public enum SoundLoudnessEnum
    {
        LOW = 0,
        MEDIUM = 100,
        HIGH = 200,
        VERY_HIGH = 300
    }
}
