/*
 * Maps SoundLoudnessEnum values to localized labels and to a percentage level. It lists the four
 * levels from LOW to VERY_HIGH beside a parallel label list.
 */
using System.Collections.Generic;

namespace IxviDor.Products.ESign.Models.Configurator.Config
{
    /// <summary>
    /// How loud a tonemode should be
    /// </summary>
    public class SoundLoudness
    {
        /// <summary>
        /// Returns the name of the given Enum/Id
        /// </summary>
        public static string? GetString(SoundLoudnessEnum loudnessEnum)
        {
            // A value not listed returns null instead of throwing, unlike GetPercentage.
            switch (loudnessEnum)
            {
                case SoundLoudnessEnum.LOW: return Properties.Resources.SoundLoudness_Low;
                case SoundLoudnessEnum.MEDIUM: return Properties.Resources.SoundLoudness_Medium;
                case SoundLoudnessEnum.HIGH: return Properties.Resources.SoundLoudness_High;
                case SoundLoudnessEnum.VERY_HIGH: return Properties.Resources.SoundLoudness_VeryHigh;
            }
            return null;
        }

        /// <summary>
        /// Returns all possible SoundLoudnessEnums
        /// </summary>
        public static List<SoundLoudnessEnum> GetIds()
        {
            return new List<SoundLoudnessEnum>()
            {
                SoundLoudnessEnum.LOW,
                SoundLoudnessEnum.MEDIUM,
                SoundLoudnessEnum.HIGH,
                SoundLoudnessEnum.VERY_HIGH
            };
        }

        /// <summary>
        /// Returns all possible SoundLoudness values
        /// </summary>
        public static List<string> GetStrings()
        {
            // Labels come out in the same order as GetIds, so index i of both lists refers to the
            // same level.
            var ids = GetIds();
            var names = new List<string>();
            for (int i = 0; i < ids.Count; i++)
            {
                names.Add(GetString(ids[i]));
            }
            return names;
        }

        /// <summary>
        /// Rises in steps of 25 per level: LOW gives 25, MEDIUM 50, HIGH 75 and VERY_HIGH 100,
        /// returned as a double. Any value not listed throws.
        /// </summary>
        public static double GetPercentage(SoundLoudnessEnum loudnessEnum)
        {
            switch (loudnessEnum)
            {
                case SoundLoudnessEnum.LOW: return 25;
                case SoundLoudnessEnum.MEDIUM: return 50;
                case SoundLoudnessEnum.HIGH: return 75;
                case SoundLoudnessEnum.VERY_HIGH: return 100;
            }
            throw new System.Exception("Missing implementation");
        }
    }
}
