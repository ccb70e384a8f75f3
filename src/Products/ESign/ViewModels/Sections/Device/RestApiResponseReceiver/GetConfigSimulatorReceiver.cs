/*
 * Feeds a configuration read from the device into a simulator instead of the configurator. Unlike
 * the configurator receiver, it hides no load indicator, makes no dispatcher call and shows
 * nothing on failure.
 */
using System.Collections.Generic;
using System.Windows;
using IxviDor.Main.Views;
using IxviDor.Main.ViewModels;
using IxviDor.Products.ESign.Models.Configurator.Config;
using IxviDor.Products.ESign.Models.Device;
using IxviDor.Products.ESign.Models.Device.RestApi.Responses;
using IxviDor.Products.Base.Models.Device.RestApi;
using IxviDor.Products.Base.Models.Device.RestApi.Responses;
using IxviDor.Products.ESign.Views.Items;
using SectionsViewModel = IxviDor.Main.ViewModels.Section;

namespace IxviDor.Products.ESign.ViewModels.Sections.Device.RestApiResponseReceiver
{
    public class GetConfigSimulatorReceiver : ResponseReceiverInterface
    {
        private readonly Simulator simulator;

        /// <summary>
        /// The simulator is fixed at construction, and every successful reply updates that same
        /// instance.
        /// </summary>
        public GetConfigSimulatorReceiver(Simulator simulator)
        {
            this.simulator = simulator;
        }

        public void OnResponseReceived(AbstractResponse response)
        {
            IxviDor.Products.ESign.Models.Configurator.Config.Config ESignConfig = ((GetConfig)response).GetFile().GetConfiguratorConfig();

            // A reply without a configurator config leaves the simulator on its current
            // configuration.
            if (ESignConfig != null)
            {
                this.simulator.SetConfig(ESignConfig);
            }
        }

        public void OnFailure(AbstractResponse response, List<string> errorMessages)
        {
            return;
        }
    }
}
