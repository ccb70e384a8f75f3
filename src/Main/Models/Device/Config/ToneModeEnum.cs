/*
 * Tone modes as fixed integer codes 0 to 6, where 0 means off.
 */
namespace IxviDor.Main.Models.Device.Config
{
    public enum ToneModeEnum
    {
        OFF = 0,
        PERMANENT = 1,
        PULSE = 2,
        RISING = 3,
        FALLING = 4,
        ALTERNATE = 5,
        SWEEP = 6
    }
}
