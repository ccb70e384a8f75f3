/*
 * Catalogue of the ten built-in sounds, pairing each sound enum value with a WPF image resource, a
 * packaged wav file, a localized name and a frequency caption. The catalogue is built lazily on
 * the first GetDefaults call and then shared by every caller. Only the enum, the name and the
 * frequency caption are data members. A deserialized Sound therefore lacks its Uri and Picture,
 * and callers look up the full entry through GetDefaultFromEnum or GetIndexFromDefault, both of
 * which match on the enum alone.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.Serialization;
using System.Windows.Media;
using IxviDor.Products.Mc55Touch.Models.Device.Config;

namespace IxviDor.Products.Mc55Touch.Models.Configurator.Config
{
    [DataContract]
    public class Sound
    {
        /// <summary>
        /// Lazy&lt;T&gt; with the default mode runs CreateDefaults at most once, even under
        /// concurrent first calls. If the factory throws, the exception is cached and rethrown on
        /// later accesses. The list and its Sound objects are shared, so changing a settable
        /// property on one entry changes it for every caller.
        /// </summary>
        private static readonly Lazy<List<Sound>> _defaultSoundList = new Lazy<List<Sound>>(() =>
            CreateDefaults()
        );

        [DataMember(Name = "soundEnum")] // coupled to serialization
        public SoundEnum SoundEnum { get; set; }

        /// <summary>
        /// Get-only and not a data member, so it is set only by the private constructor and is null
        /// on instances made through the public constructor.
        /// </summary>
        public Uri Uri { get; }

        [DataMember(Name = "description")] // coupled to serialization
        public string? Description { get; set; }

        [DataMember(Name = "frequencyDescription")] // coupled to serialization
        public string? FrequencyDescription { get; set; }

        /// <summary>
        /// Like Uri, this is not serialized and is filled only for catalogue entries built in
        /// CreateDefaults.
        /// </summary>
        public ImageSource? Picture { get; }

        /// <summary>
        /// Leaves every member at its default; Uri and Picture cannot be set afterwards.
        /// </summary>
        public Sound() { }

        private Sound(
            SoundEnum soundEnum,
            ImageSource? picture,
            Uri uri,
            string? description,
            string? frequencyDescription
        )
        {
            this.SoundEnum = soundEnum;
            this.Description = description;
            this.FrequencyDescription = frequencyDescription;
            this.Uri = uri;
            this.Picture = picture;
        }

        /// <summary>
        /// Returns the zero-based position of the first default whose enum equals the subject's,
        /// for example 2 for SOUND3, or -1 when none matches. A null subject throws
        /// NullReferenceException.
        /// </summary>
        public static int GetIndexFromDefault(Sound subject)
        {
            int index = 0;
            foreach (Sound sound in GetDefaults())
            {
                if (sound.SoundEnum.Equals(subject.SoundEnum))
                {
                    return index;
                }

                index++;
            }

            return -1;
        }

        /// <summary>
        /// Returns the shared catalogue instance for the enum, or null when the value is not among
        /// the ten entries.
        /// </summary>
        public static Sound? GetDefaultFromEnum(SoundEnum soundEnum)
        {
            return GetDefaults().FirstOrDefault(sound => sound.SoundEnum == soundEnum);
        }

        /// <summary>
        /// Must first run while a WPF Application is current, because the images come from
        /// Application.Current.FindResource. That call throws if a resource key is missing, and a
        /// null Application.Current throws as well. List order defines the indices used by
        /// GetIndexFromDefault.
        /// </summary>
        private static List<Sound> CreateDefaults()
        {
            return
            [
                new Sound(
                    SoundEnum.SOUND1,
                    (ImageSource?)System.Windows.Application.Current.FindResource("Sound1"),
                    new System.Uri("pack://application:,,,/Assets/Sounds/Ton1.wav"),
                    Properties.Resources.Sound1_Name,
                    "2.7 kHz"
                ),
                new Sound(
                    SoundEnum.SOUND2,
                    (ImageSource?)System.Windows.Application.Current.FindResource("Sound2"),
                    new System.Uri("pack://application:,,,/Assets/Sounds/Ton2.wav"),
                    Properties.Resources.Sound2_Name,
                    "0.9 kHz"
                ),
                new Sound(
                    SoundEnum.SOUND3,
                    (ImageSource?)System.Windows.Application.Current.FindResource("Sound3"),
                    new System.Uri("pack://application:,,,/Assets/Sounds/Ton3.wav"),
                    Properties.Resources.Sound3_Name,
                    "2.1 kHz"
                ),
                new Sound(
                    SoundEnum.SOUND4,
                    (ImageSource?)System.Windows.Application.Current.FindResource("Sound4"),
                    new System.Uri("pack://application:,,,/Assets/Sounds/Ton4.wav"),
                    Properties.Resources.Sound4_Name,
                    "0.9 kHz"
                ),
                new Sound(
                    SoundEnum.SOUND5,
                    (ImageSource?)System.Windows.Application.Current.FindResource("Sound5"),
                    new System.Uri("pack://application:,,,/Assets/Sounds/Ton5.wav"),
                    Properties.Resources.Sound5_Name,
                    "3.5 kHz"
                ),
                new Sound(
                    SoundEnum.SOUND6,
                    (ImageSource?)System.Windows.Application.Current.FindResource("Sound6"),
                    new System.Uri("pack://application:,,,/Assets/Sounds/Ton6.wav"),
                    Properties.Resources.Sound6_Name,
                    "0.9 kHz"
                ),
                new Sound(
                    SoundEnum.SOUND7,
                    (ImageSource?)System.Windows.Application.Current.FindResource("Sound7"),
                    new System.Uri("pack://application:,,,/Assets/Sounds/Ton7.wav"),
                    Properties.Resources.Sound7_Name,
                    "2.7 kHz"
                ),
                new Sound(
                    SoundEnum.SOUND8,
                    (ImageSource?)System.Windows.Application.Current.FindResource("Sound8"),
                    new System.Uri("pack://application:,,,/Assets/Sounds/Ton8.wav"),
                    Properties.Resources.Sound8_Name,
                    "2.3 kHz-\n3.6 kHz"
                ),
                new Sound(
                    SoundEnum.SOUND9,
                    (ImageSource?)System.Windows.Application.Current.FindResource("Sound9"),
                    new System.Uri("pack://application:,,,/Assets/Sounds/Ton9.wav"),
                    Properties.Resources.Sound9_Name,
                    "3.5 kHz"
                ),
                new Sound(
                    SoundEnum.SOUND10,
                    (ImageSource?)System.Windows.Application.Current.FindResource("Sound10"),
                    new System.Uri("pack://application:,,,/Assets/Sounds/Ton10.wav"),
                    Properties.Resources.Sound10_Name,
                    "1.2 kHz -\n0.8 kHz"
                ),
            ];
        }

        /// <summary>
        /// The first call triggers creation; later calls return the same list instance.
        /// </summary>
        public static List<Sound> GetDefaults()
        {
            return _defaultSoundList.Value;
        }
    }
}
