/*
 * Output modes off, on and pulse as codes 0 to 2.
 */
namespace IxviDor.Products.Mc55Touch.Models.Device.Config
{
    public enum OutputModeEnum
    {
        OFF = 0,
        ON = 1,
        PULSE = 2
    }
}
