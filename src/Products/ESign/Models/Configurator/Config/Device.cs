/*
 * Describes a physical sign model by variant, segment count, siren and colour. It also keeps one
 * shared catalogue of twelve models, six variants each in black and white. The catalogue is
 * created on first use and then reused, so GetFromVariantAndColor and GetIndex return instances
 * from the same list. Display name and article number are looked up in DeviceVariant by variant
 * and colour.
 */
using System.Collections.Generic;
using System.Linq;
using System.Runtime.Serialization;

namespace IxviDor.Products.ESign.Models.Configurator.Config
{
    [DataContract]
    public class Device
    {
        public const string COLOR_BLACK = "black";
        public const string COLOR_WHITE = "white";

        /// <summary>
        /// Process-wide defaults. CreateDefault uses both of them, and GetColor falls back to the
        /// colour when none was stored.
        /// </summary>
        public static DeviceVariantEnum DefaultVariant { get; set; } = DeviceVariantEnum.NINE_SEGMENTS;
        public static string DefaultColor { get; set; } = COLOR_BLACK;

        [DataMember]
        public DeviceVariantEnum Variant { get; private set; }

        [DataMember]
        public int SegmentCount { get; private set; }

        [DataMember]
        public bool HasSound { get; private set; }
        
        /// <summary>
        /// Private but serialized. It stays null for data saved without a colour, so read it
        /// through GetColor.
        /// </summary>
        [DataMember]
        private string Color { get; set; }

        public Device(DeviceVariantEnum variant, int segmentCount, bool hasSound, string color)
        {
            Variant = variant;
            HasSound = hasSound;
            SegmentCount = segmentCount;
            Color = color;
        }
        
        public string GetColor()
        {
            if (Color == null)
            {
                // backwards compatibility for older versions without colored devices
                return DefaultColor;
            }

            return Color;
        }

        private static List<Device>? _allDevices = null;
        public static List<Device> GetAll()
        {
            // Built on the first call; later calls return the same list object, so a change to it
            // is seen by every caller.
            return _allDevices ??= CreateDevices();
        }

        private static List<Device> CreateDevices()
        {
            // colors black and white are the API values for the chosen colors
            List<Device> devices = new List<Device>();

            devices.Add(new Device(DeviceVariantEnum.FIFTEEN_SEGMENTS_WITH_SIREN, 15, true, COLOR_BLACK));
            devices.Add(new Device(DeviceVariantEnum.FIFTEEN_SEGMENTS_WITH_SIREN, 15, true, COLOR_WHITE));

            devices.Add(new Device(DeviceVariantEnum.FIFTEEN_SEGMENTS, 15, false, COLOR_BLACK));
            devices.Add(new Device(DeviceVariantEnum.FIFTEEN_SEGMENTS, 15, false, COLOR_WHITE));

            devices.Add(new Device(DeviceVariantEnum.NINE_SEGMENTS_WITH_SIREN, 9, true, COLOR_BLACK));
            devices.Add(new Device(DeviceVariantEnum.NINE_SEGMENTS_WITH_SIREN, 9, true, COLOR_WHITE));

            devices.Add(new Device(DeviceVariantEnum.NINE_SEGMENTS, 9, false, COLOR_BLACK));
            devices.Add(new Device(DeviceVariantEnum.NINE_SEGMENTS, 9, false, COLOR_WHITE));

            devices.Add(new Device(DeviceVariantEnum.SIX_SEGMENTS_WITH_SIREN, 6, true, COLOR_BLACK));
            devices.Add(new Device(DeviceVariantEnum.SIX_SEGMENTS_WITH_SIREN, 6, true, COLOR_WHITE));

            devices.Add(new Device(DeviceVariantEnum.SIX_SEGMENTS, 6, false, COLOR_BLACK));
            devices.Add(new Device(DeviceVariantEnum.SIX_SEGMENTS, 6, false, COLOR_WHITE));

            return devices;
        }

        public string GetName()
        {
            return DeviceVariant.GetNameFromVariantEnum(Variant, GetColor());
        }

        public string GetArtNr()
        {
            return DeviceVariant.GetArticleNumberFromVariantEnum(Variant, GetColor());
        }

        public static int GetIndex(DeviceVariantEnum deviceVariant, string color)
        {
            Device? dc = GetFromVariantAndColor(deviceVariant, color);

            int index = -1;
            if (dc != null)
            {
                // IndexOf compares by reference, which works because the match comes from this
                // same list; NINE_SEGMENTS in black sits at index 6. No match gives -1.
                index = GetAll().IndexOf(dc);
            }

            return index;
        }

        public static List<string> GetNames()
        {
            return GetAll().Select(d => d.GetName()).ToList();
        }

        public static Device? GetFromVariantAndColor(DeviceVariantEnum variant, string color)
        {
            // Matches through GetColor, so a stored null colour counts as the default colour.
            // FirstOrDefault yields null when nothing matches.
            return GetAll()
                .Where(d => d.Variant == variant && d.GetColor() == color)
                .FirstOrDefault();
        }

        public static Device CreateDefault()
        {
            return GetFromVariantAndColor(Device.DefaultVariant, Device.DefaultColor);
        }

        internal bool IsValid()
        {
            return this.IsValidVariant() && this.IsValidColor();
        }

        private bool IsValidVariant()
        {
            // UNDEFINED is rejected explicitly, and numbers cast to the enum that name no member
            // fail IsDefined.
            return Variant != DeviceVariantEnum.UNDEFINED && System.Enum.IsDefined(Variant);
        }

        private bool IsValidColor()
        {
            // Checks the stored field rather than GetColor, so a device without a stored colour is
            // invalid here even though GetColor falls back to the default.
            return Color == Device.COLOR_BLACK || Color == Device.COLOR_WHITE;
        }
    }
}
