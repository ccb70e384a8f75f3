/*
 * Holds a fixed red, green and blue triple, which Segment copies into its serialized fields.
 */
namespace IxviDor.Products.ESign.Models.Device.Config
{
    public class Color
    {
        public int Red { get; } = 0;
        public int Green { get; } = 0;
        public int Blue { get; } = 0;

        public Color(int red, int green, int blue)
        {
            Red = red;
            Green = green;
            Blue = blue;
        }
    }
}
