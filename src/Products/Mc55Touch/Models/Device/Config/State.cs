/*
 * One state as a list of McState steps plus a description. The constructor leaves description
 * null, so it is set afterwards where needed.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace IxviDor.Products.Mc55Touch.Models.Device.Config
{
    [DataContract]
    public class State
    {
        [DataMember] public List<McState> mcState { get; set; }

        [DataMember] public string description { get; set; }

        public State(List<McState> mcState)
        {
            this.mcState = mcState;
        }
    }
}
