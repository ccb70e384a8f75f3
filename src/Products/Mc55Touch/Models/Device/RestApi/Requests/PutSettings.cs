/*
 * Request that sends a Settings message with PUT /api/v1/settings. The body is the message's
 * ToString text converted by Unicode.GetByteArray, and the reply is parsed as a PutSettings
 * response.
 */
using System.Net.Http;
using IxviDor.Main.Models.Utilities;
using IxviDor.Products.Base.Models.Device.RestApi;
using IxviDor.Products.Base.Models.Device.RestApi.Requests;
using IxviDor.Products.Base.Models.Device.RestApi.Responses;
using IxviDor.Products.Base.Models.Device.RestApi.ResponseParser;
using IxviDor.Products.Mc55Touch.Models.Device.RestApi.Messages;
using IxviDor.Products.Mc55Touch.Models.Device.RestApi.Responses;

namespace IxviDor.Products.Mc55Touch.Models.Device.RestApi.Requests
{
    public class PutSettings : AbstractRequest
    {
        public PutSettings(ResponseReceiverInterface responseReceiver, Settings settings) : base(responseReceiver)
        {
            HttpMessage = new HttpMessage(HttpMethod.Put, "/api/v1/settings", Unicode.GetByteArray(settings.ToString()));
        }

        public override AbstractResponse CreateResponse(AbstractResponseParser responseParser)
        {
            return new Responses.PutSettings(this, responseParser);
        }
    }
}
