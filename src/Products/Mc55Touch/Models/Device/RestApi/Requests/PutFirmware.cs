/*
 * Request that uploads firmware bytes to the device with PUT /api/v1/firmware and parses the reply
 * as a PutFirmware response.
 */
using System.Net.Http;
using IxviDor.Products.Base.Models.Device.RestApi;
using IxviDor.Products.Base.Models.Device.RestApi.Requests;
using IxviDor.Products.Base.Models.Device.RestApi.Responses;
using IxviDor.Products.Base.Models.Device.RestApi.ResponseParser;
using IxviDor.Products.Mc55Touch.Models.Device.RestApi.Responses;

namespace IxviDor.Products.Mc55Touch.Models.Device.RestApi.Requests
{
    public class PutFirmware : AbstractRequest
    {
        public PutFirmware(ResponseReceiverInterface responseReceiver, byte[] data) : base(responseReceiver)
        {
            HttpMessage = new HttpMessage(HttpMethod.Put, "/api/v1/firmware", data);
        }

        public override AbstractResponse CreateResponse(AbstractResponseParser responseParser)
        {
            return new Responses.PutFirmware(this, responseParser);
        }
    }
}
