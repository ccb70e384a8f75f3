/*
 * Converts a configurator color and a brightness percentage into a device color. The channels are
 * first rescaled so they sum to 255 at brightness 100. They are then scaled linearly by
 * brightness, cut to 40 percent when power limitation is on, and truncated to int.
 */
using IxviDor.Main.Models.Configurator.Config;
using Device_Color = IxviDor.Products.ESign.Models.Device.Config.Color;

namespace IxviDor.Products.ESign.Models.Configurator.Config.DeviceConfigGenerator
{
    public class ColorGenerator
    {
        Color color;
        double brightness;
        bool isPowerLimitationActive;


        public ColorGenerator(Color color, double brightness, bool isPowerLimitationActive) {
            this.isPowerLimitationActive = isPowerLimitationActive;
            this.brightness = brightness;
            this.color = color;
        }

        public Device_Color Generate() {
            double combinedIntensities = color.GetRed() + color.GetGreen() + color.GetBlue();
            // Example: (255,255,255) sums to 765, so the multiplier is 1/3 and each channel
            // becomes 85 at brightness 100. At brightness 50 each channel becomes 42, or 17 under
            // power limitation. An all-zero color keeps multiplier 1 to avoid dividing by zero,
            // and its channels stay 0 anyway.
            double highestMultiplier = (combinedIntensities == 0 ? 1 : 255f / combinedIntensities);
            if (brightness == 0)
                return new Device_Color(0,0, 0);
            highestMultiplier = highestMultiplier / 100 * brightness;
            double powerLimitationMultiplier = (isPowerLimitationActive ? 0.4d : 1);
            return new Device_Color((int)(color.GetRed() * highestMultiplier * powerLimitationMultiplier),
                                    (int)(color.GetGreen() * highestMultiplier * powerLimitationMultiplier),
                                    (int)(color.GetBlue() * highestMultiplier * powerLimitationMultiplier));

        }
    }
}
