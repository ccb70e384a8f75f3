/*
 * Describes a GET of /api/v1/config with no body. CreateResponse wraps the reply in the matching
 * Responses.GetConfig, through which callers read it as a ConfigFile.
 */
using System.Net.Http;
using IxviDor.Products.Base.Models.Device.RestApi;
using IxviDor.Products.Base.Models.Device.RestApi.Requests;
using IxviDor.Products.Base.Models.Device.RestApi.ResponseParser;

namespace IxviDor.Products.ESign.Models.Device.RestApi.Requests
{
    public class GetConfig : AbstractRequest
    {
        public GetConfig(ResponseReceiverInterface responseReceiver) : base(responseReceiver)
        {
            HttpMessage = new HttpMessage(HttpMethod.Get, "/api/v1/config");
        }

        /// <summary>
        /// Each request type picks its own response type here, while the parser comes from the
        /// caller.
        /// </summary>
        public override Base.Models.Device.RestApi.Responses.AbstractResponse CreateResponse(AbstractResponseParser responseParser)
        {
            return new Responses.GetConfig(this, responseParser);
        }
    }
}
