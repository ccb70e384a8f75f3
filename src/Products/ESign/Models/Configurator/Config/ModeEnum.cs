/*
 * Configuration modes with fixed codes, where 3 is not assigned and the undefined marker is -1, so
 * a default-initialized value reads as autoscale.
 */
namespace IxviDor.Products.ESign.Models.Configurator.Config
{
    public enum ModeEnum
    {
        AUTOSCALE = 0,
        SIGNAL_TOWER = 1,
        FILLING_LEVEL = 2,
        INDIVIDUAL = 4,
        /// <summary>
        /// No mode chosen.
        /// </summary>
        UNDEFINED = -1
    }
}
