/*
 * Builds the display state for the filling-level mode, where the device's segments are split
 * evenly across the configured stages in order. For a pin combination, the state keeps a leading
 * empty stage and every stage up to and including the first matching stage, plus any later
 * matching stages, each sized to its share of segments. Non-matching stages after the first match
 * are left out, and the uncovered segments are filled by one trailing empty stage. The segment
 * allocation setting decides where the leftover segments from uneven division go.
 */
using System.Collections.Generic;
using IxviDor.Main.Models.Device.Config;

namespace IxviDor.Products.ESign.Models.Configurator.Config.DeviceConfigGenerator
{
    public class ConfigModeFillingLevelGenerator : ConfigGenerator
    {
        public ConfigModeFillingLevelGenerator(Config config) : base(config)
        {
        }

        /// <summary>
        /// Uses the last stage's pin combination. With no stages it falls back to the default, which
        /// gives a state made only of padding.
        /// </summary>
        protected override PinCombination GetNonAnimatedPinCombination()
        {
            if (config.GetStages().Count == 0)
            {
                return base.GetNonAnimatedPinCombination();
            }
            return config.GetStages()[config.GetStages().Count - 1].PinCombination;
        }

        public override State CreateStateFromPinCombination(PinCombination pinCombination, bool ignoreEmptyStates = false)
        {
            var containsStates = false;

            var activeState = new State(config, pinCombination);
            var difference = new State(config.Duplicate(), pinCombination);

            // Example: 10 segments and 3 stages give 3 segments per stage and 1 overflow segment.
            var segmentsPerStage = (int) System.Math.Floor((double) config.GetDevice().SegmentCount / config.GetStages().Count);
            var overflowSegments = config.GetDevice().SegmentCount - segmentsPerStage * config.GetStages().Count;

            int segmentsDistributedToTopStart = 0;
            int segmentsDistributedToTopEnd = 0;

            // BOTTOM_FILL gives the extra segment to the first stages (indexes below
            // overflowSegments) and TOP_FILL to the last ones, so 10 segments over 3 stages give
            // spans 4,3,3 or 3,3,4. Any other setting gives no stage an extra segment.
            if (config.SegmentAllocationEnum == SegmentAllocationEnum.BOTTOM_FILL)
            {
                segmentsDistributedToTopStart = 0;
                segmentsDistributedToTopEnd = overflowSegments;
            }

            if (config.SegmentAllocationEnum == SegmentAllocationEnum.TOP_FILL)
            {
                segmentsDistributedToTopStart = config.GetStages().Count - overflowSegments;
                segmentsDistributedToTopEnd = config.GetStages().Count;
            }

            // Under BOTTOM_DISABLED the overflow becomes the span of the leading empty stage
            // instead, for example 1 followed by stages of 3,3,3.
            var offsetOverflowSegments = config.SegmentAllocationEnum == SegmentAllocationEnum.BOTTOM_DISABLED ? overflowSegments : 0;

            for (int i = 0; i < config.GetStages().Count; i++)
            {
                var stage = config.GetStages()[i];

                if (i == 0)
                {
                    // The leading empty stage is added once, before the first stage, with a span
                    // of 0 unless BOTTOM_DISABLED applies.
                    var emptyStage = GetEmptyStage();
                    difference.GetStages().Add(emptyStage);
                    emptyStage.Span = offsetOverflowSegments;
                }

                var currentSegment = segmentsPerStage;
                if (i >= segmentsDistributedToTopStart && i < segmentsDistributedToTopEnd)
                {
                    currentSegment++;
                }

                // Non-matching stages go only into difference, so when the first match is reached,
                // difference holds the leading empty stage and every stage before it.
                if (!pinCombination.Compare(stage.PinCombination))
                {
                    var dummyStage = stage.Duplicate();
                    difference.GetStages().Add(dummyStage);
                    dummyStage.Span = currentSegment;
                    continue;
                }

                // On the first match the collected prefix is copied in so the matching stage keeps
                // its position; later matches skip this because activeState is no longer empty.
                if (activeState.GetStages().Count == 0)
                {
                    activeState.GetStages().AddRange(difference.GetStages());
                }

                containsStates = true;

                var activeDummyStage = stage.Duplicate();
                activeState.GetStages().Add(activeDummyStage);
                activeDummyStage.Span = currentSegment;

                // Each matching stage that has a sound passes it to the state, in stage order.
                if (stage.SoundIdent != null)
                {
                    activeState.SetSoundFrom(stage);
                }
            }

            // Example with 10 segments, BOTTOM_FILL and only stage 1 matching: the stages cover
            // 0+4+3 = 7 segments, so a trailing empty stage of 3 is appended.
            var invalidSegmentCount = config.GetDevice().SegmentCount - activeState.CountStagesSegments();
            if (invalidSegmentCount > 0)
            {
                var overflowStage = GetEmptyStage();
                overflowStage.Span = invalidSegmentCount;
                activeState.GetStages().Add(overflowStage);
            }

            // With ignoreEmptyStates set, a combination that matches no stage yields null instead
            // of an all-empty state.
            if (ignoreEmptyStates && !containsStates)
            {
                return null;
            }

            return activeState;
        }
    }
}
