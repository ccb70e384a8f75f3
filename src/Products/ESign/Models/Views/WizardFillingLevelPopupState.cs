using IxviDor.Main.Models.Configurator.Config;
using IxviDor.Products.ESign.Models.Configurator.Config;
using IxviDor.Products.ESign.Models.Configurator.Devices;

namespace IxviDor.Products.ESign.Models.Views
{
    /// <summary>
    /// Defaults for a fresh fill-level wizard. ColorMode 0 is single colour, matching the order of
    /// the colour mode select.
    /// </summary>
    public class WizardFillingLevelPopupState
    {
        public Device Device;
        public int AmountOfStages;
        public int SegmentCount;
        public SegmentAllocationEnum SegmentAllocationEnum;
        public Color Color1;
        public Color Color2;
        public int ColorMode;

        public WizardFillingLevelPopupState()
        {
            Device = new ESL57GatewayDevice(RGBWDeviceVariant.Base, Color.FromWhite());
            AmountOfStages = 2;
            SegmentCount = 24;
            SegmentAllocationEnum = SegmentAllocation.RightToLeftFromTopLeft;
            Color1 = new Color(255, 255, 255);
            Color2 = new Color(255, 255, 255);
            ColorMode = 0;
        }

        /// <summary>
        /// This is a shallow copy. The Device object is shared with the original, and plain fields
        /// are copied.
        /// </summary>
        public WizardFillingLevelPopupState Duplicate()
        {
            return (WizardFillingLevelPopupState)MemberwiseClone();
        }
    }
}
