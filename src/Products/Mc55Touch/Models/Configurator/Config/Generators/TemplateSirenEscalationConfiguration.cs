/*
 * Template that reads an embedded example signal file through a pack URI, parses it with
 * ConfigFile and returns its MC55 Touch Pro configurator config, renamed to the localized
 * escalation title. The description comes from the matching resource text.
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
    public class TemplateSirenEscalationConfiguration : AbstractGenerator
    {
        public override Config GenerateDemo()
        {
            // The asset is parsed again on every call. The ! does not check for null, so a missing
            // config surfaces as a NullReferenceException on the Name assignment.
            Config configConfig = new ConfigFile(
                PackUri.ReadFrom(
                    new Uri(
                        "pack://application:,,,/Assets/ExampleConfigs/GARNELIA_MC55_Touch_S_Siren__Escalation.signal"
                    )
                )
            ).GetConfiguratorMC55TouchProConfig()!;

            configConfig.Name = GetTitle();

            return configConfig;
        }

        public override string GetTitle()
        {
            return Properties.Resources.NewConfig_MC55TouchS_Escalation_Title;
        }

        public override string GetDescription()
        {
            return Properties.Resources.NewConfig_MC55TouchS_Escalation_Text;
        }
    }
}
