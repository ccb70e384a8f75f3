/*
 * Template that loads an embedded example signal file from a pack URI and returns its MC55 Touch
 * Pro configurator config under a fixed English title. The description is empty and no resource
 * strings are used.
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
    public class TemplateStandardNewConfiguration : AbstractGenerator
    {
        public override Config GenerateDemo()
        {
            // The asset is reparsed on every call. The ! does not guard against null, so a null
            // result throws NullReferenceException on the Name assignment.
            Config configConfig = new ConfigFile(
                PackUri.ReadFrom(
                    new Uri(
                        "pack://application:,,,/Assets/ExampleConfigs/GARNELIA_MC55_Touch_S__New_Configuration.signal"
                    )
                )
            ).GetConfiguratorMC55TouchProConfig()!;

            configConfig.Name = GetTitle();

            return configConfig;
        }

        public override string GetTitle()
        {
            return "New configuration";
        }

        public override string GetDescription()
        {
            return "";
        }
    }
}
