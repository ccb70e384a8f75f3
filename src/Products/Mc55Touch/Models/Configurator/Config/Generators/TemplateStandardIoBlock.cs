/*
 * Template that reads an embedded example signal file through a pack URI, parses it with
 * ConfigFile and returns its MC55 Touch Pro configurator config, renamed to the localized IO
 * title. The description comes from the paired resource string.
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
    public class TemplateStandardIoBlock : AbstractGenerator
    {
        public override Config GenerateDemo()
        {
            // The asset is parsed fresh on every call. Because ! does not check for null, a
            // missing config fails with NullReferenceException when Name is assigned.
            Config configConfig = new ConfigFile(
                PackUri.ReadFrom(
                    new Uri(
                        "pack://application:,,,/Assets/ExampleConfigs/GARNELIA_MC55_Touch_S__IO-Block_Configuration.signal"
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
