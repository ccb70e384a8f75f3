/*
 * Builds the display state for the signal-tower mode, which divides the device's segments among
 * the visible stages and lights those whose pin is active in the combination. Stages that are OFF
 * but carry a sound are left out of the layout, yet any stage whose pin is active can still supply
 * the sound. Inactive visible stages keep their place as empty spacers, and leftover segments
 * become a trailing empty stage.
 */
using System.Collections.Generic;
using IxviDor.Main.Models.Device.Config;
using LightEffectEnum = IxviDor.Products.ESign.Models.Device.Config.LightEffectEnum;

namespace IxviDor.Products.ESign.Models.Configurator.Config.DeviceConfigGenerator
{
    public class ConfigModeSignalTowerGenerator : ConfigGenerator
    {
        public ConfigModeSignalTowerGenerator(Config config) : base(config)
        {
        }

        public override State CreateStateFromPinCombination(PinCombination pinCombination, bool ignoreEmptyStates = false)
        {
            bool containsStates = false;

            var soundCarriers = new List<Stage>();

            var activeStages = new List<Stage>();
            foreach (var stage in config.GetStages())
            {
                // Sound candidates are picked by pin alone, whether or not the stage is laid out.
                if (pinCombination.IsActive(stage.PinCombination.GetActiveNumber()))
                {
                    soundCarriers.Add(stage);
                }

                // The only stages excluded here are OFF stages that have a sound.
                if (stage.LightEffectEnum != LightEffectEnum.OFF || (stage.LightEffectEnum == LightEffectEnum.OFF && stage.SoundIdent == null))
                {
                    activeStages.Add(stage);
                }
            }

            // If every stage is such a sound-only OFF stage, all stages are laid out instead.
            if (activeStages.Count == 0)
            {
                activeStages = config.GetStages();
            }

            var activeState = new State(config, pinCombination);
            for (int currentStageIndex = 0; currentStageIndex < activeStages.Count; currentStageIndex++)
            {
                var activeStage = activeStages[currentStageIndex];

                var segmentsPerStage = (double) config.GetDevice().SegmentCount / activeStages.Count;

                // Boundaries are floored from the exact share, so the rounding remainder lands on
                // the last stages: 10 segments over 3 stages gives 3.33 per stage, boundaries
                // 0,3,6,10 and spans 3,3,4.
                var currentStageStartSegmentRounded = (int) System.Math.Floor(segmentsPerStage * currentStageIndex);
                var currentStageEndSegmentRounded = (int) System.Math.Floor(segmentsPerStage * (currentStageIndex + 1));

                // With fewer segments than stages some stages get no segment and are skipped
                // entirely; for example, 2 segments over 3 stages gives boundaries 0,0,1,2, so
                // stage 0 is dropped.
                if (currentStageStartSegmentRounded == currentStageEndSegmentRounded)
                {
                    continue;
                }

                // Inactive stages still take up their span as an empty stage, so the active stages
                // keep their positions.
                if (!pinCombination.IsActive(activeStage.PinCombination.GetActiveNumber()))
                {
                    var emptyStage = GetEmptyStage();
                    activeState.GetStages().Add(emptyStage);
                    emptyStage.Span = currentStageEndSegmentRounded - currentStageStartSegmentRounded; 
                    continue;
                }

                containsStates = true;
                
                var dummyActiveStage = activeStage.Duplicate();
                activeState.GetStages().Add(dummyActiveStage);
                dummyActiveStage.Span = currentStageEndSegmentRounded - currentStageStartSegmentRounded;
            }

            var invalidSegmentCount = config.GetDevice().SegmentCount - activeState.CountStagesSegments();
            if (invalidSegmentCount > 0)
            {
                var overflowStage = GetEmptyStage();
                overflowStage.Span = invalidSegmentCount;
                activeState.GetStages().Add(overflowStage);
            }

            // Sound is applied after the layout, from each active-pin stage that has a sound, in
            // stage order.
            foreach (var soundCarrier in soundCarriers)
            {
                if (soundCarrier.SoundIdent != null)
                {
                    activeState.SetSoundFrom(soundCarrier);
                }
            }

            // containsStates is set only for laid-out active stages, so a combination that
            // activates only a sound-only stage returns null here even though its sound was
            // applied.
            if (ignoreEmptyStates && !containsStates)
            {
                return null;
            }

            return activeState;
        }
    }
}
