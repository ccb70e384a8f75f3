/*
 * Contract for configuration templates: each subclass builds a Config and supplies the title and
 * description shown for it.
 */
namespace IxviDor.Products.Mc55Touch.Models.Configurator.Config.Generators
{
    public abstract class AbstractGenerator
    {
        public abstract Config GenerateDemo();

        public abstract string GetTitle();

        public abstract string GetDescription();
    }
}
