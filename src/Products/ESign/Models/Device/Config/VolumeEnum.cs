/*
 * Volume codes that do not rise in name order: MEDIUM1 is 10, MEDIUM0 is 25, HIGH1 is 15 and HIGH0
 * is 50.
 */
namespace IxviDor.Products.ESign.Models.Device.Config
{
    public enum VolumeEnum
    {
        OFF = 0,
        LOW = 5,
        MEDIUM0 = 25,
        MEDIUM1 = 10,
        HIGH0 = 50,
        HIGH1 = 15,
        VERY_HIGH = 255
    }
}
