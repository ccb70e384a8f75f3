/*
 * Device variants by segment count, where each siren variant is its plain variant plus one, for
 * example 20 and 21.
 */
namespace IxviDor.Products.ESign.Models.Configurator.Config
{
    public enum DeviceVariantEnum
    {
        /// <summary>
        /// No variant chosen.
        /// </summary>
        UNDEFINED = 0,
        SIX_SEGMENTS = 10,
        SIX_SEGMENTS_WITH_SIREN = 11,
        NINE_SEGMENTS = 20,
        NINE_SEGMENTS_WITH_SIREN = 21,
        FIFTEEN_SEGMENTS = 50,
        FIFTEEN_SEGMENTS_WITH_SIREN = 51
    }
}
