/*
 * Grid item that also carries a settable pin combination.
 */
using IxviDor.Main.Models;

namespace IxviDor.Products.ESign.Models.Configurator.Config
{
    public interface ConfigItemInterface : GridItemInterface
    {
        PinCombination PinCombination { get; set; }
    }
}
