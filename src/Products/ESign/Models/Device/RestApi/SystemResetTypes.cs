/*
 * Holds the two string values that name a system reset target.
 */
namespace IxviDor.Products.ESign.Models.Device.RestApi
{
    public class SystemResetTypes
    {
        public const string TO_NORMAL = "app";
        public const string TO_BOOTLOADER_DRIVE = "uf2";
    }
}
