/*
 * One step in the configurator's sequence for a single state: color, brightness, light effect,
 * sound, output switch and the delay before the step starts. It converts to and from the
 * device-level McState; that conversion drops or fixes some fields, so a round trip is not exact.
 */
using System;
using System.Runtime.Serialization;
using IxviDor.Main.Models.Configurator.Config;
using IxviDor.Products.Mc55Touch.Models.Configurator.Config.DeviceConfigGenerator;
using IxviDor.Products.Mc55Touch.Models.Device.Config;
using Color = IxviDor.Main.Models.Configurator.Config.Color;

namespace IxviDor.Products.Mc55Touch.Models.Configurator.Config
{
    [DataContract]
    public class McState
    {
        [DataMember]
        public Color color = Color.GetDefaultGreen();
        [DataMember]
        public double brightness = 100;

        [DataMember]
        public LightEffectEnum lightEffect = LightEffectEnum.CONTINUOUS;

        [DataMember]
        public bool isOutputActive;

        [DataMember]
        public SoundEnum sound;

        [DataMember]
        public bool deadEnd;

        [DataMember]
        public int msToEscalation;

        /// <summary>
        /// Only the delay is set here; every other field keeps its initializer default, which is
        /// green, brightness 100, continuous effect, output inactive, the enum default sound and
        /// deadEnd false.
        /// </summary>
        public McState(int msToEscalation)
        {
            this.msToEscalation = msToEscalation;
        }

        public static McState CreateOffMcState()
        {
            // An all-off step: black color, OFF effect, zero brightness and no delay. Sound and
            // output keep their defaults.
            return new McState(0)
            {
                color = new Color(0, 0, 0),
                lightEffect = LightEffectEnum.OFF,
                brightness = 0,
            };
        }

        /// <summary>
        /// A delay of 0 marks the step active from the start. Otherwise the milliseconds are shown
        /// as seconds rounded to two decimals, for example 1500 gives 1.5 and 2250 gives 2.25.
        /// </summary>
        public string GetDescription()
        {
            if (msToEscalation == 0)
            {
                return Properties.Resources.State_Description_FromStart;
            }

            return string.Format(
                Properties.Resources.State_Description_AfterXSeconds,
                Math.Round(msToEscalation / 1000.0, 2)
            );
        }

        public static McState FromDeviceConfig(Models.Device.Config.McState mcState)
        {
            // Brightness is not read from the device and stays at its default of 100, and deadEnd
            // is always reset to false. Any positive output mode counts as active, and the delay
            // is copied unchanged; State.FromDeviceConfig reassigns it afterwards.
            return new McState(mcState.msToEscalation)
            {
                deadEnd = false,
                sound = mcState.sound,
                isOutputActive = mcState.outputMode > 0,
                lightEffect = mcState.lightEffect,
                color = new Color(mcState.r, mcState.g, mcState.b),
            };
        }

        /// <summary>
        /// The output mode comes from the config-wide setting, so a step only switches output on or
        /// off. An inactive step always sends OFF.
        /// </summary>
        public static Models.Device.Config.McState ToDeviceConfig(
            McState mcState,
            Config config,
            bool enableColorCorrection
        )
        {
            // ColorGenerator combines the color with brightness and the color-correction flag into
            // the device color.
            return new Models.Device.Config.McState(
                new ColorGenerator(
                    mcState.color,
                    mcState.brightness,
                    false,
                    enableColorCorrection
                ).Generate(),
                mcState.lightEffect,
                mcState.sound,
                mcState.isOutputActive ? config.OutputMode : OutputModeEnum.OFF,
                mcState.deadEnd,
                mcState.msToEscalation
            );
        }
    }
}
