/*
 * Template that loads an embedded example signal file from a pack URI, extracts its MC55 Touch Pro
 * configurator config and names it with a fixed English title. Its description is empty and it
 * uses no resource strings.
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
    public class TemplateSirenNewConfiguration : AbstractGenerator
    {
        public override Config GenerateDemo()
        {
            // The asset is reparsed on every call. If extraction yields null, the ! lets it
            // through, and the Name assignment then throws NullReferenceException.
            Config configConfig = new ConfigFile(
                PackUri.ReadFrom(
                    new Uri(
                        "pack://application:,,,/Assets/ExampleConfigs/GARNELIA_MC55_Touch_S_Siren__New_Configuration.signal"
                    )
                )
            ).GetConfiguratorMC55TouchProConfig()!;

            configConfig.Name = GetTitle();

            return configConfig;
        }

        public override string GetTitle()
        {
            return "New Configuration with sound";
        }

        public override string GetDescription()
        {
            return "";
        }
    }
}
