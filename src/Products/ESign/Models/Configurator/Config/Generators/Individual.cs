/*
 * Builds individual-mode configs whose states hold explicit stage lists. The demo fills one state
 * with a blue stage per segment. The wizard path builds one or two sub-configs, filling level or
 * another stage-based mode, each on a virtual device sized to its share of the segments. It
 * collects each sub-config's distinct states through its device config generator and combines
 * primary and secondary states pairwise into the final states. It also predicts how many stages a
 * mode can take before the combined state count exceeds 64.
 */
using IxviDor.Main.Models.Configurator.Config;
using IxviDor.Products.ESign.Models.Configurator.Config.DeviceConfigGenerator;
using IxviDor.Products.ESign.Models.Views;

namespace IxviDor.Products.ESign.Models.Configurator.Config.Generators
{
    public class Individual : AbstractGenerator, WizardGeneratorInterface
    {

        public override Models.Configurator.Config.Config GenerateDemo()
        {
            return GenerateDemo(Device.CreateDefault());
        }

        public Models.Configurator.Config.Config GenerateDemo(Device device)
        {
            Models.Configurator.Config.Config config = new Models.Configurator.Config.Config(ModeEnum.INDIVIDUAL, device);
            State defaultState = new State(config, config.GetNextFreePinCombination());
            config.GetStates().Add(defaultState);
            for (int i = 0; i < device.SegmentCount; i++)
            {
                Stage stage = new Stage(null);
                stage.GetColor().SetFrom(Color.GetDefaultBlue());
                defaultState.GetStages().Add(stage);
            }
            return config;
        }

        public override ModeEnum GetModeEnum()
        {
            return ModeEnum.INDIVIDUAL;
        }

        public override String GetDescription()
        {
            return Properties.Resources.Modes_Individual_Text;
        }

        public Models.Configurator.Config.Config GenerateFromWizard(WizardPopupStateInterface initialPopupState)
        {
            WizardIndividualPopupState state = (WizardIndividualPopupState) initialPopupState;
            // NO_WIZARD ignores the mode states and returns the demo for the wizard's device.
            if(state.Mode == WizardIndividualModeEnum.NO_WIZARD)
                return GenerateDemo(state.Device);
            var config = new Models.Configurator.Config.Config(ModeEnum.INDIVIDUAL, state.Device);
            var primaryStates = GetUniqueStatesFrom(state.Device, state.primaryModeState, state.GetPrimaryAmountOfSegments());
            var secondaryStates = new List<State>();
            if (state.Mode == WizardIndividualModeEnum.TWO_MODES)
                secondaryStates = GetUniqueStatesFrom(state.Device, state.secondaryModeState, state.GetSecondaryAmountOfSegments());
            foreach (State primaryState in primaryStates)
            {
                // Starting at -1 when there is no secondary list gives exactly one pass with
                // splitState null. Otherwise every primary state is paired with every secondary
                // state, so 3 primary and 2 secondary give 6 states, each with primary stages
                // followed by secondary stages.
                for(int secondaryIndex = secondaryStates.Count == 0 ? -1 : 0; secondaryIndex < secondaryStates.Count; secondaryIndex++) { 
                State allocatedState = new State(config, config.GetNextFreePinCombination());
                // Numbering uses the count before insertion, so names run 1, 2, 3 in creation
                // order. Insert(0) places each new state first, leaving the first created state at
                // the end.
                allocatedState.Name = Properties.Resources.State_DefaultName + " " + (config.GetStates().Count + 1);
                allocatedState.GetStages().AddRange(primaryState.GetStages().ToArray());
                State splitState = secondaryStates.Count == 0 ? null : secondaryStates[secondaryIndex];
                if(splitState != null)
                allocatedState.GetStages().AddRange(splitState.GetStages().ToArray());
                config.GetStates().Insert(0, allocatedState);
            }
            }
            return config;
        }

        private List<State> GetUniqueStatesFrom(Device device, WizardIndividualModeState modeState, int amountOfSegments)
        {
            ConfigGenerator generator = GenerateSubwizardConfig(modeState, device, amountOfSegments).GetDeviceConfigGenerator();
            generator.IgnoreEmptyStates = true;
            generator.ShowAllStates = true;
            return GetUniqueStates(generator);
        }
        
