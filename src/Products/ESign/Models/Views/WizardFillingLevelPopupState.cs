/*
 * Holds the filling-level popup settings: device, stage count, allocation of leftover segments,
 * and two colors with a mode. The constructor starts from the nine-segment device variant and sets
 * one stage per segment. GetColors turns the mode and colors into the per-stage color list.
 * Duplicate gives a copy whose two colors are independent of the original.
 */
using System.Collections.Generic;
using IxviDor.Main.Models.Configurator.Config;
using IxviDor.Products.ESign.Models.Configurator.Config;
using IxviDor.Products.ESign.ViewModels.Sections;

namespace IxviDor.Products.ESign.Models.Views
{
    using Device = IxviDor.Products.ESign.Models.Configurator.Config.Device;

    public class WizardFillingLevelPopupState : WizardPopupStateInterface
    {
        /// <summary>
        /// These values double as indexes into the color-mode select in WizardFillingLevel, where
        /// option 0 is single and option 1 is gradient.
        /// </summary>
        public const int COLOR_MODE_DEFAULT = 0;
        public const int COLOR_MODE_GRADIENT = 1;

        public Color Color2 { get; set; }
        public Color Color1 { get; set; }
        public SegmentAllocationEnum SegmentAllocationEnum { get; set; }
        public int AmountOfStages { get; set; }

        public Device Device { get; set; }

        public int ColorMode { get; set; }

        public WizardFillingLevelPopupState()
        {
            DeviceSelector deviceSelector = new DeviceSelector(DeviceVariantEnum.NINE_SEGMENTS);
            Device = deviceSelector.GetSelected();
            AmountOfStages = Device.SegmentCount;
            SegmentAllocationEnum = SegmentAllocationEnum.TOP_FILL;
            Color1 = new Color(0, 255, 0);
            Color2 = new Color(255, 0, 0);

            ColorMode = COLOR_MODE_DEFAULT;
        }

        public WizardFillingLevelPopupState Duplicate()
        {
            // MemberwiseClone shares Device with the original. Only the two colors are copied
            // below, because the editor changes them in place with Set.
            WizardFillingLevelPopupState duplicated = (WizardFillingLevelPopupState) this.MemberwiseClone();

            duplicated.Color1 = this.Color1.Duplicate();
            duplicated.Color2 = this.Color2.Duplicate();

            return duplicated;
        }

        public List<Color> GetColors()
        {
            List<Color> list = new List<Color>();

            // Single mode returns one entry, the Color1 instance itself, whatever AmountOfStages
            // is.
            if (ColorMode == COLOR_MODE_DEFAULT)
            {
                list.Add(Color1);
                return list;
            }

            // Each channel steps linearly from Color1 toward Color2, and the int cast truncates.
            // With (0,255,0) to (255,0,0) over 3 stages this gives (0,255,0), (85,170,0),
            // (170,85,0). Color2 itself is never reached.
            for (int stage = 0; stage < AmountOfStages; stage++)
            {
                list.Add(new Color(
                    Color1.GetRed() + (int)(((0.0 + Color2.GetRed() - Color1.GetRed()) / AmountOfStages) * stage),
                    Color1.GetGreen() + (int)(((0.0 + Color2.GetGreen() - Color1.GetGreen()) / AmountOfStages) * stage),
                    Color1.GetBlue() + (int)(((0.0 + Color2.GetBlue() - Color1.GetBlue()) / AmountOfStages) * stage)
                    ));
            }

            // After the reverse, the entry nearest Color2 comes first and Color1 comes last.
            list.Reverse();

            return list;
        }
    }
}
