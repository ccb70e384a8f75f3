/*
 * Tracks a firmware system-reset request the same way as the other firmware receivers: the loading
 * indicator appears when the receiver is constructed and is hidden on either outcome. Unlike the
 * upload and update receivers, success shows a success popup before calling onFinish.
 */
using System.Collections.Generic;
using IxviDor.Products.Base.Models.Device.RestApi;
using IxviDor.Products.Base.Models.Device.RestApi.Responses;
using Section = IxviDor.Main.ViewModels.Section;
using Main = IxviDor.Main;

namespace IxviDor.Products.Mc55Touch.ViewModels.Sections.Device.RestApiResponseReceiver
{
    public class PutFirmwareSystemResetReceiver : ResponseReceiverInterface
    {
        readonly System.Action onFinish;

        public PutFirmwareSystemResetReceiver(System.Action onFinish)
        {
            this.onFinish = onFinish;
            Section.GetInstance().ShowLoadIndicator(Properties.Resources.FirmwareUpdate_Progress_UploadingFirmware);
        }

        public void OnResponseReceived(AbstractResponse response)
        {
            Section.GetInstance().HideLoadIndicator();

            string message = Properties.Resources.FirmwareUpdate_Message_FirmwareUpdateSuccess_Text;
            Main.Views.MessagePopup.CreateSuccessMessagePopup(Properties.Resources.FirmwareUpdate_Message_Title, message, null).Show();

            this.onFinish.Invoke();
        }

        /// <summary>
        /// Failure shows the generic firmware error popup and ignores errorMessages. It does not
        /// call onFinish, so anything waiting on that callback is not notified.
        /// </summary>
        public void OnFailure(AbstractResponse response, List<string> errorMessages)
        {
            Section.GetInstance().HideLoadIndicator();

            string message = Properties.Resources.FirmwareUpdate_Message_FirmwareUpdateError_Text;
            Main.Views.MessagePopup.CreateErrorMessagePopup(Properties.Resources.FirmwareUpdate_Message_Title, message, null).Show();
        }
    }
}
