/*
 * Holds the pnp and npn flags and stringifies them to JSON. CreateConfigFile stores the result as
 * settings.json, and PutConfig copies both flags into the REST settings message.
 */
using System.Runtime.Serialization;
using System.Runtime.Serialization.Json;
using IxviDor.Main.Models.Utilities;

namespace IxviDor.Products.Mc55Touch.Models.Device.Config
{
    [DataContract]
    public class Settings
    {
        [DataMember] public bool pnp;

        [DataMember] public bool npn;

        public Settings(bool pnp, bool npn)
        {
            this.pnp = pnp;
            this.npn = npn;
        }

        public string Stringify()
        {
            return JSON.Stringify(new DataContractJsonSerializer(typeof(Settings)), this);
        }
    }
}
