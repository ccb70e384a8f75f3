/*
 * Describes a whole device configuration for JSON: segment count, siren, orientation, reload flag,
 * a color string and a list of states. Only members marked DataMember are written, private fields
 * included. Stringify hands a DataContractJsonSerializer for this type to JSON.Stringify.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using IxviDor.Main.Models.Device.Config;
using IxviDor.Main.Models.Utilities;

namespace IxviDor.Products.ESign.Models.Device.Config
{
    [DataContract]
    public class Config
    {
        [DataMember]
        private int segmentCount;

        [DataMember]
        private bool hasSiren;

        [DataMember]
        private bool isUpsideDown;

        [DataMember]
        private bool fastReload;

        [DataMember]
        private string ident;

        [DataMember]
        private string color;

        [DataMember]
        public List<State> States { get; } = new List<State>();

        /// <summary>
        /// The parameter order is segments, siren, color, upside-down, fast reload, which is not
        /// the field order, so positional callers must follow this list.
        /// </summary>
        public Config(int segmentCount, bool hasSiren, string color, bool isUpsideDown, bool fastReload)
        {
            this.hasSiren = hasSiren;
            this.segmentCount = segmentCount;
            this.isUpsideDown = isUpsideDown;
            this.fastReload = fastReload;
            this.color = color;
            // A new GUID is drawn on every construction, so two configs built from equal arguments
            // still serialize differently.
            ident = Guid.NewGuid().ToString();
        }

        public string Stringify()
        {
            return JSON.Stringify(new System.Runtime.Serialization.Json.DataContractJsonSerializer(typeof(Config)), this);
        }
    }
}
