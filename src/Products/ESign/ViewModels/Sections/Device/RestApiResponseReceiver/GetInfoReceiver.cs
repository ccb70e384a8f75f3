/*
 * Handles the response to a device info request. On success it derives the device from the
 * hardware variant and the article-number color, updates the stored default variant and color, and
 * refreshes labels, buttons and the simulator's demo config. It then notifies the configurator and
 * sends a GetConfig request whose response goes to the simulator. On failure it resets the view to
 * a no-device state. Both paths stop the rotation animation through Update and then run the
 * registered finish actions with the connection result.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Media.Animation;
using IxviDor.Main.ViewModels;
using IxviDor.Main.Views;
using IxviDor.Main.Views.Items;
using IxviDor.Products.Base.Models.Device.RestApi;
using IxviDor.Products.Base.Models.Device.RestApi.Messages;
using IxviDor.Products.Base.Models.Device.RestApi.Responses;
using IxviDor.Products.ESign.Models.Configurator.Config;
using IxviDor.Products.ESign.Models.Configurator.Config.Generators;
using IxviDor.Products.ESign.Models.Device;
using IxviDor.Products.ESign.Models.Device.RestApi.Requests;
using IxviDor.Products.ESign.Views.Items;
using IxviDor.Properties;

namespace IxviDor.Products.ESign.ViewModels.Sections.Device.RestApiResponseReceiver;

using Device = IxviDor.Products.ESign.Models.Configurator.Config.Device;

public class GetInfoReceiver : ResponseReceiverInterface
{
    private Label titleLabel;
    private Label descriptionLabel;
    private Simulator simulator;
    private Label firmwareVersionLabel;
    private RightIconLink loadFromDeviceButton;
    private RightIconLink updateFirmwareButton;
    private RightIconLink uploadFirmwareButton;
    private RotateTransform rotateTransform;
    /// <summary>
    /// Set at construction, so Update can measure how fast the response arrived.
    /// </summary>
    private DateTime creationTimestamp;
    /// <summary>
    /// Callbacks run in registration order, with true on success and false on failure; they must be
    /// added before a response arrives.
    /// </summary>
    private List<Action<bool>> finishActions;

    public GetInfoReceiver(Label titleLabel, Label descriptionLabel, Simulator simulator, Label firmwareVersionLabel,
        RightIconLink loadFromDeviceButton, RightIconLink updateFirmwareButton, RotateTransform rotateTransform,
        RightIconLink uploadFirmwareButton = null)
    {
        this.uploadFirmwareButton = uploadFirmwareButton;
        this.updateFirmwareButton = updateFirmwareButton;
        this.loadFromDeviceButton = loadFromDeviceButton;
        this.firmwareVersionLabel = firmwareVersionLabel;
        this.simulator = simulator;
        this.descriptionLabel = descriptionLabel;
        this.titleLabel = titleLabel;
        this.rotateTransform = rotateTransform;

        creationTimestamp = DateTime.Now;
        finishActions = new List<Action<bool>>();
    }

    public void AddFinishAction(Action<bool> action)
    {
        finishActions.Add(action);
    }

    public void OnResponseReceived(AbstractResponse response)
    {
        // The cast assumes the response is a GetInfo.
        Info info = ((GetInfo) response).GetMessage();

        string color = DeviceVariant.GetColorFromArticleNumber(info.GetArticleNumber());
        if (color == null)
        {
            color = Device.COLOR_BLACK; // default color if product is not yet launched or no article number is stored on device
        }

        Device device = Device.GetFromVariantAndColor((DeviceVariantEnum) info.GetHardwareVariant(),
            color);
        // The prior defaults are captured before being overwritten so the check below can detect a
        // change.
        DeviceVariantEnum priorVariant = Device.DefaultVariant;
        Device.DefaultVariant = device.Variant;

        string priorColor = Device.DefaultColor;
        Device.DefaultColor = device.GetColor();

        // Only a changed variant or color switches the active product to ESign and refreshes the
        // new-file layout, so a repeated response for the same device skips this.
        if (device.Variant != priorVariant || device.GetColor() != priorColor)
        {
            Section section = Main.ViewModels.Section.GetInstance();
            section.SetActiveProduct(Main.ViewModels.Section.PRODUCT_ESIGN);
            section.GetNewFileSection().UpdateLayout();
        }

        // The subtitle is the article number formatted through a resource string, and the
        // simulator gets an empty demo config generated for this device.
        Update(true, device.GetName(),
            string.Format(Resources.Device_ArtNr_Prefix, info.GetArticleNumber()),
            new Empty().GenerateDemo(device), info.GetFirmwareVersion());


        ((Views.Sections.Configurator.Configurator) Main.ViewModels.Section.GetInstance().SectionConfigurator
            .ContentControl).OnDefaultDeviceVariantHasChanged();
        GetConfigSimulatorReceiver receiver = new GetConfigSimulatorReceiver(simulator);
        // The device's own config is requested only after the view has been updated, and its
        // receiver feeds the simulator.
        Connector.Instance.Execute(new GetConfig(receiver));

        InvokeFinishActions(true);
    }

    public void OnFailure(AbstractResponse response, List<string> errorMessages)
    {
        string subtitle = "";
        // Only the last error message becomes the subtitle, and not when it is the no-device-found
        // text. So ["timeout"] shows "timeout", while an empty list or a trailing no-device
        // message leaves the subtitle empty.
        if (errorMessages.Count > 0 && !errorMessages[errorMessages.Count - 1]
                .Equals(Resources.Device_Error_NoConnectedDeviceFound))
        {
            subtitle = errorMessages[errorMessages.Count - 1];
        }

        Update(false, Resources.Device_Title_NoDeviceConnected, subtitle, new Empty().GenerateDemo(), "-");
        // Update's Dispatcher.Invoke is synchronous, so this runs after the demo config was set
        // and leaves the simulator with a null config.
        simulator.SetConfig(null, null);

        InvokeFinishActions(false);
    }

    private void Update(bool isConnected, string title, string subtitle, Config config, string firmwareVersion)
    {
        // Measured before dispatching: a response less than 500 ms after construction counts as
        // fast.
        bool isFastResponse = ((DateTime.Now - creationTimestamp).TotalMilliseconds < 500);
        Application.Current.Dispatcher.Invoke(() =>
        {
            loadFromDeviceButton.SetEnabled(isConnected);
            updateFirmwareButton.SetEnabled(isConnected);
            // The upload button is optional in the constructor, hence the null-conditional call.
            uploadFirmwareButton?.SetEnabled(isConnected);
            titleLabel.Content = title;
            descriptionLabel.Content = subtitle;
            simulator.SetConfig(config, null);
            firmwareVersionLabel.Content = firmwareVersion;

            if (isConnected && Main.ViewModels.Section.GetInstance().ActiveProduct == null)
            {
                Main.ViewModels.Section.GetInstance().SetActiveProduct(Main.ViewModels.Section.PRODUCT_ESIGN);
            }
        });

        // A fast response waits 500 ms before the animation is removed, so the spinner stays
        // visible. For example, a response at 200 ms stops the spinner roughly 700 ms after
        // construction. Passing null to BeginAnimation removes the animation on the angle
        // property.
        Task.Delay(isFastResponse ? 500 : 0).ContinueWith(task =>
        {
            Application.Current.Dispatcher.Invoke(() =>
            {
                rotateTransform.BeginAnimation(RotateTransform.AngleProperty, null);
            });
        });
    }

    private void InvokeFinishActions(bool isConnected)
    {
        foreach (Action<bool> action in finishActions)
        {
            action.Invoke(isConnected);
        }
    }
}
