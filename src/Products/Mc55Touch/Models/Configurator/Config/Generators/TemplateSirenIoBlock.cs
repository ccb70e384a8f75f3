/*
 * Template that parses an embedded example signal file, taken from a pack URI, into a ConfigFile
 * and returns the MC55 Touch Pro configurator config it holds, renamed to the localized IO title.
 * The description comes from the paired resource text.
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
    public class TemplateSirenIoBlock : AbstractGenerator
    {
        public override Config GenerateDemo()
        {
            // A fresh parse happens on every call. The null-forgiving ! performs no check, so a
            // null result fails with NullReferenceException when Name is set below.
            Config configConfig = new ConfigFile(
                PackUri.ReadFrom(
                    new Uri(
                        "pack://application:,,,/Assets/ExampleConfigs/GARNELIA_MC55_Touch_S_Siren__IO-Block_Configuration.signal"
                    )
                )
            ).GetConfiguratorMC55TouchProConfig()!;

            configConfig.Name = GetTitle();

            return configConfig;
        }

        public override string GetTitle()
        {
            return Properties.Resources.Template_MC55TouchS_IO_Compatbile_Configuration_Title;
        }

        public override string GetDescription()
        {
            return Properties.Resources.Template_MC55TouchS_IO_Compatbile_Configuration_Text;
        }
    }
}
