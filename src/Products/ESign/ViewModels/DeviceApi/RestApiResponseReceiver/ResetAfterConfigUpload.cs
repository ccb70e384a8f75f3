/*
 * Forwards the response and failure of the system reset to the receiver it wraps, so
 * PutConfigReceiver handles the reset outcome with the same callbacks and reset flag it uses for
 * the config upload.
 */
using System.Collections.Generic;
using IxviDor.Products.Base.Models.Device.RestApi;
using IxviDor.Products.Base.Models.Device.RestApi.Responses;

namespace IxviDor.Products.ESign.ViewModels.DeviceApi.RestApiResponseReceiver
{
    public class ResetAfterConfigUpload : ResponseReceiverInterface
    {
        private ResponseReceiverInterface receiver;

        public ResetAfterConfigUpload(ResponseReceiverInterface receiver)
        {
            this.receiver = receiver;
        }

        public void OnResponseReceived(AbstractResponse response)
        {
            receiver.OnResponseReceived(response);
        }

        public void OnFailure(AbstractResponse response, List<string> errorMessages)
        {
            receiver.OnFailure(response, errorMessages);
        }
    }
}
