/*
 * Wraps the device's reply to GetSettings and turns its string body into a Settings message on
 * request.
 */
using IxviDor.Products.Base.Models.Device.RestApi.Responses;
using IxviDor.Products.Base.Models.Device.RestApi.ResponseParser;

namespace IxviDor.Products.Mc55Touch.Models.Device.RestApi.Responses
{
    public class GetSettings : AbstractResponse
    {
        public GetSettings(Requests.GetSettings request, AbstractResponseParser responseParser) : base(request, responseParser)
        {
        }

        /// <summary>
        /// The body is parsed anew on each call; nothing is cached here.
        /// </summary>
        public Messages.Settings GetMessage()
        {
            return Messages.Settings.FromString(GetStringBody());
        }
    }
}
