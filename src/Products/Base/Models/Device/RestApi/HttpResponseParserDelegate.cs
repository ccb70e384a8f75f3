/*
 * Parser callback target that reports a reply as complete once the base delegate holds a parsed
 * response object.
 */
using HttpMachine;

namespace IxviDor.Products.Base.Models.Device.RestApi
{
    public class HttpResponseParserDelegate : HttpParserDelegate
    {
        public bool IsMessageEndReached()
        {
            return HttpRequestResponse != null;
        }
    }
}
