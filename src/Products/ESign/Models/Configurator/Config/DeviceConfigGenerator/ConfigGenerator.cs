/*
 * Base for turning a configurator config into a device config. Generate creates the empty device
 * config and asks the subclass for a configurator State for each pin combination it needs. It
 * expands each State's stages into colored segments, attaches sound, and then reverses or
 * de-animates the segments. The public flags must be set before Generate is called. ShowAllStates
 * and PinCombination choose between a single state for the default combination and one state for
 * each matching combination.
 */
using IxviDor.Main.Models.Configurator.Config;

namespace IxviDor.Products.ESign.Models.Configurator.Config.DeviceConfigGenerator
{
    public abstract class ConfigGenerator
    {
        protected Models.Configurator.Config.Config config;


        /// <summary>
        /// Passed to CreateStateFromPinCombination only on the per-combination path, where a null
        /// result drops that combination.
        /// </summary>
        public bool IgnoreEmptyStates { get; set; } = true;
        public bool ShowAllStates { get; set; } = false;

        // Wird dieser Wert auf TRUE gestellt, werden die zugrundeliegenden Farben alle gedimmt.
        public bool IsPowerLimitationActive = false;

        /// <summary>
        /// When set, Generate takes the per-combination path and keeps only combinations for which
        /// Compare returns true.
        /// </summary>
        public PinCombination PinCombination { get; set; }
        public bool AnimateLightEffects { get; set; } = true;
        public bool IsUpsideDown { get; set; } = false;

        protected ConfigGenerator(Models.Configurator.Config.Config config) {
            this.config = config;
        }

        //Erstellt das passende Config-Objekt. Vererbende Objekt müssen dieses Objekt nur noch befüllen.
        protected Models.Device.Config.Config Create() {
            // The last argument is true only when ShowAllStates and AnimateLightEffects are both
            // false. Upside-down is read from the configurator config here, whereas
            // ManipulateState reads this generator's own IsUpsideDown property.
            return new Models.Device.Config.Config(config.GetDevice().SegmentCount,
                config.GetDevice().HasSound,
                config.GetDevice().GetColor(),
                config.IsUpsideDown,
                !this.ShowAllStates && !AnimateLightEffects);
        }

        public Models.Device.Config.Config Generate()
        {
            Models.Device.Config.Config deviceConfig = Create();
            // Single-state path: only the combination from GetNonAnimatedPinCombination is built,
            // without passing IgnoreEmptyStates. ManipulateState then runs over the states after
            // they have been added.
            if (this.ShowAllStates == false && this.PinCombination == null) { 
                State state = CreateStateFromPinCombination(GetNonAnimatedPinCombination());
                if (state != null) {
                    Models.Device.Config.State deviceState = ToDeviceState(state);
                    deviceConfig.States.Add(deviceState);
                }
                foreach (Models.Device.Config.State ds in deviceConfig.States) {
                    ManipulateState(ds);
                }
                return deviceConfig;
            }
            // Per-combination path: each combination is built, converted and manipulated before
            // being added, in the order PinCombination.GetAll returns.
            foreach (PinCombination pinCombination in PinCombination.GetAll())
            {
                if (this.PinCombination == null || this.PinCombination.Compare(pinCombination)){
                    State state = CreateStateFromPinCombination(pinCombination, IgnoreEmptyStates);
                    if (state != null) { 
                        Models.Device.Config.State deviceState = ToDeviceState(state);
                        ManipulateState(deviceState);
                        deviceConfig.States.Add(deviceState);
                    }
                }
                
            }
            return deviceConfig;
        }



        public abstract State CreateStateFromPinCombination(PinCombination pinCombination, bool ignoreEmptyStates = false);

        /// <summary>
        /// Each stage contributes Span identical segments, so a stage with Span 3 adds three.
        /// Stages with effect OFF take the default white instead of their own color. The brightness
        /// byte is brightness/100*255 truncated, so 50 gives 127.
        /// </summary>
        private Models.Device.Config.State ToDeviceState(State state)
        {
            Models.Device.Config.State deviceState = new Models.Device.Config.State();

            foreach (Stage stage in state.GetStages())
            {
                for (int i = 0; i < stage.Span; i++)
                {
                    deviceState.Segments.Add(new Models.Device.Config.Segment(new ColorGenerator(stage.LightEffectEnum == Models.Device.Config.LightEffectEnum.OFF ? Color.GetDefaultWhite() : stage.GetColor(), stage.GetBrightness(), this.IsPowerLimitationActive).Generate(), stage.LightEffectEnum, (int)(stage.GetBrightness() / 100f * 255f)));
                }
            }
            // Sound is generated only when the state has a custom sound or its ident resolves to a
            // default sound.
            if(state.CustomSound != null || Sound.GetDefaultFromIdent(state.SoundIdent)!=null)
                deviceState.Sound = SoundGenerator.GetFrom(state).Generate();
            return deviceState;
        }

        private void ManipulateState(Models.Device.Config.State state)
        {
            // Upside-down mounting flips the segment order. When animation is off, every effect
            // except OFF becomes CONTINUOUS, so OFF segments keep their effect.
            if (this.IsUpsideDown)
                state.Segments.Reverse();
            if (AnimateLightEffects == false) {
                foreach (Models.Device.Config.Segment segment in state.Segments)
                {
                    if (segment.lightEffect != Models.Device.Config.LightEffectEnum.OFF)
                        segment.lightEffect = Models.Device.Config.LightEffectEnum.CONTINUOUS;
                }
            }
        }

        virtual protected PinCombination GetNonAnimatedPinCombination()
        {
            // Default combination for the single-state path: all six pins active.
            return new PinCombination(true, true, true, true, true, true);
        }

        /// <summary>
        /// Filler stage: white color but brightness 0, which ColorGenerator turns into (0,0,0).
        /// </summary>
        protected Stage GetEmptyStage()
        {
            Stage stage = new Stage(null);
            stage.GetColor().Set(255, 255, 255);
            stage.SetBrightness(0);
            return stage;
        }


    }
}
