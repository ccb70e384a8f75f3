/*
 * Sound choices, where 0 is off and codes 1 to 10 select the sound with the same number.
 */
namespace IxviDor.Products.Mc55Touch.Models.Device.Config
{
    public enum SoundEnum
    {
        OFF = 0,
        SOUND1 = 1,
        SOUND2 = 2,
        SOUND3 = 3,
        SOUND4 = 4,
        SOUND5 = 5,
        SOUND6 = 6,
        SOUND7 = 7,
        SOUND8 = 8,
        SOUND9 = 9,
        SOUND10 = 10
    }
}
