/*
 * Template that parses an embedded example signal file, loaded from a pack URI, into a ConfigFile
 * and returns its MC55 Touch Pro configurator config renamed to the localized button title. The
 * description is the paired resource text.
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
    public class TemplateStandardButtonConfiguration : AbstractGenerator
    {
        public override Config GenerateDemo()
        {
            // Every call reads and parses the asset again. The ! performs no runtime check, so a
            // null config throws NullReferenceException on the next line.
            Config configConfig = new ConfigFile(
                PackUri.ReadFrom(
                    new Uri(
                        "pack://application:,,,/Assets/ExampleConfigs/GARNELIA_MC55_Touch_S__Button_Configuration.signal"
                    )
                )
            ).GetConfiguratorMC55TouchProConfig()!;

            configConfig.Name = GetTitle();

            return configConfig;
        }

        public override string GetTitle()
        {
            return Properties.Resources.Template_MC55TouchS_Standard_Button_Configuration_Title;
        }

        public override string GetDescription()
        {
            return Properties.Resources.Template_MC55TouchS_Standard_Button_Configuration_Text;
        }
    }
}
