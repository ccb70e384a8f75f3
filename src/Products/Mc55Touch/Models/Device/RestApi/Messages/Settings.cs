/*
 * REST message wrapping a dictionary with npn and pnp flags, built either from JSON text or from
 * two booleans.
 */
using System.Collections.Generic;
using IxviDor.Products.Base.Models.Device.RestApi.Messages;

namespace IxviDor.Products.Mc55Touch.Models.Device.RestApi.Messages
{
    public class Settings : AbstractJsonMessage
    {
        public Settings(Dictionary<string, object> data) : base(data)
        {
            
        }

        public static Settings FromString(string json)
        {
            return new Settings(JsonToDictionary(json));
        }
        
        /// <summary>
        /// Takes npn first, then pnp; PutConfig passes them in that order.
        /// </summary>
        public static Settings From(bool npn, bool pnp)
        {
            return new Settings(new Dictionary<string, object>()
            {
                { "npn", npn },
                { "pnp", pnp },
            });
        }

        /// <summary>
        /// Reads the pnp entry; GetConfig negates it to set OutputInverted.
        /// </summary>
        public bool GetPnp()
        {
            return data["pnp"];
        }
    }
}
