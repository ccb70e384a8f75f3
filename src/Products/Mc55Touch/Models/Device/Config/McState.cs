/*
 * One step of a state: colour, light effect, sound, output mode, dead-end flag and msToEscalation,
 * serialized in a fixed member order.
 */
using System.Runtime.Serialization;

namespace IxviDor.Products.Mc55Touch.Models.Device.Config
{
    [DataContract]
    public class McState
    {
        /// <summary>
        /// Order fixes the JSON member sequence as r, g, b, lightEffect, sound, outputMode,
        /// deadEnd, msToEscalation.
        /// </summary>
        [DataMember(Order = 1)] public int r;

        [DataMember(Order = 2)] public int g;

        [DataMember(Order = 3)] public int b;

        [DataMember(Order = 4)] public LightEffectEnum lightEffect;

        [DataMember(Order = 5)] public SoundEnum sound;

        [DataMember(Order = 6)] public OutputModeEnum outputMode;

        [DataMember(Order = 7)] public bool deadEnd;
        [DataMember(Order = 8)] public int msToEscalation;

        public McState(Color color, LightEffectEnum lightEffect, SoundEnum sound, OutputModeEnum outputMode,
            bool deadEnd, int msToEscalation)
        {
            r = color.Red;
            g = color.Green;
            b = color.Blue;

            this.lightEffect = lightEffect;
            this.sound = sound;
            this.outputMode = outputMode;
            this.deadEnd = deadEnd;
            this.msToEscalation = msToEscalation;
        }
    }
}
