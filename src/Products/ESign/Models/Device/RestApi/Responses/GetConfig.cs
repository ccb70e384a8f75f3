/*
 * Wraps the reply to a GET config request. GetFile builds a new ConfigFile from the raw body on
 * each call, so repeated calls give separate objects.
 */
using IxviDor.Products.Base.Models.ConfigFile;
using IxviDor.Products.Base.Models.Device.RestApi.ResponseParser;

namespace IxviDor.Products.ESign.Models.Device.RestApi.Responses
{
    public class GetConfig : Base.Models.Device.RestApi.Responses.AbstractResponse
    {
        public GetConfig(Requests.GetConfig request, AbstractResponseParser responseParser) : base(request, responseParser)
        {
        }

        public ConfigFile GetFile()
        {
            return new ConfigFile(this.GetRawBody());
        }
    }
}
