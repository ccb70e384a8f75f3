/*
 * Adapts two callbacks to the response-receiver interface for a device info request: a successful
 * response is unpacked into its Info message and handed to the success callback, and a failure
 * passes the error messages straight to the error callback. The success path casts the response to
 * GetInfo, so it expects only that response type.
 */
using System;
using System.Collections.Generic;
using IxviDor.Products.Base.Models.Configurator.Config;
using IxviDor.Products.Base.Models.Device.RestApi;
using IxviDor.Products.Base.Models.Device.RestApi.Responses;
using Messages = IxviDor.Products.Base.Models.Device.RestApi.Messages;

namespace IxviDor.Products.Base.ViewModels.DeviceApi.RestApiResponseReceiver
{
    public class GetInfoActionReceiver : ResponseReceiverInterface
    {
        private Action<Messages.Info> successAction;
        private Action<List<string>> errorAction;
        public GetInfoActionReceiver(Action<Messages.Info> successAction, Action<List<string>> errorAction)
        {
            this.errorAction = errorAction;
            this.successAction = successAction;
        }

        public void OnResponseReceived(AbstractResponse response)
        {
            Messages.Info info = ((GetInfo) response).GetMessage();  

            successAction.Invoke(info);
        }

        public void OnFailure(AbstractResponse response, List<string> errorMessages)
        {
            errorAction.Invoke(errorMessages);
        }
    }
}
