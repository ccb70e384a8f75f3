namespace IxviDor.Products.Mc55Touch.Models.Device.Config
{
    // Between 0 and 9 the flashing or threshold modes.
    // 10 and 49 for area modes
    // 50 to 89 is used for "blinking" which means constantly changing between on and off state.
    // 50 for 1Hz, 51 for 2Hz, 52 for 3Hz
    // 90 to 129 is used for "flashing" which means the flashing mode ... x times and is off.
    // 90 for 1x, 91 for 2x, 92 for 3x
    // Status light effect Enum
    public enum LightEffectEnum
    {
        OFF = 0,
        CONTINUOUS = 10,
        BLINK_1_HZ = 50,
        BLINK_2_HZ = 51,
        BLINK_3_HZ = 52,
        FLASH_1_X = 90,
        FLASH_2_X = 91,
        FLASH_3_X = 92,
        /// <summary>
        /// Unlike the other LightEffectEnum, this one has PULSE = 100 and no ROTATE. 100 lies
        /// inside the 90 to 129 range described above.
        /// </summary>
        PULSE = 100
    }
}
