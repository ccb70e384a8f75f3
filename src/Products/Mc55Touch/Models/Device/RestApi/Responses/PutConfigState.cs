using IxviDor.Products.Base.Models.Device.RestApi.Responses;
using IxviDor.Products.Base.Models.Device.RestApi.ResponseParser;

namespace IxviDor.Products.Mc55Touch.Models.Device.RestApi.Responses
{
    /// <summary>
    /// Carries no extra data; it exists so that a PutConfigState request maps to its own response type.
    /// </summary>
    public class PutConfigState : AbstractResponse
    {
        public PutConfigState(Requests.PutConfigState request, AbstractResponseParser responseParser) : base(request, responseParser)
        {
        }
    }
}
