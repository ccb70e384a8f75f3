/*
 * Looks up the article number and display name, both taken from resources, for each device variant
 * enum value.
 */
using System;
using System.Collections.Generic;
using IxviDor.Properties;

namespace IxviDor.Products.Mc55Touch.Models.Configurator.Config
{
    public class DeviceVariant
    {
        private DeviceVariantEnum deviceVariantEnum;
        private string articleNumber;
        private string name;

        public DeviceVariant(DeviceVariantEnum deviceVariantEnum, string articleNumber, string name)
        {
            this.name = name;
            this.articleNumber = articleNumber;
            this.deviceVariantEnum = deviceVariantEnum;
        }

        /// <summary>
        /// Builds a fresh list on every call; each lookup below scans it from the start.
        /// </summary>
        public static List<DeviceVariant> GetAll()
        {
            return new List<DeviceVariant>()
            {
                new DeviceVariant(DeviceVariantEnum.DEFAULT, Resources.Device_ArtNr_MC55TouchPro, Resources.Device_Name_MC55TouchPro),
                new DeviceVariant(DeviceVariantEnum.DEFAULT_WITH_SIREN, Resources.Device_ArtNr_MC55TouchProWithSiren, Resources.Device_Name_MC55TouchProWithSiren)
            };
        }

        /// <summary>
        /// Throws a plain Exception when the variant has no entry, so Device.GetName throws for
        /// that variant too.
        /// </summary>
        public static string GetNameFromVariantEnum(DeviceVariantEnum deviceVariantEnum)
        {
            foreach (var device in GetAll())
            {
                if (device.deviceVariantEnum == deviceVariantEnum)
                {
                    return device.name;
                }
            }

            throw new Exception("Item not found using given parameters");
        }

        /// <summary>
        /// Same scan as GetNameFromVariantEnum, returning the article number instead;
        /// Device.GetArtNr throws on the same variants.
        /// </summary>
        public static string GetArticleNumberFromVariantEnum(DeviceVariantEnum deviceVariantEnum)
        {
            foreach (var device in GetAll())
            {
                if (device.deviceVariantEnum == deviceVariantEnum)
                {
                    return device.articleNumber;
                }
            }

            throw new Exception("Item not found using given parameters");
        }
    }
}
