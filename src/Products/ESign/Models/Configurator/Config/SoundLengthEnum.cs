namespace IxviDor.Products.ESign.Models.Configurator.Config
{
    /// <summary>
    ///     The time in ms which should be played.
    /// </summary>
    public enum SoundLengthEnum
    {
        /// <summary>
        /// ENDLESS (0) means no time limit. The others are milliseconds, e.g. SEC_5 = 5000.
        /// </summary>
        ENDLESS = 0,
        SEC_2 = 2000,
        SEC_5 = 5000,
        SEC_10 = 10000,
        SEC_20 = 20000,
        SEC_30 = 30000,
        SEC_60 = 60000
    }
}
