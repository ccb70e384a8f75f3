/*
 * Maps each device variant and colour to its localized name and article number from the resources.
 * GetAll builds a fresh list of twelve entries on every call, black first and then white. The two
 * lookups search that list for the first entry with the requested variant and colour. Device calls
 * them for its name and article number, while GetColorFromArticleNumber goes the other way, from
 * an article number to a colour.
 */
using System.Collections.Generic;
using System.Linq;
using IxviDor.Products.ESign.Models.Configurator.Config;

namespace IxviDor.Products.ESign.Models.Configurator.Config
{
    public class DeviceVariant
    {
        /// <summary>
        /// These four fields are set only by the constructor and read only by the static lookups in
        /// this class.
        /// </summary>
        private DeviceVariantEnum deviceVariantEnum;
        private string articleNumber;
        private string name;
        private string color;

        public DeviceVariant(
            DeviceVariantEnum deviceVariantEnum,
            string articleNumber,
            string name,
            string color
        )
        {
            this.color = color;
            this.name = name;
            this.articleNumber = articleNumber;
            this.deviceVariantEnum = deviceVariantEnum;
        }

        /**
         * Contains all available device variants which are configurable in the configurator
         */
        public static List<DeviceVariant> GetAll()
        {
            // A new list is built from resources on each call, so every lookup reads labels in the
            // current resource culture. The entry order differs from Device.GetAll, so positions
            // in the two catalogues do not correspond.
            return new List<DeviceVariant>()
            {
                new DeviceVariant(
                    DeviceVariantEnum.FIFTEEN_SEGMENTS,
                    Properties.Resources.Device_ArtNr_15Segments,
                    Properties.Resources.Device_Name_15Segments,
                    Device.COLOR_BLACK
                ),
                new DeviceVariant(
                    DeviceVariantEnum.FIFTEEN_SEGMENTS_WITH_SIREN,
                    Properties.Resources.Device_ArtNr_15SegmentsWithSiren,
                    Properties.Resources.Device_Name_15SegmentsWithSiren,
                    Device.COLOR_BLACK
                ),
                new DeviceVariant(
                    DeviceVariantEnum.NINE_SEGMENTS,
                    Properties.Resources.Device_ArtNr_9Segments,
                    Properties.Resources.Device_Name_9Segments,
                    Device.COLOR_BLACK
                ),
                new DeviceVariant(
                    DeviceVariantEnum.NINE_SEGMENTS_WITH_SIREN,
                    Properties.Resources.Device_ArtNr_9SegmentsWithSiren,
                    Properties.Resources.Device_Name_9SegmentsWithSiren,
                    Device.COLOR_BLACK
                ),
                new DeviceVariant(
                    DeviceVariantEnum.SIX_SEGMENTS,
                    Properties.Resources.Device_ArtNr_6Segments,
                    Properties.Resources.Device_Name_6Segments,
                    Device.COLOR_BLACK
                ),
                new DeviceVariant(
                    DeviceVariantEnum.SIX_SEGMENTS_WITH_SIREN,
                    Properties.Resources.Device_ArtNr_6SegmentsWithSiren,
                    Properties.Resources.Device_Name_6SegmentsWithSiren,
                    Device.COLOR_BLACK
                ),
                // -- white --
                new DeviceVariant(
                    DeviceVariantEnum.FIFTEEN_SEGMENTS,
                    Properties.Resources.Device_ArtNr_15SegmentsWhite,
                    Properties.Resources.Device_Name_15SegmentsWhite,
                    Device.COLOR_WHITE
                ),
                new DeviceVariant(
                    DeviceVariantEnum.FIFTEEN_SEGMENTS_WITH_SIREN,
                    Properties.Resources.Device_ArtNr_15SegmentsWhiteWithSiren,
                    Properties.Resources.Device_Name_15SegmentsWhiteWithSiren,
                    Device.COLOR_WHITE
                ),
                new DeviceVariant(
                    DeviceVariantEnum.NINE_SEGMENTS,
                    Properties.Resources.Device_ArtNr_9SegmentsWhite,
                    Properties.Resources.Device_Name_9SegmentsWhite,
                    Device.COLOR_WHITE
                ),
                new DeviceVariant(
                    DeviceVariantEnum.NINE_SEGMENTS_WITH_SIREN,
                    Properties.Resources.Device_ArtNr_9SegmentsWhiteWithSiren,
                    Properties.Resources.Device_Name_9SegmentsWhiteWithSiren,
                    Device.COLOR_WHITE
                ),
                new DeviceVariant(
                    DeviceVariantEnum.SIX_SEGMENTS,
                    Properties.Resources.Device_ArtNr_6SegmentsWhite,
                    Properties.Resources.Device_Name_6SegmentsWhite,
                    Device.COLOR_WHITE
                ),
                new DeviceVariant(
                    DeviceVariantEnum.SIX_SEGMENTS_WITH_SIREN,
                    Properties.Resources.Device_ArtNr_6SegmentsWhiteWithSiren,
                    Properties.Resources.Device_Name_6SegmentsWhiteWithSiren,
                    Device.COLOR_WHITE
                ),
            };
        }

        public static string GetNameFromVariantEnum(DeviceVariantEnum deviceVariantEnum, string color)
        {
            // Needs an exact match on both variant and colour. Select(x => x) passes entries
            // through unchanged.
            var deviceVariant = DeviceVariant.GetAll()
                .Where(x => x.deviceVariantEnum == deviceVariantEnum && x.color == color)
                .Select(x => x)
                .FirstOrDefault();

            // A combination not listed in GetAll, such as a colour other than black or white, ends
            // here. Device.GetName therefore throws for such a device instead of returning a name.
            if (deviceVariant == null)
            {
                throw new System.Exception("Item not found using given parameters");
            }

            return deviceVariant.name;
        }

        public static string GetArticleNumberFromVariantEnum(DeviceVariantEnum deviceVariantEnum, string color)
        {
            // Same search as for the name, but returns the article number; Device.GetArtNr throws
            // on a missing match.
            var deviceVariant = DeviceVariant.GetAll()
                .Where(x => x.deviceVariantEnum == deviceVariantEnum && x.color == color)
                .Select(x => x)
                .FirstOrDefault();

            if (deviceVariant == null)
            {
                throw new System.Exception("Item not found using given parameters");
            }

            return deviceVariant.articleNumber;
        }

        /// <summary>
        /// Both sides are normalized before comparing, so a stored "12 3.4" matches the input
        /// "1234". The input must not be null, since Replace is called on it.
        /// </summary>
        public static string? GetColorFromArticleNumber(string articleNumber)
        {
            // Returns the colour of the first entry with this article number, compared without the
            // separators (spaces and dots), or null when none matches.
            return DeviceVariant.GetAll()
                .Where(x => x.articleNumber.Replace(" ", "").Replace(".", "") == articleNumber.Replace(" ", "").Replace(".", ""))
                .Select(x => x.color)
                .FirstOrDefault();
        }
    }
}
