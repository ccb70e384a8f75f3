/*
 * Handles the result of a request for a device config that is meant for editing. On success it
 * loads the config into the Mc55 Touch Pro configurator section and switches to that section; on
 * failure it shows an error popup. Both paths hide the load indicator first, then run their UI
 * work synchronously on the WPF dispatcher.
 */
using System.Collections.Generic;
using IxviDor.Main.Models.Views;
using IxviDor.Main.Views;
using IxviDor.Products.Base.Models.Device.RestApi.Responses;
using IxviDor.Products.Mc55Touch.Models.Configurator.Config;
using IxviDor.Products.Mc55Touch.Views.Sections.Configurator;
using Application = System.Windows.Application;

namespace IxviDor.Products.Mc55Touch.ViewModels.Sections.Device.RestApiResponseReceiver;

public class GetConfigConfigurator
{
    public void OnResponseReceived(Config config)
    {
        Main.ViewModels.Section.GetInstance().HideLoadIndicator();

        Application.Current.Dispatcher.Invoke(() =>
        {
            // A null config means nothing usable came back, so the user gets the not-editable
            // error and the current section stays active.
            if (config == null)
            {
                MessagePopup.CreateErrorMessagePopup(Properties.Resources.Device_Error_TheFoundConfigurationIsNotEditable)
                    .Show();

                return;
            }

            var section = Main.ViewModels.Section.GetInstance().SectionConfiguratorMc55TouchPro;
            ((Views.Sections.Configurator.Configurator) section.ContentControl).SetConfig(config);
            Main.ViewModels.Section.GetInstance().Activate(section);
        });
    }

    public void OnFailure(AbstractResponse response, List<string> errorMessages)
    {
        Main.ViewModels.Section.GetInstance().HideLoadIndicator();

        Application.Current.Dispatcher.Invoke(() =>
        {
            var lastErrorMessage = "";
            // Only the last message is shown, so ["timeout", "no reply"] gives "no reply". An
            // empty list leaves the detail text empty.
            if (errorMessages.Count > 0)
            {
                lastErrorMessage = errorMessages[^1];
            }

            MessagePopup
                .CreateErrorMessagePopup(
                    Properties.Resources.Device_Error_AnErrorOccuredWhileReadingFromTheDevice,
                    lastErrorMessage
                )
                .Show();
        });
    }
}
