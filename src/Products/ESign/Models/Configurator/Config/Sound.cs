/*
 * Describes a buzzer tone and holds a fixed catalog of ten built-in tones. Its properties are
 * get-only, and they are set through the constructor. Only the ident, tone mode, frequencies,
 * pauses, hold time and repeat values are data members. The picture, URI and both descriptions
 * stay outside the data contract. GetDefaults rebuilds the catalog from application resources on
 * every call, and the lookup helpers match against that fresh list by Ident, not by reference.
 * Static helpers list the tone modes beside parallel localized labels and tell which frequency
 * fields a mode uses.
 */
using IxviDor.Properties;
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using System.Windows.Media;
using Application = System.Windows.Application;
using IxviDor.Main.Models.Device.Config;

namespace IxviDor.Products.ESign.Models.Configurator.Config
{
    /// <summary>
    /// This class represents a sound including meta-data
    /// </summary>
    [DataContract]
    public class Sound
    {
        /// <summary>
        /// Idents of the built-in tones. GetDefaults uses them in this order, so IDENT_DEFAULT1 is
        /// at index 0 and IDENT_DEFAULT10 is at index 9 for GetIndexFromDefault.
        /// </summary>
        public const string IDENT_DEFAULT1 = "default-1";
        public const string IDENT_DEFAULT2 = "default-2";
        public const string IDENT_DEFAULT3 = "default-3";
        public const string IDENT_DEFAULT4 = "default-4";
        public const string IDENT_DEFAULT5 = "default-5";
        public const string IDENT_DEFAULT6 = "default-6";
        public const string IDENT_DEFAULT7 = "default-7";
        public const string IDENT_DEFAULT8 = "default-8";
        public const string IDENT_DEFAULT9 = "default-9";
        public const string IDENT_DEFAULT10 = "default-10";
        /// <summary>
        /// These plain private fields carry no DataMember, so a data-contract serializer neither
        /// writes nor restores them. They are set only through the constructor.
        /// </summary>
        private ImageSource picture;
        private Uri uri;
        private string description;

        /// <summary>
        /// Key for GetIndexFromDefault and GetDefaultFromIdent. The match uses string.Equals, which
        /// is ordinal and case-sensitive, so "Default-1" does not match "default-1".
        /// </summary>
        [field: DataMember]
        public string Ident { get; }

        /// <summary>
        /// AfterRepeatPause and RepeatCount default to 0 through optional constructor parameters,
        /// and no built-in tone sets them.
        /// </summary>
        [field: DataMember]
        public int AfterRepeatPause { get; }

        [field: DataMember]
        public int RepeatCount { get; }

        /// <summary>
        /// Display text with no DataMember, so it is not serialized. Built-in texts may contain a
        /// line break so that two frequencies show on two lines.
        /// </summary>
        public string FrequencyDescription { get; }

        /// <summary>
        /// Decides which of Frequency2 and Frequency3 matter. See IsToneModeUsingFrequency2 and
        /// IsToneModeUsingFrequency3.
        /// </summary>
        [field: DataMember]
        public ToneModeEnum ToneModeEnum { get; }

        /// <summary>
        /// Built-in tones pair this value with FrequencyDescription, for example 2700 with "2.7
        /// kHz" and 900 with "0.9 kHz".
        /// </summary>
        [field: DataMember]
        public int Frequency1 { get; }

        /// <summary>
        /// Among the built-ins this is nonzero only for the SWEEP and ALTERNATE tones (3600 and
        /// 800). All other built-ins leave it at 0.
        /// </summary>
        [field: DataMember]
        public int Frequency2 { get; }

        /// <summary>
        /// Zero for the PERMANENT built-ins and nonzero for every built-in tone of any other mode.
        /// </summary>
        [field: DataMember]
        public int Frequency3 { get; }

        /// <summary>
        /// CyclePause and HoldTime are 0 in every built-in tone.
        /// </summary>
        [field: DataMember]
        public int CyclePause { get; }

        [field: DataMember]
        public int HoldTime { get; }

        /// <summary>
        /// Assigns each argument directly, with no range or null checks.
        /// </summary>
        public Sound(string ident, ImageSource picture, Uri uri, string description, string frequencyDescription, ToneModeEnum toneModeEnum, int frequency1, int frequency2, int frequency3, int cyclePause, int holdTime, int afterRepeatPause = 0, int repeatCount = 0)
        {
            Ident = ident;
            HoldTime = holdTime;
            CyclePause = cyclePause;
            Frequency3 = frequency3;
            Frequency2 = frequency2;
            Frequency1 = frequency1;
            ToneModeEnum = toneModeEnum;
            this.description = description;
            FrequencyDescription = frequencyDescription;
            this.uri = uri;
            this.picture = picture;
            RepeatCount = repeatCount;
            AfterRepeatPause = afterRepeatPause;
        }

