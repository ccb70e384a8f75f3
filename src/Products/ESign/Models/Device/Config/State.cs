/*
 * Pairs a list of segments with one sound to form one device state, and serializes itself to JSON
 * the same way Config does. A new State starts with no segments and a silent sound.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;
using IxviDor.Main.Models.Device.Config;
using IxviDor.Main.Models.Utilities;

namespace IxviDor.Products.ESign.Models.Device.Config
{
    [DataContract]
    public class State
    {
        public string Stringify()
        {
            return JSON.Stringify(new System.Runtime.Serialization.Json.DataContractJsonSerializer(typeof(State)), this);
        }

        [DataMember]
        public List<Segment> Segments { get; private set; } = new List<Segment>();

        [DataMember]
        public Sound Sound { get; set; } = new Sound(ToneModeEnum.OFF);
    }
}
