/*
 * Builds a placeholder autoscale config with a single black (0,0,0) stage. It reports
 * ModeEnum.AUTOSCALE and an empty description.
 */
using IxviDor.Main.Models.Configurator.Config;

namespace IxviDor.Products.ESign.Models.Configurator.Config.Generators
{
    public class Empty : AbstractGenerator
    {

        public override ModeEnum GetModeEnum()
        {
            return ModeEnum.AUTOSCALE;
        }

        public override Models.Configurator.Config.Config GenerateDemo()
        {
            return GenerateDemo(Device.CreateDefault());
        }

        public Models.Configurator.Config.Config GenerateDemo(Device device)
        {
            Models.Configurator.Config.Config config = new Models.Configurator.Config.Config(ModeEnum.AUTOSCALE, device);
            Stage stage1 = new Stage(config.GetNextFreePinCombination());
            // An all-zero color stays (0,0,0) in ColorGenerator at any brightness, since the zero
            // sum keeps the multiplier at 1.
            stage1.GetColor().Set(0,0,0);
            config.GetStages().Add(stage1);
            return config;
        }

        public override string GetDescription()
        {
            return "";
        }
    }
}
