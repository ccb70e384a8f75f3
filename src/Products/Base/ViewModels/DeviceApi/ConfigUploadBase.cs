/*
 * Shared base for uploading a configuration to a device: subclasses implement Start and the
 * validation step, and report their outcome through the protected finishers, which hide the load
 * indicator before showing a success or error popup.
 */
using System.Collections.Generic;
using IxviDor.Main.ViewModels;
using IxviDor.Main.Views;
using IxviDor.Products.Base.Models.Configurator.Config;
using IxviDor.Products.Base.Models.Device.RestApi;
using IxviDor.Products.Base.Models.Device.RestApi.Messages;

namespace IxviDor.Products.Base.ViewModels.DeviceApi
{
    public abstract class ConfigUploadBase
    {
        public abstract ConfigBase GetValidateConfigFromInfo(Info info);

        public abstract void Start();
        
        protected void OnFailure(List<string> errorMessages)
        {
            // Only the last message in the list is shown; an empty list gives an empty text under
            // the generic failure title.
            string concreteReason = "";
            if (errorMessages.Count > 0)
            {
                concreteReason = errorMessages[^1];
            }

            FinishWithErrorMessage(Properties.Resources.Device_Error_ConfigSentFailed, concreteReason);
        }

        protected void FinishWithSuccessMessage()
        {
            Section.GetInstance().HideLoadIndicator();
            MessagePopup.CreateSuccessMessagePopup(Properties.Resources.Device_Message_ConfigSent).Show();
        }

        protected void FinishWithErrorMessage(string title, string text)
        {
            Section.GetInstance().HideLoadIndicator();
            MessagePopup.CreateErrorMessagePopup(title, text).Show();
        }
    }
}
