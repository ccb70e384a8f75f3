/*
 * Holds the AbstractConnector that device requests go through and tracks whether any request has
 * been sent since the connector was last set. IsInitialized is true only after a connector is set
 * and Execute has run, and setting the connector again clears that state.
 */
using IxviDor.Products.Base.Models.Device.RestApi.Connectors;
using IxviDor.Products.Base.Models.Device.RestApi.Requests;

namespace IxviDor.Products.Base.Models.Device
{
    public abstract class ConnectorBase
    {
        private bool firstRequestSent;

        protected AbstractConnector Connector { get; private set; }

        public void SetRestApiConnector(AbstractConnector connector = null)
        {
            Connector = connector;
            firstRequestSent = false;
        }

        public bool IsInitialized()
        {
            return Connector != null && firstRequestSent;
        }

        public bool IsAutoRefreshingAfterPutConfig()
        {
            return Connector.IsAutoRefreshingAfterPutConfig();
        }

        public virtual void Execute(AbstractRequest request)
        {
            firstRequestSent = true;
            Connector.Execute(request);
        }
    }
}
