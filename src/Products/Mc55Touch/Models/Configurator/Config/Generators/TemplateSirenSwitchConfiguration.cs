/*
 * Template that reads an embedded example signal file through a pack URI, parses it with
 * ConfigFile and returns the contained MC55 Touch Pro configurator config under the localized
 * switch title. The description comes from the matching resource string.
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
    public class TemplateSirenSwitchConfiguration : AbstractGenerator
    {
        public override Config GenerateDemo()
        {
            // Each call parses the asset anew. The ! only suppresses the nullable warning, so a
            // null config leads to a NullReferenceException when Name is assigned.
            Config configConfig = new ConfigFile(
                PackUri.ReadFrom(
                    new Uri(
                        "pack://application:,,,/Assets/ExampleConfigs/GARNELIA_MC55_Touch_S_Siren__Switch_Configuration.signal"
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
