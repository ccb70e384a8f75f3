/*
 * Marks the reply to a PUT config request and only forwards the request and parser to the base
 * response.
 */
using IxviDor.Products.Base.Models.Device.RestApi.ResponseParser;

namespace IxviDor.Products.ESign.Models.Device.RestApi.Responses
{
    public class PutConfig : Base.Models.Device.RestApi.Responses.AbstractResponse
    {
        public PutConfig(Requests.PutConfig request, AbstractResponseParser responseParser) : base(request, responseParser)
        {
        }
    }
}
