using IxviDor.Products.ESign.Models.Device.Config;
using System.Collections.Generic;

namespace IxviDor.Products.ESign.Models.Configurator.Config
{
    /// <summary>
    /// How the segments should be filled at 15-Segment-Devices
    /// </summary>
    public class SegmentAllocation
    {
        /// <summary>
        /// Returns all possible SegmentAllocation options
        /// </summary>
        public static List<SegmentAllocationEnum> GetAll()
        {
            // Callers receive the options in this order. GetName must have a case for each of
            // these four values.
            return new List<SegmentAllocationEnum>()
            {
                SegmentAllocationEnum.TOP_FILL,
                SegmentAllocationEnum.BOTTOM_FILL,
                SegmentAllocationEnum.TOP_DISABLED,
                SegmentAllocationEnum.BOTTOM_DISABLED,
            };
        }
        /// <summary>
        /// Returns the name of the given Enum/Id
        /// </summary>
        /// <returns>The Name of the Enum-Type</returns>
        public static string GetName(SegmentAllocationEnum segmentAllocationEnum)
        {
            // An enum value without a case here falls through and throws.
            switch (segmentAllocationEnum)
            {
                case SegmentAllocationEnum.TOP_FILL: return Properties.Resources.Device_SegmentAllocation_TopFill;
                case SegmentAllocationEnum.TOP_DISABLED: return Properties.Resources.Device_SegmentAllocation_TopDisabled;
                case SegmentAllocationEnum.BOTTOM_FILL: return Properties.Resources.Device_SegmentAllocation_BottomFill;
                case SegmentAllocationEnum.BOTTOM_DISABLED: return Properties.Resources.Device_SegmentAllocation_BottomDisabled;
            }
            throw new System.Exception("Missing implementation");
        }

    }
}
