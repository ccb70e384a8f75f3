/*
 * Holds the state of the individual-mode wizard popup: a selected device, a primary and a
 * secondary mode state, and how many segments go to the secondary part. Setting Device or
 * SecondaryAmountOfSegments keeps the numbers consistent. The secondary count is capped at one
 * less than the device's segment count, and the secondary stage counts shrink to fit. The Get
 * methods then split the segments, giving all of them to the primary part unless Mode is
 * TWO_MODES.
 */
using System;
using IxviDor.Main.Models.Configurator.Config;
using IxviDor.Products.ESign.Models.Configurator.Config;
using IxviDor.Products.ESign.ViewModels.Sections;

namespace IxviDor.Products.ESign.Models.Views
{
    using Device = IxviDor.Products.ESign.Models.Configurator.Config.Device;

    public class WizardIndividualPopupState : WizardPopupStateInterface
    {
        private Device device;
        /// <summary>
        /// Starts at 3 and is capped as soon as the constructor assigns Device.
        /// </summary>
        private int secondaryAmountOfSegments = 3;

        public WizardIndividualModeState primaryModeState = new WizardIndividualModeState();
        public WizardIndividualModeState secondaryModeState = new WizardIndividualModeState();

        public Device Device
        {
            get { return device; }
            // The setter re-applies the cap for the new device through the property setter. With a
            // count of 3, a 4-segment device keeps min(3, 3) = 3 and a 3-segment device lowers it
            // to 2.
            set
            {
                device = value;
                this.SecondaryAmountOfSegments = Math.Min(SecondaryAmountOfSegments, GetSecondaryAmountOfSegmentsMaximum());
            }
        }

        public int SecondaryAmountOfSegments
        {
            get { return secondaryAmountOfSegments; }
            set
            {
                secondaryAmountOfSegments = value;
                // Only an upper bound is applied: with 9 segments, 10 becomes min(10, 8) = 8.
                // device must already be set, since the maximum reads its segment count.
                secondaryAmountOfSegments = Math.Min(secondaryAmountOfSegments, GetSecondaryAmountOfSegmentsMaximum());

                // Stage counts in both secondary sub-states are lowered, never raised. With 2
                // segments, a sub-state at 3 stages drops to 2, while one at 1 stays 1.
                secondaryModeState.subwizardModeState.AmountOfStages = Math.Min(secondaryAmountOfSegments, secondaryModeState.subwizardModeState.AmountOfStages);
                secondaryModeState.fillingLevelPopupState.AmountOfStages = Math.Min(secondaryAmountOfSegments, secondaryModeState.fillingLevelPopupState.AmountOfStages);
            }
        }
        public WizardIndividualModeEnum Mode { get; set; }
        public int ConfigIndex { get; set; }

        /// <summary>
        /// By default, the primary state is FILLING_LEVEL with Color1 green, Color2 red and a
        /// 3-stage green configure state. The secondary state is SIGNAL_TOWER with Color1 red,
        /// Color2 green and a 1-stage red configure state.
        /// </summary>
        public WizardIndividualPopupState()
        {
            primaryModeState.ModeEnum = ModeEnum.FILLING_LEVEL;
            primaryModeState.subwizardModeState = new SubwizardConfigureModeState(3, Color.GetDefaultGreen());
            primaryModeState.fillingLevelPopupState.Color1 = Color.GetDefaultGreen();
            primaryModeState.fillingLevelPopupState.Color2 = Color.GetDefaultRed();

            secondaryModeState.ModeEnum = ModeEnum.SIGNAL_TOWER;
            secondaryModeState.subwizardModeState = new SubwizardConfigureModeState(1, Color.GetDefaultRed());
            secondaryModeState.fillingLevelPopupState.Color1 = Color.GetDefaultRed();
            secondaryModeState.fillingLevelPopupState.Color2 = Color.GetDefaultGreen();

            // The device is assigned last because the Device setter runs the
            // SecondaryAmountOfSegments setter, which reads secondaryModeState.subwizardModeState;
            // assigning it earlier would meet a null sub-state.
            DeviceSelector deviceSelector = new DeviceSelector(DeviceVariantEnum.NINE_SEGMENTS);
            Device = deviceSelector.GetSelected();
        }

        /// <summary>
        /// Leaves at least one segment for the primary part: a 9-segment device allows at most 8
        /// secondary segments.
        /// </summary>
        public int GetSecondaryAmountOfSegmentsMaximum()
        {
            return device.SegmentCount - 1;
        }

        /// <summary>
        /// In TWO_MODES the primary part gets what the secondary leaves, so 9 segments with 3
        /// secondary gives 6. In any other mode it gets every segment.
        /// </summary>
        public int GetPrimaryAmountOfSegments()
        {
            if (Mode == WizardIndividualModeEnum.TWO_MODES)
            {
                return Device.SegmentCount - SecondaryAmountOfSegments;
            }
            return Device.SegmentCount;
        }

        /// <summary>
        /// Outside TWO_MODES the stored count is kept but reported as 0, so this and
        /// GetPrimaryAmountOfSegments always sum to the device's segment count.
        /// </summary>
        public int GetSecondaryAmountOfSegments()
        {
            if (Mode == WizardIndividualModeEnum.TWO_MODES)
            {
                return SecondaryAmountOfSegments;
            }
            return 0;
        }

        /// <summary>
        /// The copy shares the device reference and copies Mode, ConfigIndex and the stored count
        /// by value, while both mode states are replaced with their own Duplicate results.
        /// </summary>
        public WizardIndividualPopupState Duplicate()
        {
            WizardIndividualPopupState duplicated = (WizardIndividualPopupState)this.MemberwiseClone();
            duplicated.primaryModeState = this.primaryModeState.Duplicate();
            duplicated.secondaryModeState = this.secondaryModeState.Duplicate();
            return duplicated;
        }
    }
}
