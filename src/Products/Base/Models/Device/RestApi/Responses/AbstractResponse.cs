/*
 * Ties a request to the parser for its reply and forwards each call to that parser. The queue
 * feeds it received chunks until IsMessageEndReached is true, then hands it to the request's
 * receiver.
 */
using IxviDor.Products.Base.Models.Device.RestApi.Requests;
using IxviDor.Products.Base.Models.Device.RestApi.ResponseParser;

namespace IxviDor.Products.Base.Models.Device.RestApi.Responses
{
    public class AbstractResponse
    {
        public AbstractRequest Request { get; set; }

        AbstractResponseParser responseParser;

        public AbstractResponse(AbstractRequest request, AbstractResponseParser responseParser)
        {
            this.responseParser = responseParser;
            Request = request;
        }

        public void AddBinaryData(byte[] data)
        {
            responseParser.AddBinaryData(data);
        }

        public bool IsMessageEndReached()
        {
            return responseParser.IsMessageEndReached();
        }

        public string GetStringBody()
        {
            return responseParser.GetStringBody();
        }

        /// <summary>
        /// Unlike GetRaw, the result depends on the parser: MultiResponseParser returns only the
        /// body.
        /// </summary>
        public byte[] GetRawBody()
        {
            return responseParser.GetRawBody();
        }

        public string GetRaw()
        {
            return responseParser.GetRaw();
        }
    }
}
