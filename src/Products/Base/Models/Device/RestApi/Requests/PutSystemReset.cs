/*
 * Asks the device to reset with a bodyless PUT whose last path segment is the given reset type;
 * the queue does not wait for a reply.
 */
using System.Net.Http;
using IxviDor.Products.Base.Models.Device.RestApi.Responses;
using IxviDor.Products.Base.Models.Device.RestApi.ResponseParser;

namespace IxviDor.Products.Base.Models.Device.RestApi.Requests
{
    public class PutSystemReset : AbstractRequest
    {
        public PutSystemReset(ResponseReceiverInterface responseReceiver, string systemResetType) : base(responseReceiver)
        {
            HttpMessage = new HttpMessage(HttpMethod.Put, "/api/v1/system/reset/" + systemResetType, null);
            ExpectsResponse = false;
        }

        public override AbstractResponse CreateResponse(AbstractResponseParser responseParser)
        {
            return new Responses.PutSystemReset(this, responseParser);
        }
    }
}
