/*
 * Device-side state config made of states and an optional numeric mode, with JSON Stringify and
 * Parse. CreateConfigFile writes it as state_config_N.json, and PutConfig sends it as the body of
 * a state request.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Json;
using IxviDor.Main.Models.Utilities;

namespace IxviDor.Products.Mc55Touch.Models.Device.Config
{
    [DataContract]
    public class StateConfig
    {
        [DataMember] public List<State> states { get; set; }

        /// <summary>
        /// Nullable, so a config without a mode serializes mode as null.
        /// </summary>
        [DataMember] public int? mode { get; set; }

        public StateConfig(List<State> states, int? mode)
        {
            this.states = states;
            this.mode = mode;
        }

        public string Stringify()
        {
            return JSON.Stringify(new DataContractJsonSerializer(typeof(StateConfig)), this);
        }

        public static StateConfig Parse(string json)
        {
            return (StateConfig)JSON.Parse(new DataContractJsonSerializer(typeof(StateConfig)), json);
        }
    }
}
