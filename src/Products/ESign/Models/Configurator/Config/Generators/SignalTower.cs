/*
 * Builds ready-made signal-tower configs: a demo on the default device and three named templates.
 * Each stage takes the next free pin combination and a preset color, appended in order. The third
 * template adds a sixth stage with light effect OFF that carries a sound.
 */
using IxviDor.Main.Models.Configurator.Config;
using LightEffectEnum = IxviDor.Products.ESign.Models.Device.Config.LightEffectEnum;

namespace IxviDor.Products.ESign.Models.Configurator.Config.Generators
{
    public class SignalTower : AbstractGenerator
    {
        /// <summary>
        /// Reports SIGNAL_TOWER, matching the mode the configs below are built with.
        /// </summary>
        public override ModeEnum GetModeEnum()
        {
            return ModeEnum.SIGNAL_TOWER;
        }

        public override Models.Configurator.Config.Config GenerateDemo()
        {
            return GenerateDemo(Device.CreateDefault());
        }

        /// <summary>
        /// Green, yellow-orange, red. GenerateTemplate1 builds the same stages and adds only the
        /// resource name.
        /// </summary>
        public Models.Configurator.Config.Config GenerateDemo(Device device)
        {
            Models.Configurator.Config.Config config = new Models.Configurator.Config.Config(ModeEnum.SIGNAL_TOWER, device);
            Stage stage1 = new Stage(config.GetNextFreePinCombination());
            stage1.GetColor().SetFrom(Color.GetDefaultGreen());
            config.GetStages().Add(stage1);
            Stage stage2 = new Stage(config.GetNextFreePinCombination());
            stage2.GetColor().SetFrom(Color.GetDefaultYellowOrange());
            config.GetStages().Add(stage2);
            Stage stage3 = new Stage(config.GetNextFreePinCombination());
            stage3.GetColor().SetFrom(Color.GetDefaultRed());
            config.GetStages().Add(stage3);
            return config;
        }

        public Models.Configurator.Config.Config GenerateTemplate1(Device device)
        {
            var config = new Models.Configurator.Config.Config(ModeEnum.SIGNAL_TOWER, device) { Name = Properties.Resources.TemplateSignalTower1_Name };
            Stage stage1 = new Stage(config.GetNextFreePinCombination());
            stage1.GetColor().SetFrom(Color.GetDefaultGreen());
            config.GetStages().Add(stage1);
            Stage stage2 = new Stage(config.GetNextFreePinCombination());
            stage2.GetColor().SetFrom(Color.GetDefaultYellowOrange());
            config.GetStages().Add(stage2);
            Stage stage3 = new Stage(config.GetNextFreePinCombination());
            stage3.GetColor().SetFrom(Color.GetDefaultRed());
            config.GetStages().Add(stage3);
            return config;
        }

        /// <summary>
        /// Five colored stages from blue to red, with white second. GenerateTemplate3 starts with
        /// the same five.
        /// </summary>
        public Models.Configurator.Config.Config GenerateTemplate2(Device device)
        {
            var config = new Models.Configurator.Config.Config(ModeEnum.SIGNAL_TOWER, device) { Name = Properties.Resources.TemplateSignalTower2_Name };
            Stage stage1 = new Stage(config.GetNextFreePinCombination());
            stage1.GetColor().SetFrom(Color.GetDefaultBlue());
            config.GetStages().Add(stage1);
            Stage stage2 = new Stage(config.GetNextFreePinCombination());
            stage2.GetColor().SetFrom(Color.GetDefaultWhite());
            config.GetStages().Add(stage2);
            Stage stage3 = new Stage(config.GetNextFreePinCombination());
            stage3.GetColor().SetFrom(Color.GetDefaultGreen());
            config.GetStages().Add(stage3);
            Stage stage4 = new Stage(config.GetNextFreePinCombination());
            stage4.GetColor().SetFrom(Color.GetDefaultYellowOrange());
            config.GetStages().Add(stage4);
            Stage stage5 = new Stage(config.GetNextFreePinCombination());
            stage5.GetColor().SetFrom(Color.GetDefaultRed());
            config.GetStages().Add(stage5);
            return config;
        }

        public Models.Configurator.Config.Config GenerateTemplate3(Device device)
        {
            // Template 3 is template 2's five colors followed by the sound stage added last.
            var config = new Models.Configurator.Config.Config(ModeEnum.SIGNAL_TOWER, device) { Name = Properties.Resources.TemplateSignalTower3_Name };
            Stage stage1 = new Stage(config.GetNextFreePinCombination());
            stage1.GetColor().SetFrom(Color.GetDefaultBlue());
            config.GetStages().Add(stage1);
            Stage stage2 = new Stage(config.GetNextFreePinCombination());
            stage2.GetColor().SetFrom(Color.GetDefaultWhite());
            config.GetStages().Add(stage2);
            Stage stage3 = new Stage(config.GetNextFreePinCombination());
            stage3.GetColor().SetFrom(Color.GetDefaultGreen());
            config.GetStages().Add(stage3);
            Stage stage4 = new Stage(config.GetNextFreePinCombination());
            stage4.GetColor().SetFrom(Color.GetDefaultYellowOrange());
            config.GetStages().Add(stage4);
            Stage stage5 = new Stage(config.GetNextFreePinCombination());
            stage5.GetColor().SetFrom(Color.GetDefaultRed());
            config.GetStages().Add(stage5);
            // ToDeviceState replaces an OFF stage's color with the default white, so the white set
            // here matches what the device config receives for this stage.
            Stage stage6 = new Stage(config.GetNextFreePinCombination());
            stage6.GetColor().SetFrom(Color.GetDefaultWhite());
            stage6.LightEffectEnum = LightEffectEnum.OFF;
            // The ident is taken from the default sound found for IDENT_DEFAULT7. ToDeviceState
            // generates a state's sound only when such a default or a custom sound resolves.
            stage6.SoundIdent = Sound.GetDefaultFromIdent(Sound.IDENT_DEFAULT7).Ident;
            // Low loudness and endless length travel with the stage's sound settings.
            stage6.SoundLoudnessEnum = SoundLoudnessEnum.LOW;
            stage6.SoundLengthEnum = SoundLengthEnum.ENDLESS;
            config.GetStages().Add(stage6);
            return config;
        }

        /// <summary>
        /// Mode description from the shared resources, the same for the demo and every template.
        /// </summary>
        public override string GetDescription()
        {
            return IxviDor.Properties.Resources.Modes_SignalTower_Text;
        }
    }
}
