/*
 * Feeds configs read from a device into the Simulator given at construction. A null config is
 * ignored and failures do nothing, so the simulator keeps the config it already shows.
 */
using System.Collections.Generic;
using IxviDor.Main.Models.Views;
using IxviDor.Products.Base.Models.Device.RestApi.Responses;
using IxviDor.Products.Mc55Touch.Models.Configurator.Config;
using IxviDor.Products.Mc55Touch.Views.Items;

namespace IxviDor.Products.Mc55Touch.ViewModels.Sections.Device.RestApiResponseReceiver;

public class GetConfigSimulatorReceiver
{
    private Simulator simulator;

    public GetConfigSimulatorReceiver(Simulator simulator)
    {
        this.simulator = simulator;
    }

    public void OnResponseReceived(Config config)
    {
        if (config != null)
        {
            simulator.SetConfig(config);
        }
    }

    public void OnFailure(AbstractResponse response, List<string> errorMessages)
    {
    }
}
