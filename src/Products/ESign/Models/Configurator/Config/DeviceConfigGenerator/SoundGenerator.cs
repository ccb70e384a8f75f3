/*
 * Converts a configured sound and its loudness and length choices into device sound settings.
 * GetFrom takes the custom sound if one is set and otherwise the default sound for the ident. For
 * default sounds with a finite length, Generate adjusts the raw values: a permanent tone is sent
 * as an alternating one whose second frequency is one above the first, a third frequency of 0
 * becomes 10, and the repeat count is derived from the length. Custom sounds pass their own repeat
 * count and pause through unchanged.
 */
using System;
using Sound = IxviDor.Products.ESign.Models.Configurator.Config.Sound;
using DeviceSound = IxviDor.Products.ESign.Models.Device.Config.Sound;
using DeviceVolumeEnum = IxviDor.Products.ESign.Models.Device.Config.VolumeEnum;

namespace IxviDor.Products.ESign.Models.Configurator.Config.DeviceConfigGenerator
{
    public class SoundGenerator
    {
        private Sound sound;
        private SoundLoudnessEnum loudness;
        private SoundLengthEnum length;

        public SoundGenerator(Sound sound, SoundLoudnessEnum loudness, SoundLengthEnum length)
        {
            this.length = length;
            this.loudness = loudness;
            this.sound = sound;
        }

        public static SoundGenerator GetFrom(SoundParentInterface soundParent)
        {
            Sound sound = soundParent.CustomSound ?? Sound.GetDefaultFromIdent(soundParent.SoundIdent);
            return new SoundGenerator(sound, soundParent.SoundLoudnessEnum, soundParent.SoundLengthEnum);
        }

        public DeviceSound Generate()
        {
            // DefaultIdent is null for custom sounds; the length and loudness choices are stored
            // alongside the computed values.
            return new DeviceSound(GetToneModeEnum(), GetVolume(), sound.Frequency1, GetFrequency2(), GetFrequency3(), GetRepeatCount(), GetAfterRepeatPause(), sound.CyclePause, sound.HoldTime)
            {
                DefaultIdent = sound.IsDefaultSound() ? sound.Ident : null,
                LengthEnum = length,
                LoudnessEnum = loudness,
            };
        }

        public Main.Models.Device.Config.ToneModeEnum GetToneModeEnum()
        {
            // Uses the same condition as GetFrequency2, so the alternate mode and the shifted
            // second frequency always appear together.
            if (sound.IsDefaultSound() && length != SoundLengthEnum.ENDLESS && sound.ToneModeEnum == Main.Models.Device.Config.ToneModeEnum.PERMANENT)
            {
                return Main.Models.Device.Config.ToneModeEnum.ALTERNATE;
            }

            return sound.ToneModeEnum;
        }

        private int GetFrequency2()
        {
            if (sound.IsDefaultSound() && length != SoundLengthEnum.ENDLESS && sound.ToneModeEnum == Main.Models.Device.Config.ToneModeEnum.PERMANENT)
            {
                // Example: a first frequency of 2500 gives 2501 as the second.
                return sound.Frequency1 + 1;
            }

            return sound.Frequency2;
        }

        private int GetFrequency3()
        {
            if (sound.IsDefaultSound() && length != SoundLengthEnum.ENDLESS && sound.Frequency3 == 0)
            {
                // This 10 equals soundTempo in GetRepeatCount, where it gives a tempo factor of 1.
                return 10;
            }

            return sound.Frequency3;
        }

        private int GetAfterRepeatPause()
        {
            // Default sounds always send a pause of 0.
            if (!sound.IsDefaultSound())
            {
                return sound.AfterRepeatPause;
            }

            return 0;
        }

        private int GetRepeatCount()
        {
            if (!sound.IsDefaultSound())
            {
                return sound.RepeatCount;
            }
            // ENDLESS length sends a repeat count of 0.
            if (length == SoundLengthEnum.ENDLESS)
            {
                return 0;
            }

            // The length in seconds is scaled by Frequency3 relative to 10: with Frequency3 at 0
            // or 10 the count equals the seconds, and with Frequency3 at 20 the factor is 0.5, so
            // 5 seconds give 10 repeats. The cast to int truncates toward zero.
            var soundTempo = 10;
            var tempoWithoutDelay = sound.Frequency3 == 0 ? soundTempo : sound.Frequency3;

            var tempoFactor = (double) soundTempo / tempoWithoutDelay;

            return (int) (SoundLength.GetSeconds(length) / tempoFactor);
        }

        private DeviceVolumeEnum GetVolume()
        {
            // in Hz 2000 <= f <= 3000
            var increaseVolume = 2000 <= sound.Frequency1 && sound.Frequency1 <= 3000 || 2000 <= sound.Frequency2 && sound.Frequency2 <= 3000;

            // MEDIUM and HIGH take the 0 variant when either frequency lies in that band and the 1
            // variant otherwise; LOW and VERY_HIGH ignore the frequencies, and any other loudness
            // value throws.
            switch (loudness)
            {
                case SoundLoudnessEnum.LOW:
                    return DeviceVolumeEnum.LOW;

                case SoundLoudnessEnum.MEDIUM:
                    return increaseVolume ? DeviceVolumeEnum.MEDIUM0 : DeviceVolumeEnum.MEDIUM1;

                case SoundLoudnessEnum.HIGH:
                    return increaseVolume ? DeviceVolumeEnum.HIGH0 : DeviceVolumeEnum.HIGH1;

                case SoundLoudnessEnum.VERY_HIGH:
                    return DeviceVolumeEnum.VERY_HIGH;

                default:
                    throw new Exception("Missing implementation");
            }
        }
    }
}
