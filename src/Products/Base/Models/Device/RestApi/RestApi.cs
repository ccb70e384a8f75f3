/*
 * Front for one connection's request queue; each request added here joins a queue that sends
 * requests one at a time.
 */
using IxviDor.Products.Base.Models.Device.RestApi.Connections;
using IxviDor.Products.Base.Models.Device.RestApi.Requests;

namespace IxviDor.Products.Base.Models.Device.RestApi
{
    public class RestApi
    {
        RestApiQueue queue;

        public RestApi(AbstractConnection connection)
        {
            queue = new RestApiQueue(connection);
        }

        public void AddRequest(AbstractRequest request)
        {
            queue.AddRequest(request);
        }
    }
}
