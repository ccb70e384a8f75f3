/*
 * Requests device info with a bodyless GET of /api/v1/info; its response type parses the reply
 * body into an Info message.
 */
using System.Net.Http;

using IxviDor.Products.Base.Models.Device.RestApi.Responses;
using IxviDor.Products.Base.Models.Device.RestApi.ResponseParser;

namespace IxviDor.Products.Base.Models.Device.RestApi.Requests
{
    public class GetInfo : AbstractRequest
    {
        public GetInfo(ResponseReceiverInterface responseReceiver) : base(responseReceiver)
        {
            HttpMessage = new HttpMessage(HttpMethod.Get, "/api/v1/info", null);
        }

        public override AbstractResponse CreateResponse(AbstractResponseParser responseParser)
        {
            return new Responses.GetInfo(this, responseParser);
        }
    }
}
