/*
 * Reads a configuration back from the device as a chain of REST requests: settings, then device
 * info, then state configs numbered from 1 up to 7. Each step starts the next only from inside its
 * success callback. Every step passes failures to the same onFailure, so a failure ends the chain.
 * Results collect in the settings, info and stateConfigs fields. InvokePnResponseAction then
 * builds a configurator Config from them and passes it, or null, to the caller.
 */
using System;
using System.Collections.Generic;
using IxviDor.Products.Base.Models.Device.RestApi.Requests;
using IxviDor.Products.Base.Models.Device.RestApi.Responses;
using IxviDor.Products.Mc55Touch.Models.Configurator.Config;
using IxviDor.Products.Mc55Touch.Models.Device.RestApi.Messages;
using DeviceConfig = IxviDor.Products.Mc55Touch.Models.Device.Config.Config;
using Info = IxviDor.Products.Base.Models.Device.RestApi.Messages.Info;

namespace IxviDor.Products.Mc55Touch.Models.Device.RestApi.RequestBundles
{
    public class GetConfig
    {
        private readonly Action<Configurator.Config.Config> onResponseReceived;
        private readonly Action<AbstractResponse, List<string>> onFailure;

        private Settings settings;
        private Info info;
        private List<Config.StateConfig> stateConfigs = new List<Config.StateConfig>();
        
        /// <summary>
        /// The constructor already sends the first request and is private; callers use Start.
        /// </summary>
        private GetConfig(Action<Configurator.Config.Config> onResponseReceiver, Action<AbstractResponse, List<string>> onFailure)
        {
            this.onResponseReceived = onResponseReceiver;
            this.onFailure = onFailure;

            StartGetSettings();
        }

        public static GetConfig Start(Action<Configurator.Config.Config> onResponseReceiver, Action<AbstractResponse, List<string>> onFailure)
        {
            return new GetConfig(onResponseReceiver, onFailure);
        }

        private void StartGetSettings()
        {
            var responseReceiver = new ResponseReceiver(response =>
            {
                settings = ((Responses.GetSettings)response).GetMessage();
                
                ContinueGetInfo();
            }, onFailure);
            
            Connector.Instance.Execute(new Requests.GetSettings(responseReceiver));
        }
        
        private void ContinueGetInfo()
        {
            var responseReceiver = new ResponseReceiver(response =>
            {
                info = ((Base.Models.Device.RestApi.Responses.GetInfo)response).GetMessage();
                
                ContinueGetConfigState("0");
            }, onFailure);
                
            Connector.Instance.Execute(new Base.Models.Device.RestApi.Requests.GetInfo(responseReceiver));
        }

        /// <summary>
        /// stateNumber is the last number already fetched, and each call requests stateNumber + 1.
        /// Starting at "0", it asks for state 1, then 2, and so on. After the response for state 7
        /// (stateNumber "6", and 7 &gt; 6) it stops, so at most seven states are read.
        /// </summary>
        private void ContinueGetConfigState(string stateNumber)
        {
            var responseReceiver = new ResponseReceiver(response =>
            {
                var stateConfig = ((Responses.GetConfigState)response).GetStateConfig();
                
                // A null state config ends the sequence early with the states collected so far.
                if (stateConfig == null)
                {
                    InvokeOnResponseAction();
                    return;
                }

                stateConfigs.Add(stateConfig);
                
                if (int.Parse(stateNumber) + 1 > 6)
                {
                    InvokeOnResponseAction();
                    return;
                }
                    
                ContinueGetConfigState((int.Parse(stateNumber) + 1).ToString());
            }, onFailure);
            
            Connector.Instance.Execute(new Requests.GetConfigState(responseReceiver, (int.Parse(stateNumber) + 1).ToString()));
        }
        
        private void InvokeOnResponseAction()
        {
            // If no state was read at all, the caller gets null instead of a config.
            if (stateConfigs.Count == 0)
            {
                onResponseReceived(null);
                return;
            }
            
            // Parses the hardware variant from device info into the variant enum, ignoring case.
            // Enum.Parse throws if the text names no value, and GetFromVariant returns null for a
            // variant with no Device.
            var config = new Configurator.Config.Config(Configurator.Config.Device.GetFromVariant((Configurator.Config.DeviceVariantEnum)Enum.Parse(typeof(DeviceVariantEnum), info.GetHardwareVariant().ToString(),true)));

            // pnp true means not inverted; pnp false means inverted.
            config.OutputInverted = !settings.GetPnp();

            // Drops the empty per-combination placeholders the constructor created; afterwards
            // entry i holds the device's state i + 1.
            config.StateConfigs.Clear();
            foreach (var stateConfig in stateConfigs)
            {
                var configuratorConfig = Configurator.Config.StateConfig.FromDeviceConfig(stateConfig);
                config.StateConfigs.Add(configuratorConfig);
            }

            onResponseReceived(config);
        }
    }
}
