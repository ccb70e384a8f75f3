/*
 * Sends the given bytes as the body of a PUT to /api/v1/config, and pairs the request with
 * Responses.PutConfig, which adds nothing to the base response.
 */
using System.Net.Http;
using IxviDor.Products.Base.Models.Device.RestApi;
using IxviDor.Products.Base.Models.Device.RestApi.Requests;
using IxviDor.Products.Base.Models.Device.RestApi.ResponseParser;

namespace IxviDor.Products.ESign.Models.Device.RestApi.Requests
{
    public class PutConfig : AbstractRequest
    {
        /// <summary>
        /// The config bytes go to HttpMessage with no checks in this class.
        /// </summary>
        public PutConfig(ResponseReceiverInterface responseReceiver, byte[] config) : base(responseReceiver)
        {
            HttpMessage = new HttpMessage(HttpMethod.Put, "/api/v1/config", config);
        }

        public override Base.Models.Device.RestApi.Responses.AbstractResponse CreateResponse(AbstractResponseParser responseParser)
        {
            return new Responses.PutConfig(this, responseParser);
        }
    }
}
