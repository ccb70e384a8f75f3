using System;
using System.Windows.Media.Media3D;
using Newtonsoft.Json.Linq;
using IxviDor.Main.Models.Configurator.Config;
using IxviDor.Main.Models.Utilities;
using IxviDor.Products.Base.Models.ConfigFile;
using IxviDor.Products.Mc55Touch.Models.Device.Config;

namespace IxviDor.Products.Mc55Touch.Models.Configurator.Config.Generators
{
    /// <summary>
    /// Template that loads an embedded example signal file through a pack URI, extracts the MC55
    /// Touch Pro configurator config via ConfigFile and gives it the localized escalation title.
    /// The description comes from the matching resource text.
    /// </summary>
    public class TemplateStandardEscalationConfiguration : AbstractGenerator
    {
        public override Config GenerateDemo()
        {
            // The asset is reparsed on each call. A null extraction result passes the !, and
            // setting Name then throws NullReferenceException.
            Config configConfig = new ConfigFile(
                PackUri.ReadFrom(
                    new Uri(
                        "pack://application:,,,/Assets/ExampleConfigs/GARNELIA_MC55_Touch_S__Escalation.signal"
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
