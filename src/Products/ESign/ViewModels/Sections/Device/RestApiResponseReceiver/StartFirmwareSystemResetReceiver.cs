/*
 * Finishes a firmware update after the device has been asked to reset into its bootloader. The
 * constructor shows a loading indicator. On a response it waits three seconds, looks for the
 * bootloader disk, writes the firmware bytes there as esign.uf2, and reports success or an error
 * in a popup. Failure hides the indicator and shows the error popup.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Threading.Tasks;
using IxviDor.Main.ViewModels;
using IxviDor.Main.Views;
using IxviDor.Products.Base.Models.Device;
using IxviDor.Products.Base.Models.Device.RestApi;
using IxviDor.Products.Base.Models.Device.RestApi.Responses;
using IxviDor.Properties;

namespace IxviDor.Products.ESign.ViewModels.Sections.Device.RestApiResponseReceiver;

public class StartFirmwareSystemResetReceiver : ResponseReceiverInterface
{
    private byte[] firmwareData;

    private Action onFinish;

    public StartFirmwareSystemResetReceiver(byte[] firmwareData, Action onFinish)
    {
        this.onFinish = onFinish;
        this.firmwareData = firmwareData;
        Section.GetInstance().ShowLoadIndicator(Resources.FirmwareUpdate_Progress_UploadingFirmware);
    }

    public void OnResponseReceived(AbstractResponse response)
    {
        // The 3-second delay comes before the disk lookup, so the disk has time to appear.
        Task.Delay(3000).ContinueWith(task =>
        {
            string diskPath = DiscoverBootloaderDisk.Get();
            if (diskPath == null)
            {
                // With no disk found, the indicator is hidden, the error popup is shown and
                // onFinish is not called.
                Section.GetInstance().HideLoadIndicator();
                MessagePopup
                    .CreateErrorMessagePopup(Resources.FirmwareUpdate_Message_Title,
                            Resources.FirmwareUpdate_Message_FirmwareUpdateError_Text)
                    .Show();
                return;
            }

            try
            {
                // The path is built by plain concatenation, so diskPath must already end with a
                // directory separator.
                File.WriteAllBytes(diskPath + "esign.uf2", firmwareData);
            }
            catch (Exception e) when (e is IOException || e is UnauthorizedAccessException)
            {
                OnFailure(response, new List<string> { e.Message });
                return;
            }

            Section.GetInstance().HideLoadIndicator();
            MessagePopup
                .CreateSuccessMessagePopup(Resources.FirmwareUpdate_Message_Title,
                    Resources.FirmwareUpdate_Message_FirmwareUpdateSuccess_Text)
                .Show();

            // onFinish runs only after a successful write and the success popup.
            onFinish.Invoke();
        });
    }

    public void OnFailure(AbstractResponse response, List<string> errorMessages)
    {
        Section.GetInstance().HideLoadIndicator();
        MessagePopup
            .CreateErrorMessagePopup(Resources.FirmwareUpdate_Message_Title,
                Resources.FirmwareUpdate_Message_FirmwareUpdateError_Text)
            .Show();
    }
}
