using IxviDor.Main.Models.Configurator.Config;
using DeviceConfig = IxviDor.Products.Mc55Touch.Models.Device.Config;

namespace IxviDor.Products.Mc55Touch.Models.Configurator.Config.DeviceConfigGenerator
{
    /// <summary>
    /// Builds the device colour from a configured colour. It applies the optional fixed colour
    /// correction, brightness scaling and the optional power limit.
    /// </summary>
    public class ColorGenerator(
        Color color,
        double brightness,
        bool isPowerLimitationActive,
        bool enableColorCorrection
    )
    {
        /// <summary>
        /// Generates the device color from the general <see cref="Color"/> class with lightness reduction if power limitation is active.
        /// </summary>
        public DeviceConfig.Color Generate()
        {
            Color colorCorrected = GetColorCorrected();

            int red = colorCorrected.GetRed();
            int green = colorCorrected.GetGreen();
            int blue = colorCorrected.GetBlue();

            /*
             * Farbe muss auf einen Wert normalisiert werden, so dass der geringste Farbwert durch einen Faktor
             * die neue Normalisierung erhairtet, damit nicht mehr als 20 Watt Leistung auf dem 12 Volt Signal
             * erzeugt wird. 12V * 255 * 4 * 16 darf also die 20W in Summe nicht überschreiten.
             *
             * 255 = 1W | Verhalten LED
             * 150 = 0.6W/Farbe | Verhalten LED
             * 136 = 0.533 W/Farbe | 35/66*255
             * 127 = 0.5 W/Farbe | --
             * 80 = 0.31 | 14/44*200
             * */
            double sum = red + green + blue;

            // The channels are scaled so that their sum is 204 at full brightness. Corrected white
            // (130, 120, 70) sums to 320, giving 204 / 320 = 0.6375. Black sums to 0 and keeps
            // factor 1, which avoids a division by zero.
            double reductionFactor = sum == 0 ? 1 : 204 / sum;

            // Zero brightness always gives black, whatever colour was chosen.
            if (brightness == 0)
            {
                return new DeviceConfig.Color(0, 0, 0);
            }

            // Brightness is treated as a percentage. At 50, white becomes 0.6375 / 100 * 50 =
            // 0.31875, so red 130 becomes 41.4.
            reductionFactor = reductionFactor / 100 * brightness;

            // The power limit cuts every channel to 40 % of its scaled value.
            double powerLimitationActive = isPowerLimitationActive ? 0.4 : 1;

            // The int casts truncate, so 41.4 becomes 41 and the channel sum can fall slightly
            // below the target.
            return new DeviceConfig.Color(
                (int) (red * reductionFactor * powerLimitationActive),
                (int) (green * reductionFactor * powerLimitationActive),
                (int) (blue * reductionFactor * powerLimitationActive)
            );
        }

        /// <summary>
        /// Only exact matches with the default palette colours are replaced by fixed device values.
        /// Any other colour passes through unchanged.
        /// </summary>
        private Color GetColorCorrected()
        {
            if (!enableColorCorrection)
            {
                return color;
            }

            if (color.Equals(Color.GetDefaultWhite()))
            {
                return new Color(130, 120, 70);
            }

            if (color.Equals(Color.GetDefaultGreen()))
            {
                return new Color(0, 110, 0);
            }

            if (color.Equals(Color.GetDefaultRed()))
            {
                return new Color(180, 0, 0);
            }

            if (color.Equals(Color.GetDefaultYellowOrange()))
            {
                return new Color(220, 89, 0);
            }

            if (color.Equals(Color.GetDefaultBlue()))
            {
                return new Color(0, 0, 180);
            }

            if (color.Equals(Color.GetDefaultCyan()))
            {
                return new Color(0, 110, 68);
            }

            if (color.Equals(Color.GetDefaultMagenta()))
            {
                return new Color(120, 0, 105);
            }

            if (color.Equals(Color.GetDefaultCitron()))
            {
                return new Color(140, 125, 0);
            }

            return color;
        }
    }
}
