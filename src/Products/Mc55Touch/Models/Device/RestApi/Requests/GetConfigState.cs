using System.Net.Http;
using IxviDor.Products.Base.Models.Device.RestApi;
using IxviDor.Products.Base.Models.Device.RestApi.Requests;
using IxviDor.Products.Base.Models.Device.RestApi.Responses;
using IxviDor.Products.Base.Models.Device.RestApi.ResponseParser;

namespace IxviDor.Products.Mc55Touch.Models.Device.RestApi.Requests
{
    /// <summary>
    /// Reads one state config from the same path that PutConfigState writes to; stateNumber is
    /// appended unchanged.
    /// </summary>
    public class GetConfigState : AbstractRequest
    {
        public GetConfigState(ResponseReceiverInterface responseReceiver, string stateNumber) : base(responseReceiver)
        {
            HttpMessage = new HttpMessage(HttpMethod.Get, "/api/v1/config/state/" + stateNumber);
        }

        public override AbstractResponse CreateResponse(AbstractResponseParser responseParser)
        {
            return new Responses.GetConfigState(this, responseParser);
        }
    }
}
