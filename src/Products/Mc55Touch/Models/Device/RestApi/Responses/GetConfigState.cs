using IxviDor.Products.Base.Models.Device.RestApi.Responses;
using IxviDor.Products.Base.Models.Device.RestApi.ResponseParser;

namespace IxviDor.Products.Mc55Touch.Models.Device.RestApi.Responses
{
    public class GetConfigState : AbstractResponse
    {
        public GetConfigState(Requests.GetConfigState request, AbstractResponseParser responseParser) : base(request, responseParser)
        {
        }

        /// <summary>
        /// Null when the device holds no such state: an empty body or JSON null.
        /// </summary>
        public Config.StateConfig? GetStateConfig()
        {
            var body = GetStringBody();
            return body.Trim().Length == 0 ? null : Config.StateConfig.Parse(body);
        }
    }
}
