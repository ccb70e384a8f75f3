/*
 * Base for device messages held as a JSON object: top-level keys map to deserialized values that
 * subclasses read by key, and ToString serializes the dictionary back to JSON.
 */
using Newtonsoft.Json;
using System.Collections.Generic;

namespace IxviDor.Products.Base.Models.Device.RestApi.Messages
{
    public abstract class AbstractJsonMessage
    {
        protected Dictionary<string, dynamic> data;

        public AbstractJsonMessage(Dictionary<string, dynamic> data)
        {
            this.data = data;
        }

        protected static Dictionary<string, dynamic> JsonToDictionary(string json)
        {
            return JsonConvert.DeserializeObject<Dictionary<string, dynamic>>(json);
        }

        public override string ToString()
        {
            return JsonConvert.SerializeObject(data);
        }
    }
}
