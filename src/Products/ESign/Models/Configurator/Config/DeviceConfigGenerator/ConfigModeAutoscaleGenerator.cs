/*
 * Builds an autoscale state for one pin combination. The stages active under that combination that
 * have an effect other than OFF share the device's segments as evenly as possible, in list order,
 * with the extra segments going to the last stages. Any leftover segments are filled with a dark
 * stage. The state's sound is taken from the active stages that have a sound ident.
 */
using IxviDor.Main.Models.Configurator.Config;

namespace IxviDor.Products.ESign.Models.Configurator.Config.DeviceConfigGenerator
{
    public class ConfigModeAutoscaleGenerator : ConfigGenerator
    {

        public ConfigModeAutoscaleGenerator(Models.Configurator.Config.Config config) : base(config)
        {    
        }


        public override State CreateStateFromPinCombination(PinCombination pinCombination, bool ignoreEmptyStates = false)
        {
            bool atLeastOneStageVisible = false;
            List<Stage> activeStages = new List<Stage>();
            List<Stage> stagesWithoutOffEffect = new List<Stage>();
            // A stage is active when the combination has its stage's active pin number set; OFF
            // stages are active but do not take segments.
            foreach (Stage stage in config.GetStages())
            {
                if (pinCombination.IsActive(stage.PinCombination.GetActiveNumber()))
                {
                    activeStages.Add(stage);
                    if (stage.LightEffectEnum != Models.Device.Config.LightEffectEnum.OFF)
                        stagesWithoutOffEffect.Add(stage);
                }
            }
            // If no active stage has a visible effect, segments are divided over all configured
            // stages instead. Only the active ones among them, which may be OFF stages, are then
            // placed.
            if (stagesWithoutOffEffect.Count == 0)
                stagesWithoutOffEffect = config.GetStages();
            int amountOfActiveStages = Math.Max(1, stagesWithoutOffEffect.Count);
            // Example, 10 segments and 3 stages: segmentsPerStage 3, rest 1, so indexForFirstWrite
            // is 2 and segmentsForLastStage is 3+1-1*(3-3)=4, giving spans 3, 3, 4. With 4 stages
            // the spans are 2, 2, 3, 3.
            int segmentsPerStage = (int)Math.Floor((double)config.GetDevice().SegmentCount / amountOfActiveStages);
            int rest = config.GetDevice().SegmentCount - (segmentsPerStage * amountOfActiveStages);
            int multiplyFirstWrites = 0;
            int indexForFirstWrite = 0;
            // With more stages than segments, segmentsPerStage is 0 and no extra is spread. For 2
            // segments and 3 stages the first two get 0 and are skipped, and the last stage takes
            // both segments.
            if (segmentsPerStage > 0 && ((float)rest / (float)segmentsPerStage) > 0f)
            {
                multiplyFirstWrites = 1;
                indexForFirstWrite = amountOfActiveStages - rest;
            }
            int segmentsForLastStage = segmentsPerStage + rest - (multiplyFirstWrites * (amountOfActiveStages - (indexForFirstWrite + 1)));

            State state = new State(config, pinCombination);
            for (int i = 0; i < stagesWithoutOffEffect.Count; i++)
            {
                Stage assignment = stagesWithoutOffEffect[i];
                int assignmentSegments = segmentsPerStage;
                if (i >= indexForFirstWrite)
                    assignmentSegments = segmentsPerStage + multiplyFirstWrites;
                if (i == stagesWithoutOffEffect.Count - 1 )
                    assignmentSegments = segmentsForLastStage;
                if (assignmentSegments == 0) continue;
                // Only true for stages of the combination; in the fallback case inactive stages
                // are skipped and their share is left to the filler below.
                if(pinCombination.IsActive(assignment.PinCombination.GetActiveNumber()))
                {
                    atLeastOneStageVisible = true;
                    Stage stage = assignment.Duplicate();
                    state.GetStages().Add(stage);
                    stage.Span = assignmentSegments;
                }
            }
            // Fills the segments not covered by placed stages, for example those of skipped
            // stages, with the dark filler from GetEmptyStage.
            int amountOfSegmentsToBeFilled = config.GetDevice().SegmentCount - state.CountStagesSegments();
            if(amountOfSegmentsToBeFilled > 0)
            {
                Stage stage = GetEmptyStage();
                stage.Span = amountOfSegmentsToBeFilled;
                state.GetStages().Add(stage);
            }
            // SetSoundFrom is called for every active stage with a sound ident, in list order,
            // including OFF stages.
            foreach (Stage assignment in activeStages)
            {
                if (assignment.SoundIdent != null)
                {
                    state.SetSoundFrom(assignment);
                }
            }
            // With ignoreEmptyStates, a combination that placed no stage yields null, and Generate
            // then drops it.
            if(ignoreEmptyStates && atLeastOneStageVisible == false) return null;
            return state;
        }

    }
}
