using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace IxviDor.Main.Models.Configurator.Config
{
    /// <summary>
    /// The field names are the serialized keys, so renaming them breaks stored data.
    /// </summary>
    [DataContract]
    public class Color
    {
        [DataMember] private int red;

        [DataMember] private int blue;

        [DataMember] private int green;

        /// <summary>
        ///     Sets the color to the given rgb value.
        /// </summary>
        /// <param name="red"></param>
        /// <param name="green"></param>
        /// <param name="blue"></param>
        public Color(int red, int green, int blue)
        {
            Set(red, green, blue);
        }

        public Color Duplicate()
        {
            // A shallow copy is enough because the class holds only int fields.
            return (Color)MemberwiseClone();
        }

        /// <summary>
        ///     Sets the color to the given rgb value.
        /// </summary>
        /// <param name="red"></param>
        /// <param name="green"></param>
        /// <param name="blue"></param>
        public void Set(int red, int green, int blue)
        {
            // The smallest inverted channel equals 255 minus the largest channel.
            var invertRed = 255 - red;
            var invertGreen = 255 - green;
            var invertBlue = 255 - blue;
            var minRgb = Math.Min(invertRed, invertGreen);
            if (invertBlue < minRgb)
            {
                minRgb = invertBlue;
            }

            // All channels 0 (black) gives 255 here, and the color is stored as white (255, 255,
            // 255).
            if (minRgb == 255)
            {
                minRgb = 0;
                green = blue = red = 0xff;
            }

            // Scales the channels by 255 / largest, so the largest becomes 255 or just below after
            // truncation. For example, (179, 77, 0) becomes (255, 109, 0). Inputs above 255 make
            // minRgb negative, so they are stored unscaled.
            if (minRgb > 0)
            {
                red = (int)(255.0 / (255 - minRgb) * red);
                green = (int)(255.0 / (255 - minRgb) * green);
                blue = (int)(255.0 / (255 - minRgb) * blue);
            }

            this.red = red;
            this.blue = blue;
            this.green = green;
        }

        /// <summary>
        ///     Sets the color to the given color.
        /// </summary>
        /// <param name="color"></param>
        public void SetFrom(Color color)
        {
            // This goes through the same normalisation as Set.
            Set(color.red, color.green, color.blue);
        }

        /// <summary>
        ///     Gets the red value.
        /// </summary>
        public int GetRed()
        {
            return red;
        }

        /// <summary>
        ///     Gets the green value.
        /// </summary>
        public int GetGreen()
        {
            return green;
        }

        /// <summary>
        ///     Gets the blue value.
        /// </summary>
        public int GetBlue()
        {
            return blue;
        }

        /// <summary>
        ///     Return the predefined colors. Please do not modify the instances in the list.
        ///     Duplicate them if you required adjustable colors from that list.
        /// </summary>
        /// <returns></returns>
        public static List<Color> GetPredefined()
        {
            // Every call builds new instances.
            return new List<Color>
                { GetDefaultRed(), GetDefaultYellowOrange(), GetDefaultGreen(), GetDefaultWhite(), GetDefaultBlue(), GetDefaultCitron(), GetDefaultMagenta(), GetDefaultCyan() };
        }

        public static Color GetDefaultCitron()
        {
            return new Color(140, 125, 0);
        }

        public static Color GetDefaultMagenta()
        {
            return new Color(128, 0, 128);
        }

        public static Color GetDefaultCyan()
        {
            return new Color(0, 128, 128);
        }

        public static Color GetDefaultBlue()
        {
            return new Color(0, 0, 255);
        }

        public static Color GetDefaultGreen()
        {
            return new Color(0, 255, 0);
        }

        public static Color GetDefaultRed()
        {
            return new Color(255, 0, 0);
        }

        public static Color GetDefaultYellowOrange()
        {
            return new Color(179, 77, 0);
        }

        public static Color GetDefaultWhite()
        {
            // This is normalised to (255, 255, 255), because 85 * 3 = 255.
            return new Color(85, 85, 85);
        }

        /// <summary>
        /// Compares the stored, normalised channels.
        /// </summary>
        public bool Equals(Color color)
        {
            return GetRed() == color.GetRed() && GetGreen() == color.GetGreen() && GetBlue() == color.GetBlue();
        }
    }
}
