/*
 * Sends requests to a device over a serial port that it finds by USB vendor and product ID. The
 * first request, and any request after the port has closed, triggers a lookup. Exactly one
 * matching port yields a new connection and RestApi queue, which then receive every request. With
 * no matching port, or with several, the request's receiver gets an immediate failure and nothing
 * is queued.
 */
using System.Collections.Generic;

using IxviDor.Main.Views;
using IxviDor.Products.Base.Models.Device.RestApi.Connections;
using IxviDor.Products.Base.Models.Device.RestApi.Requests;

namespace IxviDor.Products.Base.Models.Device.RestApi.Connectors
{
	public class SerialPortConnector : AbstractConnector
	{
        private readonly string vendorId;
		private readonly string productId;

        protected SerialPortConnection Connection { get; set; }

		public SerialPortConnector(string vendorId, string productId)
		{
			this.vendorId = vendorId;
			this.productId = productId;
		}

        public override void Execute(AbstractRequest request)
        {
            // A closed port is dropped together with its queue, so the lines below look for the
            // device again instead of writing to a dead connection.
            if (Connection != null && !Connection.IsOpen())
            {
                Connection = null;
                Api = null;
            }

            if (Api == null)
            {
                Connect();
            }

            if (Api == null)
            {
                request.ResponseReceiver.OnFailure(
                    null,
                    new List<string> { Properties.Resources.Device_Error_NoConnectedDeviceFound }
                );
                return;
            }

            Api.AddRequest(request);
        }

        private void Connect()
        {
            var availablePortNames = DiscoverPortname.GetAll(vendorId, productId);

            // Several matching devices count as ambiguous: a popup is shown and Api stays null, so
            // Execute reports that no device was found.
            if (availablePortNames.Count > 1)
            {
                MessagePopup.CreateErrorMessagePopup(
                    Properties.Resources.Device_Error_MultipleESignsFound
                ).Show();
                return;
            }

            if (availablePortNames.Count == 0)
            {
                // No device is connected. That's ok.
                return;
            }

            Connection = new SerialPortConnection(availablePortNames[0]);
            Api = new RestApi(Connection);
        }

        public override bool IsAutoRefreshingAfterPutConfig()
        {
            return false;
        }
    }
}
