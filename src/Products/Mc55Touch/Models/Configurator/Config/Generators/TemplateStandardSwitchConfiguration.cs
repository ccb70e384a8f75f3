/*
 * Template that parses an embedded example signal file, taken from a pack URI, with ConfigFile and
 * returns the MC55 Touch Pro configurator config renamed to the localized switch title. The
 * description comes from the matching resource text.
 */
using System;
using System.Windows.Media.Media3D;
using Newtonsoft.Json.Linq;
using IxviDor.Main.Models.Configurator.Config;
using IxviDor.Main.Models.Utilities;
using IxviDor.Products.Base.Models.ConfigFile;
using IxviDor.Products.Mc55Touch.Models.Device.Config;

namespace IxviDor.Products.Mc55Touch.Models.Configurator.Config.Generators
{
    public class TemplateStandardSwitchConfiguration : AbstractGenerator
    {
        public override Config GenerateDemo()
        {
            // Each call parses the asset again. The ! only silences the warning, so a null config
            // throws NullReferenceException when Name is set.
            Config configConfig = new ConfigFile(
                PackUri.ReadFrom(
                    new Uri(
                        "pack://application:,,,/Assets/ExampleConfigs/GARNELIA_MC55_Touch_S__Switch_Configuration.signal"
                    )
                )
            ).GetConfiguratorMC55TouchProConfig()!;

            configConfig.Name = GetTitle();

            return configConfig;
        }

        public override string GetTitle()
        {
            return Properties.Resources.Template_MC55TouchS_Switch_Configuration_Title;
        }

        public override string GetDescription()
        {
            return Properties.Resources.Template_MC55TouchS_Switch_Configuration_Text;
        }
    }
}
