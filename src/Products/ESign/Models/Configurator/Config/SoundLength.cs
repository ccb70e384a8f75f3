/*
 * Maps SoundLengthEnum values to localized labels and to durations in seconds. It also lists the
 * values in a fixed order beside a parallel label list, so index i of GetStrings describes index i
 * of GetIds.
 */
namespace IxviDor.Products.ESign.Models.Configurator.Config
{
    /// <summary>
    /// How lang a tonemode should play
    /// </summary>
    public class SoundLength
    {
        /// <summary>
        /// Returns the name of the given Enum/Id
        /// </summary>
        /// <returns>The Name of the Enum-Type</returns>
        public static string GetString(SoundLengthEnum lengthEnum)
        {
            // Covers all seven values, including ENDLESS. Any value not listed throws.
            switch (lengthEnum)
            {
                case SoundLengthEnum.ENDLESS: return Properties.Resources.SoundLength_endless;
                case SoundLengthEnum.SEC_2: return Properties.Resources.SoundLength_2seconds;
                case SoundLengthEnum.SEC_5: return Properties.Resources.SoundLength_5seconds;
                case SoundLengthEnum.SEC_10: return Properties.Resources.SoundLength_10seconds;
                case SoundLengthEnum.SEC_20: return Properties.Resources.SoundLength_20seconds;
                case SoundLengthEnum.SEC_30: return Properties.Resources.SoundLength_30seconds;
                case SoundLengthEnum.SEC_60: return Properties.Resources.SoundLength_60seconds;
            }
            throw new System.Exception("Missing implementation");
        }

        /// <summary>
        /// return how many Seconds the given Length is
        /// </summary>
        public static int GetSeconds(SoundLengthEnum lengthEnum)
        {
            // ENDLESS has no case here, so it falls through to the exception, and callers must
            // handle ENDLESS before asking for seconds. For example, SEC_20 gives 20.
            switch (lengthEnum)
            {
                case SoundLengthEnum.SEC_2: return 2;
                case SoundLengthEnum.SEC_5: return 5;
                case SoundLengthEnum.SEC_10: return 10;
                case SoundLengthEnum.SEC_20: return 20;
                case SoundLengthEnum.SEC_30: return 30;
                case SoundLengthEnum.SEC_60: return 60;
            }
            throw new System.Exception("Missing implementation");
        }

        /// <summary>
        /// Returns all possible SoundLengthEnums
        /// </summary>
        public static System.Collections.Generic.List<SoundLengthEnum> GetIds()
        {
            // Ascending timed lengths come first and ENDLESS comes last. GetStrings follows this
            // same order.
            return new System.Collections.Generic.List<SoundLengthEnum>()
            {
                SoundLengthEnum.SEC_2,
                SoundLengthEnum.SEC_5,
                SoundLengthEnum.SEC_10,
                SoundLengthEnum.SEC_20,
                SoundLengthEnum.SEC_30,
                SoundLengthEnum.SEC_60,
                SoundLengthEnum.ENDLESS
            };
        }

        /// <summary>
        /// Returns all possible SoundLength values
        /// </summary>
        public static System.Collections.Generic.List<string> GetStrings()
        {
            // Builds labels by index from GetIds, so both lists have the same length and order.
            // For example, index 6 gives the endless label.
            var ids = GetIds();
            var names = new System.Collections.Generic.List<string>();
            for (int i = 0; i < ids.Count; i++)
            {
                names.Add(GetString(ids[i]));
            }
            return names;
        }
    }
}
