/*
 * Supplies the light-effect choices for the configurator. GetIds fixes their order and GetString
 * turns one value into its localized label. GetStrings combines the two, so label i belongs to
 * GetIds()[i].
 */
using System.Collections.Generic;

namespace IxviDor.Products.ESign.Models.Configurator.Config
{
    public class LightEffect
    {
        public static string? GetString(IxviDor.Products.ESign.Models.Device.Config.LightEffectEnum lightEffectEnum)
        {
            // Every value listed by GetIds has a case here; any other enum value maps to null.
            switch (lightEffectEnum)
            {
                case IxviDor.Products.ESign.Models.Device.Config.LightEffectEnum.OFF:
                    return Properties.Resources.LightEffect_Off;
                case IxviDor.Products.ESign.Models.Device.Config.LightEffectEnum.FLASH_1_X:
                    return Properties.Resources.LightEffect_Flash_1x;
                case IxviDor.Products.ESign.Models.Device.Config.LightEffectEnum.FLASH_2_X:
                    return Properties.Resources.LightEffect_Flash_2x;
                case IxviDor.Products.ESign.Models.Device.Config.LightEffectEnum.FLASH_3_X:
                    return Properties.Resources.LightEffect_Flash_3x;
                case IxviDor.Products.ESign.Models.Device.Config.LightEffectEnum.ROTATE:
                    return Properties.Resources.LightEffect_Rotate;
                case IxviDor.Products.ESign.Models.Device.Config.LightEffectEnum.BLINK_1_HZ:
                    return Properties.Resources.LightEffect_Blink_1hz;
                case IxviDor.Products.ESign.Models.Device.Config.LightEffectEnum.BLINK_2_HZ:
                    return Properties.Resources.LightEffect_Blink_2hz;
                case IxviDor.Products.ESign.Models.Device.Config.LightEffectEnum.BLINK_3_HZ:
                    return Properties.Resources.LightEffect_Blink_3hz;
                case IxviDor.Products.ESign.Models.Device.Config.LightEffectEnum.CONTINUOUS:
                    return Properties.Resources.LightEffect_Continuous;
                default:
                    return null;
            }
        }

        public static List<IxviDor.Products.ESign.Models.Device.Config.LightEffectEnum> GetIds()
        {
            // CONTINUOUS comes first and OFF last. GetStrings follows this same order, so an index
            // into one list finds the same effect in the other, and reordering changes what each
            // index means.
            return new List<IxviDor.Products.ESign.Models.Device.Config.LightEffectEnum>()
            {
                IxviDor.Products.ESign.Models.Device.Config.LightEffectEnum.CONTINUOUS,
                IxviDor.Products.ESign.Models.Device.Config.LightEffectEnum.BLINK_1_HZ,
                IxviDor.Products.ESign.Models.Device.Config.LightEffectEnum.BLINK_2_HZ,
                IxviDor.Products.ESign.Models.Device.Config.LightEffectEnum.BLINK_3_HZ,
                IxviDor.Products.ESign.Models.Device.Config.LightEffectEnum.FLASH_1_X,
                IxviDor.Products.ESign.Models.Device.Config.LightEffectEnum.FLASH_2_X,
                IxviDor.Products.ESign.Models.Device.Config.LightEffectEnum.FLASH_3_X,
                IxviDor.Products.ESign.Models.Device.Config.LightEffectEnum.ROTATE,
                IxviDor.Products.ESign.Models.Device.Config.LightEffectEnum.OFF,
            };
        }

        public static List<string> GetStrings()
        {
            List<IxviDor.Products.ESign.Models.Device.Config.LightEffectEnum> lightEffects = GetIds();
            List<string> lightEffectStrings = new List<string>();

            // Walks GetIds by index so the labels keep that order. Every id has a label, so no
            // entry is null.
            for (int i = 0; i < lightEffects.Count; i++)
            {
                lightEffectStrings.Add(
                    LightEffect.GetString(
                        lightEffects[i]
                    )
                );
            }

            return lightEffectStrings;
        }
    }
}
