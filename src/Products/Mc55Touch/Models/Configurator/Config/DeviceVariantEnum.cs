namespace IxviDor.Products.Mc55Touch.Models.Configurator.Config
{
    public enum DeviceVariantEnum
    {
        /// <summary>
        /// No variant given; callers replace it with Device.DefaultVariant.
        /// </summary>
        NONE = 0,

        /// <summary>
        /// The values start at 101, so they do not overlap the other DeviceVariantEnum values (10
        /// to 51).
        /// </summary>
        DEFAULT = 101,
        DEFAULT_WITH_SIREN = 102
    }
}
