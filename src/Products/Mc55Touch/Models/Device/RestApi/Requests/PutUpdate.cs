/*
 * Request that sends PUT /api/v1/update with no body and parses the reply as a PutUpdate response.
 */
using System.Net.Http;
using IxviDor.Products.Base.Models.Device.RestApi;
using IxviDor.Products.Base.Models.Device.RestApi.Requests;
using IxviDor.Products.Base.Models.Device.RestApi.Responses;
using IxviDor.Products.Base.Models.Device.RestApi.ResponseParser;
using IxviDor.Products.Mc55Touch.Models.Device.RestApi.Responses;

namespace IxviDor.Products.Mc55Touch.Models.Device.RestApi.Requests
{
    public class PutUpdate : AbstractRequest
    {
        public PutUpdate(ResponseReceiverInterface responseReceiver) : base(responseReceiver)
        {
            HttpMessage = new HttpMessage(HttpMethod.Put, "/api/v1/update", null);
        }

        public override AbstractResponse CreateResponse(AbstractResponseParser responseParser)
        {
            return new Responses.PutUpdate(this, responseParser);
        }
    }
}
