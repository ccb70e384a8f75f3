/*
 * Generator that yields a blank Config for the default device variant, with the fixed title
 * "Empty" and an empty description; unlike the other templates it reads no embedded asset.
 */
using IxviDor.Main.Models.Configurator.Config;
using IxviDor.Products.Mc55Touch.Models.Device.Config;

namespace IxviDor.Products.Mc55Touch.Models.Configurator.Config.Generators
{
    public class Empty : AbstractGenerator
    {
        public override string GetTitle()
        {
            return "Empty";
        }

        public override string GetDescription()
        {
            return "";
        }

        public override Config GenerateDemo()
        {
            return new Config(Device.GetFromVariant(Device.DefaultVariant));
        }
    }
}
