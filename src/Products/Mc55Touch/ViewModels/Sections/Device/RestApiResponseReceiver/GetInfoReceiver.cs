/*
 * Handles the reply to a device info request. It reads the hardware variant, article number and
 * firmware version and shows them in the device labels. It then requests the device's
 * configuration and marks the device as connected only once that configuration arrives. UI changes
 * go through the application dispatcher, and each Update stops the spinner's rotation animation,
 * after an extra 500 ms if the reply came within 500 ms of the receiver being created. Callers can
 * register finish actions, which are told whether the sequence ended connected.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Threading;
using IxviDor.Main.Views.Items;
using IxviDor.Products.Base.Models.Device.RestApi;
using IxviDor.Products.Base.Models.Device.RestApi.Messages;
using IxviDor.Products.Base.Models.Device.RestApi.Responses;
using IxviDor.Products.Mc55Touch.Models.Configurator.Config;
using IxviDor.Products.Mc55Touch.Models.Configurator.Config.Generators;
using IxviDor.Products.Mc55Touch.Models.Device.RestApi;
using IxviDor.Products.Mc55Touch.Models.Device.RestApi.RequestBundles;
using IxviDor.Products.Mc55Touch.Views.Items;
using IxviDor.Products.Mc55Touch.Views.Sections.Configurator;
using Section = IxviDor.Main.ViewModels.Section;

namespace IxviDor.Products.Mc55Touch.ViewModels.Sections.Device.RestApiResponseReceiver
{
    public class GetInfoReceiver : ResponseReceiverInterface
    {
        Label titleLabel;
        Label descriptionLabel;
        readonly Simulator simulator;
        Label firmwareVersionLabel;
        RightIconLink loadFromDeviceButton;
        RightIconLink updateFirmwareButton;
        RightIconLink uploadFirmwareButton;
        private readonly RotateTransform rotateTransform;
        /// <summary>
        /// Set at construction; Update compares the current time against it to detect a quick
        /// reply.
        /// </summary>
        DateTime creationTimestamp;
        /// <summary>
        /// InvokeFinishActions runs these in registration order. The list is never cleared, so
        /// every finish call runs all of them.
        /// </summary>
        List<Action<bool>> finishActions;

        public GetInfoReceiver(Label titleLabel, Label descriptionLabel, Simulator simulator, Label firmwareVersionLabel, RightIconLink loadFromDeviceButton, RightIconLink updateFirmwareButton, RotateTransform rotateTransform, RightIconLink uploadFirmwareButton = null)
        {
            this.uploadFirmwareButton = uploadFirmwareButton;
            this.updateFirmwareButton = updateFirmwareButton;
            this.rotateTransform = rotateTransform;
            this.loadFromDeviceButton = loadFromDeviceButton;
            this.firmwareVersionLabel = firmwareVersionLabel;
            this.simulator = simulator;
            this.descriptionLabel = descriptionLabel;
            this.titleLabel = titleLabel;
            this.creationTimestamp = DateTime.Now;
            this.finishActions = new List<Action<bool>>();
        }

        public void AddFinishAction(Action<bool> action)
        {
            this.finishActions.Add(action);
        }

        public void OnResponseReceived(AbstractResponse response)
        {
            Info message = ((GetInfo)response).GetMessage();
            Models.Configurator.Config.Device device = Models.Configurator.Config.Device.GetFromVariant((DeviceVariantEnum)message.GetHardwareVariant());

            // DefaultVariant is static state shared with the rest of the program. When the
            // connected hardware differs from it, the active product is switched and the new-file
            // section's layout is refreshed.
            var oldVariant = Models.Configurator.Config.Device.DefaultVariant;
            Models.Configurator.Config.Device.DefaultVariant = device.Variant;

            if (device.Variant != oldVariant)
            {
                Section section = Section.GetInstance();
                Application.Current.Dispatcher.Invoke(() => section.SetActiveProduct(Section.PRODUCT_MC55_TOUCH_S));
                section.GetNewFileSection().UpdateLayout();
            }

            // The device details are shown right away but with isConnected false, so the device
            // buttons stay disabled and the simulator holds a demo config until the configuration
            // request finishes.
            Update(
                false,
                device.GetName(),
                string.Format(Properties.Resources.Device_ArtNr_Prefix, message.GetArticleNumber()),
                new Empty().GenerateDemo(),
                message.GetFirmwareVersion()
            );
            GetConfigSimulatorReceiver getConfigReceiver = new GetConfigSimulatorReceiver(this.simulator);
            GetConfig.Start(
                delegate (Config config)
                {
                    // On success Update runs before the config receiver, so the demo config that
                    // Update sets is followed by the receiver's handling of the loaded config.
                    // Finish actions run last with true.
                    Update(
                        true,
                        device.GetName(),
                        string.Format(Properties.Resources.Device_ArtNr_Prefix, message.GetArticleNumber()),
                        new Empty().GenerateDemo(),
                        message.GetFirmwareVersion()
                    );
                    getConfigReceiver.OnResponseReceived(config);
                    InvokeFinishActions(true);
                },
                delegate (AbstractResponse failedResponse, List<string> errorMessages)
                {
                    // On failure the details stay visible but disconnected, the failure is
                    // forwarded to the config receiver, and finish actions get false.
                    Update(
                        false,
                        device.GetName(),
                        string.Format(Properties.Resources.Device_ArtNr_Prefix, message.GetArticleNumber()),
                        new Empty().GenerateDemo(),
                        message.GetFirmwareVersion()
                    );
                    getConfigReceiver.OnFailure(failedResponse, errorMessages);
                    InvokeFinishActions(false);
                }
            );

            // activate "Suggest to load from device" after connect
            Views.Sections.Configurator.Configurator cView = (Views.Sections.Configurator.Configurator)Section.GetInstance().SectionConfiguratorMc55TouchPro.ContentControl;
            cView.SetShouldSuggestToLoadFromDevice(true);
        }

        public void OnFailure(AbstractResponse response, List<string> errorMessages)
        {
            string error = "";
            // The subtitle shows the last error message unless it is the no-device-found text,
            // which leaves the subtitle empty. For example, ["timeout"] shows "timeout", and an
            // empty list shows nothing.
            if (errorMessages.Count > 0 && !errorMessages[errorMessages.Count - 1].Equals(Properties.Resources.Device_Error_NoConnectedDeviceFound) )
            {
                error = errorMessages[errorMessages.Count - 1];
            }
            Update(
                false,
                Properties.Resources.Device_Title_NoDeviceConnected,
                error,
                new Empty().GenerateDemo(),
                "-"
            );
            // This runs after Update has set the demo config, so the simulator ends with no
            // config.
            this.simulator.SetConfig(null);
            InvokeFinishActions(false);
        }

        void Update(bool isConnected, string title, string subtitle, Config config, string firmwareVersion)
        {
            // Elapsed time is measured at each Update call. For example, a reply 120 ms after
            // creation counts as quick, so stopping the animation waits a fixed 500 ms more and
            // happens near 620 ms; a reply at 700 ms stops it at once.
            bool isQuickReply = (DateTime.Now - creationTimestamp).TotalMilliseconds < 500;

            Application.Current?.Dispatcher.Invoke(delegate
            {
                this.loadFromDeviceButton.SetEnabled(isConnected);
                this.updateFirmwareButton.SetEnabled(isConnected);
                uploadFirmwareButton?.SetEnabled(isConnected);
                this.titleLabel.Content = title;
                this.descriptionLabel.Content = subtitle;
                this.simulator.SetConfig(config);
                this.firmwareVersionLabel.Content = firmwareVersion;

                // A connection also picks a product when none is active yet.
                if (isConnected && Section.GetInstance().ActiveProduct == null) {
                    Section.GetInstance().SetActiveProduct(Section.PRODUCT_MC55_TOUCH_S);
                }
            });

            Task.Delay(isQuickReply ? 500 : 0).ContinueWith(delegate (Task task)
            {
                Application.Current?.Dispatcher.Invoke(delegate
                {
                    // Passing null to BeginAnimation removes the running animation on
                    // AngleProperty, which stops the spinner. The call goes back through the
                    // dispatcher because the delay continuation is not guaranteed to run on the UI
                    // thread.
                    rotateTransform.BeginAnimation(RotateTransform.AngleProperty, null);
                });
            });
        }

        private void InvokeFinishActions(bool isConnected)
        {
            foreach(Action<bool> action in finishActions)
            {
                action(isConnected);
            }
        }
    }
}
