/*
 * Sends this product's requests through one shared ConnectorBase that talks to the device over a
 * serial port picked by vendor and product ID.
 */
using IxviDor.Products.Base.Models.Device;
using IxviDor.Products.Base.Models.Device.RestApi.Connectors;
using IxviDor.Products.Base.Models.Device.RestApi.Requests;

namespace IxviDor.Products.Mc55Touch.Models.Device
{
    public class Connector : ConnectorBase
    {
        /// <summary>
        /// The constructor is private, so Instance is the only Connector.
        /// </summary>
        public static Connector Instance { get; } = new Connector();

        private Connector()
        {
        }

        public override void Execute(AbstractRequest request)
        {
            // The serial connector is created on the first request, not in the constructor.
            if (Connector == null)
            {
                SetRestApiConnector(new SerialPortConnector(DiscoverPortname.VENDOR_ID, DiscoverPortname.MC55_TOUCH_PRO_PRODUCT_ID));
            }

            base.Execute(request);
        }
    }
}
