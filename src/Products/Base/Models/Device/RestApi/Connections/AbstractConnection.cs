/*
 * Base for a transport to the device. Subclasses write HTTP messages, validate and close the link,
 * supply the parser for replies, and pass incoming data to the receivers registered here. Errors
 * collects text that the request queue passes to failure callbacks.
 */
using System.Threading.Tasks;
using System.Collections.Generic;

using IxviDor.Products.Base.Models.Device.RestApi.ResponseParser;

namespace IxviDor.Products.Base.Models.Device.RestApi.Connections
{
    public abstract class AbstractConnection
    {
        public List<string> Errors { get; } = new List<string>();

        protected List<DataReceiverInterface> dataReceivers = new List<DataReceiverInterface>();

        public abstract void Disconnect();
        public abstract bool Write(HttpMessage httpMessage);
        public abstract Task<bool> Validate();
        public abstract AbstractResponseParser CreateResponseParser();

        public void RegisterReceiver(DataReceiverInterface dataReceiver)
        {
            dataReceivers.Add(dataReceiver);
        }
    }
}
