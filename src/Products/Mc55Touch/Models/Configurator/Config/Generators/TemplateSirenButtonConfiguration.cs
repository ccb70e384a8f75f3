/*
 * Template that loads an embedded example signal file through a pack URI, parses it with
 * ConfigFile, extracts the MC55 Touch Pro configurator config and renames it to the template
 * title. Title and description come from localized resource strings.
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
    public class TemplateSirenButtonConfiguration : AbstractGenerator
    {
        public override Config GenerateDemo()
        {
            // The asset is read and parsed again on every call. The ! only silences the nullable
            // warning, so if no config is extracted, the Name assignment below throws
            // NullReferenceException.
            Config configConfig = new ConfigFile(
                PackUri.ReadFrom(
                    new Uri(
                        "pack://application:,,,/Assets/ExampleConfigs/GARNELIA_MC55_Touch_S_Siren__Button_Configuration.signal"
                    )
                )
            ).GetConfiguratorMC55TouchProConfig()!;

            // Replaces any name read from the file, so the generated config carries the template
            // title.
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
