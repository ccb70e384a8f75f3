/*
 * Builds a GET request for the device settings and pairs it with the matching response type, which
 * is created from a parser when the reply arrives.
 */
using System.Net.Http;
using IxviDor.Products.Base.Models.Device.RestApi;
using IxviDor.Products.Base.Models.Device.RestApi.Requests;
using IxviDor.Products.Base.Models.Device.RestApi.Responses;
using IxviDor.Products.Base.Models.Device.RestApi.ResponseParser;

namespace IxviDor.Products.Mc55Touch.Models.Device.RestApi.Requests
{
    /// <summary>
    /// Reads the device settings from the same path that PutSettings writes to.
    /// </summary>
    public class GetSettings : AbstractRequest
    {
        public GetSettings(ResponseReceiverInterface responseReceiver) : base(responseReceiver)
        {
            HttpMessage = new HttpMessage(HttpMethod.Get, "/api/v1/settings");
        }

        /// <summary>
        /// The returned Responses.GetSettings is the type that offers GetMessage for reading the
        /// body.
        /// </summary>
        public override AbstractResponse CreateResponse(AbstractResponseParser responseParser)
        {
            return new Responses.GetSettings(this, responseParser);
        }
    }
}
