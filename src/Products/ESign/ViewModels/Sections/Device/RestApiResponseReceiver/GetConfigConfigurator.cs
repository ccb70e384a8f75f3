/*
 * Handles the device's reply to a configuration read and opens the result in the configurator
 * section. Both callbacks first hide the load indicator on the calling thread. They then marshal
 * all popup and section work onto the UI thread through the application dispatcher. A reply whose
 * file yields no configurator config is reported to the user as not editable instead of being
 * opened.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using IxviDor.Main.Views;
using IxviDor.Main.ViewModels;
using IxviDor.Products.ESign.Models.Device.RestApi.Responses;
using IxviDor.Products.Base.Models.Device.RestApi;
using IxviDor.Products.Base.Models.Device.RestApi.Responses;
using IxviDor.Products.ESign.Views.Sections.Configurator;
using System.Windows.Threading;
using Resources = IxviDor.Properties.Resources;

namespace IxviDor.Products.ESign.ViewModels.Sections.Device.RestApiResponseReceiver
{
    public class GetConfigConfigurator : ResponseReceiverInterface
    {
        public void OnResponseReceived(AbstractResponse response)
        {
            Section.GetInstance().HideLoadIndicator();

            // The cast assumes the request was a config read; any other response type throws
            // InvalidCastException here.
            var configFile = ((GetConfig)response).GetFile();

            var ESignConfig = configFile.GetConfiguratorConfig();


            // Dispatcher.Invoke is synchronous, so this callback returns only after the UI work
            // has run.
            Application.Current.Dispatcher.Invoke(new Action(() =>
            {
                if (ESignConfig != null)
                {
                    // The configurator view receives the config before its section is activated,
                    // so the section opens on the settings just read.
                    var section = Section.GetInstance().SectionConfigurator;
                    ((Views.Sections.Configurator.Configurator)section.ContentControl).SetConfig(ESignConfig);

                    Section.GetInstance().Activate(section);
                }
                else
                {
                    MessagePopup.CreateErrorMessagePopup(Resources.Device_Error_TheFoundConfigurationIsNotEditable).Show();
                }
            }));
        }

        public void OnFailure(AbstractResponse response, List<string> errorMessages)
        {
            Section.GetInstance().HideLoadIndicator();

            Application.Current.Dispatcher.Invoke(new Action(() =>
            {
                string errorMessage = "";
                // Only the last collected message is shown as detail; an empty list passes an
                // empty detail string.
                if (errorMessages.Count > 0)
                {
                    errorMessage = errorMessages[errorMessages.Count - 1];
                }
                MessagePopup.CreateErrorMessagePopup(Resources.Device_Error_AnErrorOccuredWhileReadingFromTheDevice, errorMessage).Show();
            }));
        }
    }
}
