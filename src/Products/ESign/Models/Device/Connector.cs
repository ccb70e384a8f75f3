/*
 * Provides one shared connector instance, since the constructor is private. The first Execute with
 * no connector set installs a SerialPortConnector built from two fixed identifier strings, so a
 * connector set earlier is kept; every request then goes to the base class.
 */
using IxviDor.Products.Base.Models.Device;
using IxviDor.Products.Base.Models.Device.RestApi.Connectors;
using IxviDor.Products.Base.Models.Device.RestApi.Requests;

namespace IxviDor.Products.ESign.Models.Device
{
    public class Connector : ConnectorBase
    {
        public static Connector Instance { get; } = new Connector();

        private Connector()
        {
        }

        public override void Execute(AbstractRequest request)
        {
            if (Connector == null)
            {
                SetRestApiConnector(new SerialPortConnector("303A", "80F3"));
            }

            base.Execute(request);
        }
    }
}
