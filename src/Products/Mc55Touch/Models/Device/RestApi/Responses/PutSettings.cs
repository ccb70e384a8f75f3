using IxviDor.Products.Base.Models.Device.RestApi.Responses;
using IxviDor.Products.Base.Models.Device.RestApi.ResponseParser;

namespace IxviDor.Products.Mc55Touch.Models.Device.RestApi.Responses
{
    /// <summary>
    /// Carries no extra data; it exists so that a PutSettings request maps to its own response type.
    /// </summary>
    public class PutSettings : AbstractResponse
    {
        public PutSettings(Requests.PutSettings request, AbstractResponseParser responseParser) : base(request, responseParser)
        {
        }
    }
}
