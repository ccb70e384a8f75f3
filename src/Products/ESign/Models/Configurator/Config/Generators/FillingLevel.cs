/*
 * Builds filling-level configs, either as a demo with one blue stage per segment or from wizard
 * settings. The wizard state gives the stage count, capped at the device's segment count, the
 * segment allocation, and either one color or a gradient between two colors. Stages get successive
 * free pin combinations in list order.
 */
using IxviDor.Main.Models.Configurator.Config;
using IxviDor.Products.ESign.Models.Views;

namespace IxviDor.Products.ESign.Models.Configurator.Config.Generators
{
    public class FillingLevel : AbstractGenerator, WizardGeneratorInterface
    {

        public override ModeEnum GetModeEnum()
        {
            return ModeEnum.FILLING_LEVEL;
        }

        public override Models.Configurator.Config.Config GenerateDemo()
        {
            return GenerateDemo(Device.CreateDefault());
        }

        public Models.Configurator.Config.Config GenerateDemo(Device device)
        {
            var config = new Models.Configurator.Config.Config(ModeEnum.FILLING_LEVEL, device);
            // Stage count equals SegmentCount; a device with zero segments gives a config with no
            // stages.
            for(int i=0; i < device.SegmentCount; i++)
            {
                Stage stage = new Stage(config.GetNextFreePinCombination());
                stage.GetColor().SetFrom(Color.GetDefaultBlue());
                config.GetStages().Add(stage);
            }
            return config;
        }

        public Models.Configurator.Config.Config GenerateFromWizard(WizardPopupStateInterface initialState)
        {
            // The direct cast throws InvalidCastException for any other wizard state type.
            WizardFillingLevelPopupState state = (WizardFillingLevelPopupState)initialState;
            return GenerateFromWizard(initialState, state.Device);
        }

        public Models.Configurator.Config.Config GenerateFromWizard(WizardPopupStateInterface initialState, Device device)
        {
            WizardFillingLevelPopupState state = (WizardFillingLevelPopupState)initialState;
            // The config is built on state.Device while the cap below uses the device argument.
            // The one-argument overload passes state.Device for both.
            var config = new Models.Configurator.Config.Config(GetModeEnum(), state.Device) { SegmentAllocationEnum = state.SegmentAllocationEnum };
            // Example: 8 requested stages on a 6-segment device yield 6 stages.
            int amountOfStages = Math.Min(state.AmountOfStages, device.SegmentCount);
            AddStages(config, state, amountOfStages); 
            return config;
        }

        private static void AddStages(Models.Configurator.Config.Config config, WizardFillingLevelPopupState state, int amountOfStages)
        {
            for (int stageNo = 0; stageNo < amountOfStages; stageNo++)
            {
                Stage stage = CreateStage(config);
                if (state.ColorMode == WizardFillingLevelPopupState.COLOR_MODE_GRADIENT)
                    SetGradientColor(stage, state.Color1, state.Color2, amountOfStages, stageNo);
                else
                    SetSingleColor(stage, state.Color1);
                config.GetStages().Add(stage);
            }
        }

        private static Stage CreateStage(Models.Configurator.Config.Config config) {
            return new Stage(config.GetNextFreePinCombination());
        }

        private static void SetSingleColor(Stage stage, Color color) {
            stage.GetColor().Set(color.GetRed(), color.GetGreen(), color.GetBlue());
        }

        /// <summary>
        /// Interpolates each channel linearly from color1 at stageNo 0 to color2 at stageNo
        /// maxStages-1. Adding 0d forces floating division, and the int cast truncates toward zero.
        /// Example, (0,255,0) to (255,0,0) over 5 stages: the step is 63.75, so stage 2 gets red
        /// 127 and green 255-127=128, and stage 4 reaches exactly (255,0,0).
        /// </summary>
        private static void SetGradientColor(Stage stage, Color color1, Color color2, int maxStages, int stageNo)
        {
            // A single stage would divide by zero in maxStages-1, so it takes color1 instead.
            if (maxStages <= 1)
            {
                SetSingleColor(stage, color1);
                return;
            }
            stage.GetColor().Set(color1.GetRed() + (int)((0d + color2.GetRed() - color1.GetRed())/ (maxStages - 1) * stageNo),
                color1.GetGreen() + (int) ((0d + color2.GetGreen() - color1.GetGreen()) / (maxStages-1) * stageNo),
                color1.GetBlue() + (int) ((0d + color2.GetBlue() - color1.GetBlue())/ (maxStages - 1) * stageNo));
        }

        /// <summary>
        /// Gradient from default green to default red over one stage per segment, with the
        /// top-disabled segment allocation.
        /// </summary>
        public Models.Configurator.Config.Config GenerateTemplate1(Device device)
        {
            WizardFillingLevelPopupState state = new WizardFillingLevelPopupState();
            state.Device = device;
            state.Color1 = Color.GetDefaultGreen();
            state.Color2 = Color.GetDefaultRed();
            state.ColorMode = WizardFillingLevelPopupState.COLOR_MODE_GRADIENT;
            state.AmountOfStages = device.SegmentCount;
            state.SegmentAllocationEnum = SegmentAllocationEnum.TOP_DISABLED;
            Models.Configurator.Config.Config generatedConfig = GenerateFromWizard(state);
            generatedConfig.Name = Properties.Resources.TemplateFillingLevel1_Name;
            return generatedConfig;
        }

        public override string GetDescription()
        {
            return IxviDor.Properties.Resources.Modes_FillingLevel_Text;
        }
    }
}
