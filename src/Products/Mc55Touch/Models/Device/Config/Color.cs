/*
 * Immutable red, green and blue values that McState copies into r, g and b; no range is enforced.
 */
namespace IxviDor.Products.Mc55Touch.Models.Device.Config
{
    public class Color
    {
        public int Red { get; }
        public int Green { get; }
        public int Blue { get; }

        public Color(int red, int green, int blue)
        {
            Red = red;
            Green = green;
            Blue = blue;
        }
    }
}
