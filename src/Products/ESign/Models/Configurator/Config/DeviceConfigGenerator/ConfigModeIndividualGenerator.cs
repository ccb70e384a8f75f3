/*
 * Builds the display state for the individual mode, where a pin combination maps to configured
 * items that are themselves states. The generated state copies the stages of the first matching
 * item and takes sound settings from every matching item that has one. With no match it is either
 * null or a single empty stage spanning the whole device, depending on ignoreEmptyStates.
 */
using System.Linq;

namespace IxviDor.Products.ESign.Models.Configurator.Config.DeviceConfigGenerator
{
    public class ConfigModeIndividualGenerator : ConfigGenerator
    {
        public ConfigModeIndividualGenerator(Config config) : base(config)
        {
        }

        protected override PinCombination GetNonAnimatedPinCombination()
        {
            return PinCombination;
        }

        public override State CreateStateFromPinCombination(PinCombination pinCombination, bool ignoreEmptyStates = false)
        {
            // A null combination always yields null, whatever ignoreEmptyStates is.
            if (pinCombination == null)
            {
                return null;
            }
            
            var activeState = new State(config, pinCombination);
            var itemInterfaces = config.GetItemsFromPinCombination(pinCombination).Select(x => (State) x);
            var states = itemInterfaces.ToList();
            if (states.Count == 0)
            {
                if (ignoreEmptyStates)
                {
                    return null;
                }

                var emptyStage = GetEmptyStage();
                emptyStage.Span = config.GetDevice().SegmentCount;
                activeState.GetStages().Add(emptyStage);
                return activeState;
            }

            // Only the first matching item's stages are used; the other matching items contribute
            // at most their sound.
            foreach (var thisStage in states[0].GetStages())
            {
                activeState.GetStages().Add(thisStage.Duplicate());
            }
            
            foreach (var itemState in states)
            {
                if (itemState.SoundIdent != null)
                {
                    activeState.SetSoundFrom(itemState);
                }
            }

            return activeState;
        }
    }
}