        /// <summary>
        /// Does this Sound have a default ident?
        /// </summary>
        public bool IsDefaultSound()
        {
            // True whenever Ident equals one of the ten built-in idents, whatever the other fields
            // hold, so a custom sound that reuses a default ident also counts as default.
            return GetIndexFromDefault(this) != -1;
        }

        #region Static

        /// <summary>
        /// Walks the freshly built default list and counts positions until the idents match. For
        /// example, "default-3" gives 2, and an unknown ident gives -1. A null subject throws, and
        /// a null Ident gives -1.
        /// </summary>
        public static int GetIndexFromDefault(Sound subject)
        {
            var i = 0;
            // GetDefaults runs on every lookup, so each call builds ten Sounds and resolves ten
            // WPF resources.
            foreach (var item in GetDefaults())
            {
                if (item.Ident.Equals(subject.Ident))
                {
                    return i;
                }
                i++;
            }
            return -1;
        }

        /// <summary>
        /// Returns a ConfigSound build from given Ident. 
        /// If not found, returns null
        /// </summary>
        public static Sound? GetDefaultFromIdent(string? ident)
        {
            // A null ident returns null because string.Equals(null) is false. The returned Sound
            // is a new object, so changing it does not affect later lookups.
            foreach (var item in GetDefaults())
            {
                if (item.Ident.Equals(ident))
                {
                    return item;
                }
            }
            return null;
        }

        /// <summary>
        /// Returns all ConfigSounds for Garnelia Devices
        /// </summary>
        public static List<Sound> GetDefaults()
        {
            // Needs a running WPF Application.Current whose resources contain the keys "Sound1" to
            // "Sound10". FindResource throws when a key is missing.
            return new()
            {
                new Sound(
                    ident: IDENT_DEFAULT1,
                    picture: (ImageSource)Application.Current.FindResource("Sound1"),
                    uri: new Uri("pack://application:,,,/Assets/Sounds/Ton1.wav"),
                    description: Resources.Sound1_Name,
                    frequencyDescription: "2.7 kHz",
                    toneModeEnum: ToneModeEnum.PERMANENT,
                    frequency1: 2700,
                    frequency2: 0,
                    frequency3: 0,
                    cyclePause: 0,
                    holdTime: 0
                ),
                new Sound(
                    ident: IDENT_DEFAULT2,
                    picture: (ImageSource)Application.Current.FindResource("Sound2"),
                    uri: new Uri("pack://application:,,,/Assets/Sounds/Ton2.wav"),
                    description: Resources.Sound2_Name,
                    frequencyDescription: "0.9 kHz",
                    toneModeEnum: ToneModeEnum.PERMANENT,
                    frequency1: 900,
                    frequency2: 0,
                    frequency3: 0,
                    cyclePause: 0,
                    holdTime: 0
                ),
                new Sound(
                    ident: IDENT_DEFAULT3,
                    picture: (ImageSource)Application.Current.FindResource("Sound3"),
                    uri: new Uri("pack://application:,,,/Assets/Sounds/Ton3.wav"),
                    description: Resources.Sound3_Name,
                    frequencyDescription: "2.1 kHz",
                    toneModeEnum: ToneModeEnum.PULSE,
                    frequency1: 2100,
                    frequency2: 0,
                    frequency3: 4200,
                    cyclePause: 0,
                    holdTime: 0
                ),
                new Sound(
                    ident: IDENT_DEFAULT4,
                    picture: (ImageSource)Application.Current.FindResource("Sound4"),
                    uri: new Uri("pack://application:,,,/Assets/Sounds/Ton4.wav"),
                    description: Resources.Sound4_Name,
                    frequencyDescription: "0.9 kHz",
                    toneModeEnum: ToneModeEnum.PULSE,
                    frequency1: 900,
                    frequency2: 0,
                    frequency3: 200,
                    cyclePause: 0,
                    holdTime: 0
                ),
                new Sound(
                    ident: IDENT_DEFAULT5,
                    picture: (ImageSource)Application.Current.FindResource("Sound5"),
                    uri: new Uri("pack://application:,,,/Assets/Sounds/Ton5.wav"),
                    description: Resources.Sound5_Name,
                    frequencyDescription: "2.6 kHz",
                    toneModeEnum: ToneModeEnum.PULSE,
                    frequency1: 2646,
                    frequency2: 0,
                    frequency3: 200,
                    cyclePause: 0,
                    holdTime: 0
                ),
                new Sound(
                    ident: IDENT_DEFAULT6,
                    picture: (ImageSource)Application.Current.FindResource("Sound6"),
                    uri: new Uri("pack://application:,,,/Assets/Sounds/Ton6.wav"),
                    description: Resources.Sound6_Name,
                    frequencyDescription: "0.9 kHz",
                    toneModeEnum: ToneModeEnum.PULSE,
                    frequency1: 900,
                    frequency2: 0,
                    frequency3: 10,
                    cyclePause: 0,
                    holdTime: 0
                ),
                new Sound(
                    ident: IDENT_DEFAULT7,
                    picture: (ImageSource)Application.Current.FindResource("Sound7"),
                    uri: new Uri("pack://application:,,,/Assets/Sounds/Ton7.wav"),
                    description: Resources.Sound7_Name,
                    frequencyDescription: "2.7 kHz",
                    toneModeEnum: ToneModeEnum.PULSE,
                    frequency1: 2700,
                    frequency2: 0,
                    frequency3: 10,
                    cyclePause: 0,
                    holdTime: 0
                ),
                new Sound(
                    ident: IDENT_DEFAULT8,
                    picture: (ImageSource)Application.Current.FindResource("Sound8"),
                    uri: new Uri("pack://application:,,,/Assets/Sounds/Ton8.wav"),
                    description: Resources.Sound8_Name,
                    frequencyDescription: "2.3 kHz-" + "\n3.6 kHz",
                    toneModeEnum: ToneModeEnum.SWEEP,
                    frequency1: 2300,
                    frequency2: 3600,
                    frequency3: 5,
                    cyclePause: 0,
                    holdTime: 0
                ),
                new Sound(
                    ident: IDENT_DEFAULT9,
                    picture: (ImageSource)Application.Current.FindResource("Sound9"),
                    uri: new Uri("pack://application:,,,/Assets/Sounds/Ton9.wav"),
                    description: Resources.Sound9_Name,
                    frequencyDescription: "2.6 kHz",
                    toneModeEnum: ToneModeEnum.PERMANENT,
                    frequency1: 2646,
                    frequency2: 0,
                    frequency3: 0,
                    cyclePause: 0,
                    holdTime: 0
                ),
                new Sound(
                    ident: IDENT_DEFAULT10,
                    picture: (ImageSource)Application.Current.FindResource("Sound10"),
                    uri: new Uri("pack://application:,,,/Assets/Sounds/Ton10.wav"),
                    description: Resources.Sound10_Name,
                    frequencyDescription: "1.2 kHz -" + "\n0.8 kHz",
                    toneModeEnum: ToneModeEnum.ALTERNATE,
                    frequency1: 1200,
                    frequency2: 800,
                    frequency3: 10,
                    cyclePause: 0,
                    holdTime: 0
                )
            };
        }

