/*
 * Base for one device request. Subclasses set the message to send and build the matching response
 * around the connection's parser; the receiver gets the outcome.
 */
using IxviDor.Products.Base.Models.Device.RestApi.Responses;
using IxviDor.Products.Base.Models.Device.RestApi.ResponseParser;

namespace IxviDor.Products.Base.Models.Device.RestApi.Requests
{
    public abstract class AbstractRequest
    {
        public HttpMessage HttpMessage { get; protected set; }
        public ResponseReceiverInterface ResponseReceiver { get; }
        /// <summary>
        /// When false, the queue reports success right after starting the write and does not wait
        /// for a reply.
        /// </summary>
        public bool ExpectsResponse { get; protected set; } = true;

        public AbstractRequest(ResponseReceiverInterface responseReceiver)
        {
            ResponseReceiver = responseReceiver;
        }

        public abstract AbstractResponse CreateResponse(AbstractResponseParser responseParser);
    }
}
