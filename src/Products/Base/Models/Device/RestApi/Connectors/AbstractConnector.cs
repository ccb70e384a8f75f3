/*
 * Base for the object that ConnectorBase sends requests through; subclasses keep a RestApi queue
 * in Api and answer IsAutoRefreshingAfterPutConfig.
 */
using IxviDor.Products.Base.Models.Device.RestApi.Requests;

namespace IxviDor.Products.Base.Models.Device.RestApi.Connectors
{
    public abstract class AbstractConnector
    {
        protected Base.Models.Device.RestApi.RestApi Api { get; set; }

        public abstract void Execute(AbstractRequest request);
        public abstract bool IsAutoRefreshingAfterPutConfig();
    }
}
