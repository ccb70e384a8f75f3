/*
 * Handles the device's response to a config upload. When the connector auto-refreshes after
 * PutConfig, the upload counts as done at once. Otherwise the receiver requests a system reset to
 * normal mode after one second and treats the reset's response as the end of the upload.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using System.Windows;
using IxviDor.Main.ViewModels;
using IxviDor.Products.Base.Models.Device.RestApi;
using IxviDor.Products.Base.Models.Device.RestApi.Requests;
using IxviDor.Products.Base.Models.Device.RestApi.Responses;
using IxviDor.Products.ESign.Models.Device;
using IxviDor.Products.ESign.Models.Device.RestApi;

namespace IxviDor.Products.ESign.ViewModels.DeviceApi.RestApiResponseReceiver
{
    public class PutConfigReceiver : ResponseReceiverInterface
    {
        private Action successAction;
        private Action<List<string>> errorAction;
        private bool requestResetActive = false;

        public PutConfigReceiver(Action successAction, Action<List<string>> errorAction)
        {
            this.errorAction = errorAction;
            this.successAction = successAction;
        }
        public void OnResponseReceived(AbstractResponse response)
        {
            // The flag turns the second call, which comes from the reset response through
            // ResetAfterConfigUpload, into the success path.
            if (Connector.Instance.IsAutoRefreshingAfterPutConfig() || requestResetActive)
            {
                Section.GetInstance().HideLoadIndicator();
                successAction();
                return;
            }

            // The flag is set before the delay so only one reset is requested. If the reset fails,
            // that failure also reaches errorAction through OnFailure.
            requestResetActive = true;
            Task.Delay(1000).ContinueWith(task =>
            {
                ResetAfterConfigUpload resetReceiver = new ResetAfterConfigUpload(this);
                Connector.Instance.Execute(new Base.Models.Device.RestApi.Requests.PutSystemReset(resetReceiver, SystemResetTypes.TO_NORMAL));
            });
        }

        public void OnFailure(AbstractResponse response, List<string> errorMessages)
        {
            errorAction(errorMessages);
        }
    }
}
