/*
 * Writes a device-side Config to the device as a chain of REST requests: settings, then state
 * configs 1 to 7, then a system reset with "app". Each step starts the next from its success
 * callback, and every step reports errors to the same onFailure. onResponseReceived runs only
 * after the reset succeeds.
 */
using System;
using System.Collections.Generic;
using IxviDor.Main.Models.Utilities;
using IxviDor.Products.Base.Models.Device.RestApi.Requests;
using IxviDor.Products.Base.Models.Device.RestApi.Responses;
using IxviDor.Products.Mc55Touch.Models.Device.RestApi.Messages;
using ConfiguratorConfig = IxviDor.Products.Mc55Touch.Models.Configurator.Config.Config;
using ConfiguratorDevice = IxviDor.Products.Mc55Touch.Models.Configurator.Config.Device;

namespace IxviDor.Products.Mc55Touch.Models.Device.RestApi.RequestBundles
{
    public class PutConfig
    {
        private readonly Config.Config config;
        private readonly Action onResponseReceived;
        private readonly Action<AbstractResponse, List<string>> onFailure;
        
        /// <summary>
        /// Sending starts in the private constructor; callers use Start.
        /// </summary>
        private PutConfig(Config.Config config, Action onResponseReceiver, Action<AbstractResponse, List<string>> onFailure)
        {
            this.config = config;
            this.onResponseReceived = onResponseReceiver;
            this.onFailure = onFailure;

            StartPutSettings();
        }

        public static PutConfig Start(Config.Config config, Action onResponseReceiver, Action<AbstractResponse, List<string>> onFailure)
        {
            return new PutConfig(config, onResponseReceiver, onFailure);
        }

        private void StartPutSettings()
        {
            var responseHandler = new ResponseReceiver(response =>
            {
                ContinuePutConfigState("0");
            }, onFailure);
            
            // Converts the device settings into the REST message, passing npn first as
            // Settings.From expects.
            var settings = Settings.From(config.settings.npn, config.settings.pnp);

            Connector.Instance.Execute(new Requests.PutSettings(responseHandler, settings));
        }

        /// <summary>
        /// stateNumber is the zero-based index into StateConfigs, and the request sends that entry
        /// as state stateNumber + 1. Index 0 goes out as state 1 and index 6 as state 7, after
        /// which the reset follows. StateConfigs must hold at least seven entries, or the indexer
        /// throws.
        /// </summary>
        private void ContinuePutConfigState(string stateNumber)
        {
            var responseReceiver = new ResponseReceiver(response =>
            {
                if (int.Parse(stateNumber) + 1 > 6)
                {
                    ContinuePutSystemReset();
                    return;
                }
                        
                ContinuePutConfigState((int.Parse(stateNumber) + 1).ToString());
            }, onFailure);

            var statesConfigString = config.StateConfigs[int.Parse(stateNumber)].Stringify();

            // Sends the state JSON as the bytes returned by Unicode.GetByteArray.
            Connector.Instance.Execute(new Requests.PutConfigState(responseReceiver, (int.Parse(stateNumber) + 1).ToString(), Unicode.GetByteArray(statesConfigString)));
        }

        private void ContinuePutSystemReset()
        {
            var responseReceiver = new ResponseReceiver(response =>
            {
                InvokeOnResponseAction();
            }, onFailure);
            
            Connector.Instance.Execute(new Base.Models.Device.RestApi.Requests.PutSystemReset(responseReceiver, "app"));
        }

        private void InvokeOnResponseAction()
        {
            onResponseReceived();
        }
    }
}
