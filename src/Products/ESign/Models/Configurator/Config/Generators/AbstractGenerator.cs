/*
 * Abstract base for mode generators: subclasses supply the mode, description and demo config, and
 * GetTitle turns that mode into its display label.
 */
using IxviDor.Products.ESign.Models.Device.Config;

namespace IxviDor.Products.ESign.Models.Configurator.Config.Generators
{
    // signaltower, filling level, autoscale
    public abstract class AbstractGenerator
    {
        public abstract Configurator.Config.Config GenerateDemo();

        public string GetTitle()
        {
            return Mode.GetLabel(GetModeEnum());
        }

        public abstract ModeEnum GetModeEnum();

        public abstract string GetDescription();
    }
}
