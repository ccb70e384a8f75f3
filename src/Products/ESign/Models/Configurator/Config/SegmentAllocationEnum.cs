/*
 * Segment allocation codes 0 to 3: fill or disable from top or bottom.
 */
namespace IxviDor.Products.ESign.Models.Configurator.Config
{
    public enum SegmentAllocationEnum
    {
        TOP_FILL = 0,
        BOTTOM_FILL = 1,
        TOP_DISABLED = 2,
        BOTTOM_DISABLED = 3
    }
}