        private List<State> GetUniqueStates(ConfigGenerator generator)
        {
            List<State> uniqueStates = new List<State>();
            List<string> stateStrings = new List<string>();
            foreach (var pinCombination in PinCombination.GetAll())
            {
                // Every combination from PinCombination.GetAll is rendered. The pin combination is
                // blanked to all false before Stringify and restored afterwards, so states that
                // differ only in their pins produce the same string.
                State state = generator.CreateStateFromPinCombination(pinCombination);
                PinCombination originalPinCombination = state.PinCombination;
                state.PinCombination = new PinCombination(false, false, false, false, false, false);
                string usedStateString = state.Stringify();
                state.PinCombination = originalPinCombination;
                // A state is dropped when its string is contained in any stored string, not only
                // when it is equal, so text that is a substring of an earlier one also counts as a
                // duplicate. The first state seen is kept.
                if (stateStrings.FirstOrDefault(text => text.Contains(usedStateString)) == null)
                { 
                    stateStrings.Add(usedStateString);
                    uniqueStates.Add(state);
                }
            }
            return uniqueStates;
        }

        private Models.Configurator.Config.Config GenerateSubwizardConfig(WizardIndividualModeState state, Device device, int amountOfSegments)
        {
            // Virtual device with only amountOfSegments segments, keeping variant, sound and
            // color, so the sub-config is laid out for its share of the real device.
            Device multiboardDevice = new Device(device.Variant, amountOfSegments, device.HasSound, device.GetColor());
            if (state.ModeEnum == ModeEnum.FILLING_LEVEL)
            {
                // The filling-level wizard state is changed in place to point at the virtual
                // device before delegating.
                state.fillingLevelPopupState.Device = multiboardDevice;
                FillingLevel fillingLevel = new FillingLevel();
                return fillingLevel.GenerateFromWizard(state.fillingLevelPopupState, multiboardDevice);
            }
            var colors = state.subwizardModeState.GetColors();
            Models.Configurator.Config.Config allocatedConfig = new Models.Configurator.Config.Config(state.ModeEnum, multiboardDevice);
            // Stage count is capped by the segment share. Colors are taken from the end of the
            // list backwards, so colors [a, b, c] with 3 stages give the order c, b, a.
            for (int stageNo = 0; stageNo < Math.Min(state.subwizardModeState.AmountOfStages,amountOfSegments); stageNo++)
            {
                Stage stage = new Stage(allocatedConfig.GetNextFreePinCombination());
                stage.GetColor().SetFrom(colors[colors.Count - 1 - stageNo]);
                allocatedConfig.GetStages().Add(stage);
            }
            return allocatedConfig;
        }

        /// <summary>
        /// Maximum stages for the primary mode, given the secondary mode's current segments and
        /// settings; the secondary counterpart swaps the roles.
        /// </summary>
        public int PredictPrimaryMaximumAmountOfStages(WizardIndividualPopupState popupState)
        {
            return PredictMaximumAmountOfStages(popupState.Device, popupState.Mode, popupState.GetSecondaryAmountOfSegments(), popupState.secondaryModeState, popupState.primaryModeState);
        }

        public int PredictSecondaryMaximumAmountOfStages(WizardIndividualPopupState popupState)
        {
            return PredictMaximumAmountOfStages(popupState.Device, popupState.Mode, popupState.GetPrimaryAmountOfSegments(), popupState.primaryModeState, popupState.secondaryModeState);
        }


       private int PredictMaximumAmountOfStages(Device device, WizardIndividualModeEnum mode, int existingModeAmountOfSegments, WizardIndividualModeState existingModeState, WizardIndividualModeState modeStateToAnalyse)
        {
            int maximumStagesOfMode = new Models.Configurator.Config.Config(modeStateToAnalyse.ModeEnum, device).GetMaximumStages(Config.STAGE_LIMIT);
            if (mode == WizardIndividualModeEnum.ONE_MODE)
                return maximumStagesOfMode;
            // Two modes: one stage fewer than the mode maximum, and no more than the segments the
            // other mode leaves free.
            maximumStagesOfMode = Math.Min(maximumStagesOfMode - 1,device.SegmentCount-existingModeAmountOfSegments);
            
            List<State> existingModeStates = GetUniqueStatesFrom(device, existingModeState,existingModeAmountOfSegments);
            // Raises the stage count from 1 and stops just before the product of unique states
            // first exceeds 64. For example, 4 existing states and 17 test states at count 5 give
            // 68, which returns 4. Each trial renders on a device with as many segments as stages.
            for (int amountOfStages = 1; amountOfStages <= maximumStagesOfMode; amountOfStages++)
            {
                WizardIndividualModeState testState = modeStateToAnalyse.Duplicate();
                testState.subwizardModeState.AmountOfStages = amountOfStages;
                testState.fillingLevelPopupState.AmountOfStages = amountOfStages;
                List<State> testModeStates = GetUniqueStatesFrom(device, testState, amountOfStages);
                if (existingModeStates.Count * testModeStates.Count > 64)
                    return amountOfStages - 1;
            }
            return maximumStagesOfMode;
        }
    }
}
