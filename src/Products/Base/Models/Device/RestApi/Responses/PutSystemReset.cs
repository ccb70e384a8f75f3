/*
 * Response type for the reset request; it adds nothing to the base, and the queue hands it to the
 * receiver without waiting for data.
 */
using IxviDor.Products.Base.Models.Device.RestApi.Requests;
using IxviDor.Products.Base.Models.Device.RestApi.ResponseParser;

namespace IxviDor.Products.Base.Models.Device.RestApi.Responses
{
    public class PutSystemReset : AbstractResponse
    {
        public PutSystemReset(Requests.PutSystemReset request, AbstractResponseParser responseParser) : base(request, responseParser)
        {
        }
    }
}