        /// <summary>
        /// Returns the non-serialized field. On an instance restored by a data-contract serializer
        /// it may be null.
        /// </summary>
        public string GetDescription()
        {
            return description;
        }

        public ImageSource GetPicture()
        {
            return picture;
        }

        public Uri GetUri()
        {
            return uri;
        }

        /// <summary>
        /// The order matches GetToneModeStrings index by index, so reorder both lists together.
        /// </summary>
        public static List<ToneModeEnum> GetToneModeEnums()
        {
            return new List<ToneModeEnum>
            {
                ToneModeEnum.PERMANENT,
                ToneModeEnum.PULSE,
                ToneModeEnum.RISING,
                ToneModeEnum.FALLING,
                ToneModeEnum.ALTERNATE,
                ToneModeEnum.SWEEP
            };
        }

        public static List<string> GetToneModeStrings()
        {
            // Parallel to GetToneModeEnums: the label at index i belongs to the enum at index i.
            return new List<string> { Resources.ToneMode_Permanent, Resources.ToneMode_Pulse, Resources.ToneMode_Rising, Resources.ToneMode_Falling, Resources.ToneMode_Alternate, Resources.ToneMode_Sweep };
        }

        /// <summary>
        /// False only for PERMANENT and PULSE. RISING, FALLING, ALTERNATE, SWEEP and any value not
        /// named here return true.
        /// </summary>
        public static bool IsToneModeUsingFrequency2(ToneModeEnum toneModeEnum)
        {
            switch (toneModeEnum)
            {
                case ToneModeEnum.PERMANENT:
                case ToneModeEnum.PULSE:
                    return false;
                default:
                    return true;
            }
        }

        /// <summary>
        /// Only PERMANENT returns false, so PULSE uses Frequency3 but not Frequency2. This matches
        /// built-in tones 3 to 7.
        /// </summary>
        public static bool IsToneModeUsingFrequency3(ToneModeEnum toneModeEnum)
        {
            switch (toneModeEnum)
            {
                case ToneModeEnum.PERMANENT:
                    return false;
                default:
                    return true;
            }
        }
        #endregion
    }
}
