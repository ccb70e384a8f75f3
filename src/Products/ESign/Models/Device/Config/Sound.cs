/*
 * Holds one tone setting for serialization: mode, volume, three frequencies, repeat count, repeat
 * pause, cycle pause and hold time, written in that Order. DefaultIdent, LengthEnum and
 * LoudnessEnum carry no DataMember attribute, so under the DataContract opt-in rule they stay out
 * of the JSON and live only in memory. Every constructor argument is optional, and a bare Sound()
 * is mode OFF, volume OFF and all numbers zero.
 */
using System.Runtime.Serialization;
using IxviDor.Main.Models.Device.Config;
using IxviDor.Products.ESign.Models.Configurator.Config;

namespace IxviDor.Products.ESign.Models.Device.Config
{
    [DataContract]
    public class Sound
    {
        [DataMember(Order = 1)]
        private ToneModeEnum mode;

        [DataMember(Order = 2)]
        private VolumeEnum volume;

        [DataMember(Order = 3)]
        private int frequency01;

        [DataMember(Order = 4)]
        private int frequency02;

        [DataMember(Order = 5)]
        private int frequency03;

        [DataMember(Order = 6)]
        private int repeatCount;

        [DataMember(Order = 7)]
        private int repeatPause;

        [DataMember(Order = 8)]
        private int cyclePause;

        [DataMember(Order = 9)]
        private int holdTime;

        public string DefaultIdent { get; set; } = null;

        public SoundLengthEnum LengthEnum { get; set; }
        public SoundLoudnessEnum LoudnessEnum { get; set; }

        /// <summary>
        /// With only the mode given as OFF, as State does for its default, the result equals that
        /// fully silent sound.
        /// </summary>
        public Sound(ToneModeEnum mode = ToneModeEnum.OFF, VolumeEnum volume = VolumeEnum.OFF, int frequency01 = 0, int frequency02 = 0, int frequency03 = 0, int repeatCount = 0, int repeatPause = 0, int cyclePause = 0, int holdTime = 0)
        {
            this.mode = mode;
            this.volume = volume;
            this.frequency01 = frequency01;
            this.frequency02 = frequency02;
            this.frequency03 = frequency03;
            this.repeatCount = repeatCount;
            this.repeatPause = repeatPause;
            this.cyclePause = cyclePause;
            this.holdTime = holdTime;
        }
    }
}
