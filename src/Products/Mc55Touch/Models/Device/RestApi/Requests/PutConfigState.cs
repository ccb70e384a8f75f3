/*
 * Builds a PUT request that writes one state config to the device and pairs it with the
 * PutConfigState response, which carries nothing beyond its type.
 */
using System.Net.Http;
using IxviDor.Products.Base.Models.Device.RestApi;
using IxviDor.Products.Base.Models.Device.RestApi.Requests;
using IxviDor.Products.Base.Models.Device.RestApi.Responses;
using IxviDor.Products.Base.Models.Device.RestApi.ResponseParser;

namespace IxviDor.Products.Mc55Touch.Models.Device.RestApi.Requests
{
    /// <summary>
    /// Writes one state config; stateConfig is sent unchanged as the request body.
    /// </summary>
    public class PutConfigState : AbstractRequest
    {
        public PutConfigState(ResponseReceiverInterface responseReceiver, string stateNumber, byte[] stateConfig) : base(responseReceiver)
        {
            // The path is a plain concatenation, so stateNumber "3" gives
            // "/api/v1/config/state/3"; stateNumber is neither escaped nor checked.
            HttpMessage = new HttpMessage(HttpMethod.Put, "/api/v1/config/state/" + stateNumber, stateConfig);
        }

        public override AbstractResponse CreateResponse(AbstractResponseParser responseParser)
        {
            return new Responses.PutConfigState(this, responseParser);
        }
    }
}
