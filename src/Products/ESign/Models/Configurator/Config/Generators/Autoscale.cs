/*
 * Builds ready-made autoscale configs: a demo on the default device and five named templates with
 * one to five stages. Each stage takes the next free pin combination from the config and a preset
 * color. Stages are appended in order, so list order runs from the first color to the last, and
 * every config here ends with a red stage.
 */
using IxviDor.Main.Models.Configurator.Config;

namespace IxviDor.Products.ESign.Models.Configurator.Config.Generators
{
    public class Autoscale : AbstractGenerator
    {

        /// <summary>
        /// Reports AUTOSCALE, the same mode the configs below are constructed with.
        /// </summary>
        public override ModeEnum GetModeEnum()
        {
            return ModeEnum.AUTOSCALE;
        }

        public override Models.Configurator.Config.Config GenerateDemo()
        {
            return GenerateDemo(Device.CreateDefault());
        }

        /// <summary>
        /// Green, yellow-orange, red. The stages match GenerateTemplate3, except that no Name is
        /// set.
        /// </summary>
        public Models.Configurator.Config.Config GenerateDemo(Device device)
        {
            Models.Configurator.Config.Config config = new Models.Configurator.Config.Config(ModeEnum.AUTOSCALE, device);
            // Each GetNextFreePinCombination call follows the previous stage's addition to
            // GetStages, so it runs with the earlier stages already in the config.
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
        /// Single red stage. Under ConfigModeAutoscaleGenerator a lone visible stage receives every
        /// segment, because segmentsPerStage then equals SegmentCount and rest is zero.
        /// </summary>
        public Models.Configurator.Config.Config GenerateTemplate1(Device device)
        {
            var config = new Models.Configurator.Config.Config(ModeEnum.AUTOSCALE, device) { Name = Properties.Resources.TemplateAutoscale1_Name };
            Stage stage1 = new Stage(config.GetNextFreePinCombination());
            stage1.GetColor().SetFrom(Color.GetDefaultRed());
            config.GetStages().Add(stage1);
            return config;
        }

        /// <summary>
        /// Yellow-orange then red. With both active on 9 segments, ConfigModeAutoscaleGenerator
        /// gives 4 and 5, because segmentsPerStage is 4, rest is 1 and the last stage takes 4+1.
        /// </summary>
        public Models.Configurator.Config.Config GenerateTemplate2(Device device)
        {
            var config = new Models.Configurator.Config.Config(ModeEnum.AUTOSCALE,device) { Name = Properties.Resources.TemplateAutoscale2_Name };
            Stage stage1 = new Stage(config.GetNextFreePinCombination());
            stage1.GetColor().SetFrom(Color.GetDefaultYellowOrange());
            config.GetStages().Add(stage1);
            Stage stage2 = new Stage(config.GetNextFreePinCombination());
            stage2.GetColor().SetFrom(Color.GetDefaultRed());
            config.GetStages().Add(stage2);
            return config;
        }

        /// <summary>
        /// Same three stages as the demo, plus the resource name.
        /// </summary>
        public Models.Configurator.Config.Config GenerateTemplate3(Device device)
        {
            var config = new Models.Configurator.Config.Config(ModeEnum.AUTOSCALE, device) { Name = Properties.Resources.TemplateAutoscale3_Name };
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
        /// Four stages, white first and red last. On 10 segments with all of them active the
        /// autoscale split is 2, 2, 3, 3.
        /// </summary>
        public Models.Configurator.Config.Config GenerateTemplate4(Device device)
        {
            var config = new Models.Configurator.Config.Config(ModeEnum.AUTOSCALE, device) { Name = Properties.Resources.TemplateAutoscale4_Name };
            Stage stage1 = new Stage(config.GetNextFreePinCombination());
            stage1.GetColor().SetFrom(Color.GetDefaultWhite());
            config.GetStages().Add(stage1);
            Stage stage2 = new Stage(config.GetNextFreePinCombination());
            stage2.GetColor().SetFrom(Color.GetDefaultGreen());
            config.GetStages().Add(stage2);
            Stage stage3 = new Stage(config.GetNextFreePinCombination());
            stage3.GetColor().SetFrom(Color.GetDefaultYellowOrange());
            config.GetStages().Add(stage3);
            Stage stage4 = new Stage(config.GetNextFreePinCombination());
            stage4.GetColor().SetFrom(Color.GetDefaultRed());
            config.GetStages().Add(stage4);
            return config;
        }

        /// <summary>
        /// Five stages: blue, white, green, yellow-orange, red. On 12 segments with all active the
        /// autoscale split is 2, 2, 2, 3, 3, since rest 2 goes to the last two stages.
        /// </summary>
        public Models.Configurator.Config.Config GenerateTemplate5(Device device)
        {
            var config = new Models.Configurator.Config.Config(ModeEnum.AUTOSCALE, device) { Name = Properties.Resources.TemplateAutoscale5_Name };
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

        /// <summary>
        /// Mode description from the shared resources, the same for the demo and every template.
        /// </summary>
        public override string GetDescription()
        {
            return IxviDor.Properties.Resources.Modes_Autoscale_Text;
        }
    }
}
