/*
 * Captures one segment's color channels, light effect and brightness for JSON, with Order fixing
 * the sequence r, g, b, brightness, lightEffect.
 */
using System.Runtime.Serialization;

namespace IxviDor.Products.ESign.Models.Device.Config
{
    [DataContract]
    public class Segment
    {
        [DataMember(Order = 1)]
        private int r;
        [DataMember(Order = 2)]
        private int g;
        [DataMember(Order = 3)]
        private int b;
        [DataMember(Order = 4)]
        private int brightness;
        [DataMember(Order = 5)]
        public LightEffectEnum lightEffect { get; set; }

        /// <summary>
        /// Brightness is 255 when omitted; the color's three channels are read once here into the
        /// segment's own fields.
        /// </summary>
        public Segment(Color color, LightEffectEnum lightEffectEnum, int brightness = 255)
        {
            r = color.Red;
            g = color.Green;
            b = color.Blue;
            lightEffect = lightEffectEnum;
            this.brightness = brightness;
        }
    }
}
