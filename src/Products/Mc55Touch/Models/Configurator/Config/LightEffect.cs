/*
 * Maps light effect enum values to localized display strings and fixes the order in which effects
 * are offered. GetStrings builds a list parallel to GetIds, so position i of one matches position
 * i of the other, and a UI can translate a selected index back into an enum value.
 */
using System.Collections.Generic;
using IxviDor.Products.Mc55Touch.Models.Device.Config;

namespace IxviDor.Products.Mc55Touch.Models.Configurator.Config
{
    public class LightEffect
    {
        public static string? GetString(LightEffectEnum lightEffectEnum)
        {
            switch (lightEffectEnum)
            {
                case LightEffectEnum.OFF:
                    return Properties.Resources.LightEffect_Off;

                case LightEffectEnum.FLASH_1_X:
                    return Properties.Resources.LightEffect_Flash_1x;

                case LightEffectEnum.FLASH_2_X:
                    return Properties.Resources.LightEffect_Flash_2x;

                case LightEffectEnum.FLASH_3_X:
                    return Properties.Resources.LightEffect_Flash_3x;

                case LightEffectEnum.BLINK_1_HZ:
                    return Properties.Resources.LightEffect_Blink_1hz;

                case LightEffectEnum.BLINK_2_HZ:
                    return Properties.Resources.LightEffect_Blink_2hz;

                case LightEffectEnum.BLINK_3_HZ:
                    return Properties.Resources.LightEffect_Blink_3hz;

                case LightEffectEnum.CONTINUOUS:
                    return Properties.Resources.LightEffect_Continuous;

                case LightEffectEnum.PULSE:
                    return Properties.Resources.LightEffect_Pulse;

                // Any enum value without a case, including values cast from out-of-range integers,
                // yields null rather than throwing.
                default:
                    return null;
            }
        }

        /// <summary>
        /// Display order differs from the switch order: CONTINUOUS comes first and OFF comes last.
        /// Each call returns a new list, so callers may modify it freely.
        /// </summary>
        public static List<LightEffectEnum> GetIds()
        {
            return
            [
                LightEffectEnum.CONTINUOUS,
                LightEffectEnum.BLINK_1_HZ,
                LightEffectEnum.BLINK_2_HZ,
                LightEffectEnum.BLINK_3_HZ,
                LightEffectEnum.FLASH_1_X,
                LightEffectEnum.FLASH_2_X,
                LightEffectEnum.FLASH_3_X,
                LightEffectEnum.PULSE,
                LightEffectEnum.OFF
            ];
        }

        /// <summary>
        /// The entries may be null if an id has no mapping. The list index matches GetIds, for
        /// example index 0 is the string for CONTINUOUS.
        /// </summary>
        public static List<string?> GetStrings()
        {
            List<LightEffectEnum> ids = GetIds();

            List<string?> result = [];
            for (int i = 0; i < ids.Count; i++)
            {
                result.Add(GetString(ids[i]));
            }

            return result;
        }
    }
}
