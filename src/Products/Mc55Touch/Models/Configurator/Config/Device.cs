/*
 * Describes the two device variants the configurator offers, one without sound and one with a
 * siren. Maps between a variant enum, its display name, its article number and its position in
 * GetAll.
 */
using System.Collections.Generic;
using System.Runtime.Serialization.Json;
using System.Runtime.Serialization;

namespace IxviDor.Products.Mc55Touch.Models.Configurator.Config
{
    [DataContract]
    public class Device
    {
        [field: DataMember] public DeviceVariantEnum Variant { get; private set; }
        [field: DataMember] public bool HasSound { get; private set; }

        public Device(DeviceVariantEnum variant, bool hasSound)
        {
            Variant = variant;
            HasSound = hasSound;
        }

        /// <summary>
        /// Builds a new list on every call, so Device instances from separate calls are never the
        /// same reference. The order here fixes the results of GetIndex and GetNames.
        /// </summary>
        public static List<Device> GetAll()
        {
            return new List<Device>()
            {
                new Device(DeviceVariantEnum.DEFAULT, false),
                new Device(DeviceVariantEnum.DEFAULT_WITH_SIREN, true)
            };
        }

        /// <summary>
        /// Static and settable, so one value is shared by every caller.
        /// </summary>
        public static DeviceVariantEnum DefaultVariant { get; set; } = DeviceVariantEnum.DEFAULT_WITH_SIREN;

        public string GetName()
        {
            return DeviceVariant.GetNameFromVariantEnum(Variant);
        }

        public string GetArtNr()
        {
            return DeviceVariant.GetArticleNumberFromVariantEnum(Variant);
        }

        /// <summary>
        /// Position of the variant in GetAll. An unknown variant runs past the end and returns 2,
        /// the list's length.
        /// </summary>
        public static int GetIndex(DeviceVariantEnum deviceVariant)
        {
            var result = 0;

            foreach (var device in GetAll())
            {
                if (device.Variant == deviceVariant) break;
                result++;
            }

            return result;
        }

        public static List<string> GetNames()
        {
            List<string> result = new List<string>();

            // Follows the order of GetAll, so GetIndex gives a position in this list.
            GetAll().ForEach(device => result.Add(device.GetName()));

            return result;
        }

        /// <summary>
        /// Returns null when no device has the variant.
        /// </summary>
        public static Device GetFromVariant(DeviceVariantEnum variant)
        {
            foreach (var device in GetAll())
            {
                if (device.Variant == variant)
                {
                    return device;
                }
            }

            return null;
        }
    }
}
