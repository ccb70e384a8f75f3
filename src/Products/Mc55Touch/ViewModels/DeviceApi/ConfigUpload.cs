using IxviDor.Main.ViewModels;
using IxviDor.Products.Base.Models.Configurator.Config;
using IxviDor.Products.Base.Models.Device.RestApi.Messages;
using IxviDor.Products.Base.Models.Device.RestApi.Requests;
using IxviDor.Products.Base.ViewModels.DeviceApi;
using IxviDor.Products.Base.ViewModels.DeviceApi.RestApiResponseReceiver;
using IxviDor.Products.Mc55Touch.Models.Configurator.Config;
using IxviDor.Products.Mc55Touch.Models.Device;
using IxviDor.Products.Mc55Touch.Models.Device.RestApi.RequestBundles;

namespace IxviDor.Products.Mc55Touch.ViewModels.DeviceApi
{
    /// <summary>
    /// Uploads a configuration by first reading the device info, checking compatibility, and only
    /// then writing the settings and state configs.
    /// </summary>
    public class ConfigUpload : ConfigUploadBase
    {
        private Config config;

        public ConfigUpload(Config config)
        {
            this.config = config;
        }

        /// <summary>
        /// Rejects the config if it uses sounds and the connected device has none. On rejection the
        /// error message is shown here and null is returned.
        /// </summary>
        public override ConfigBase GetValidateConfigFromInfo(Info info)
        {
            Device device = Device.GetFromVariant((DeviceVariantEnum)info.GetHardwareVariant());
            if (config.GetUsedSounds().Count > 0 && !device.HasSound)
            {
                FinishWithErrorMessage(Properties.Resources.Device_Error_ConfigurationIsNotCompatibleNoSound_Title, Properties.Resources.Device_Error_ConfigurationIsNotCompatibleNoSound_Text);
                return null;
            }

            return config;
        }

        /// <summary>
        /// Flow: load indicator, then GetInfo, then validation, then the PutConfig bundle. A failure
        /// at any request goes to OnFailure.
        /// </summary>
        public override void Start()
        {
            Section.GetInstance().ShowLoadIndicator(Properties.Resources.LoadIndicator_DeviceTransmissionInProgress);
            GetInfoActionReceiver getInfoReceiver = new GetInfoActionReceiver((info) =>
            {
                Config validatedConfig = (Config)GetValidateConfigFromInfo(info);
                // The error has already been reported by validation, so only stop here.
                if (validatedConfig == null)
                {
                    return;
                }

                PutConfig.Start(validatedConfig.ToDeviceExportConfig(), FinishWithSuccessMessage, (response, errorMessages) => OnFailure(errorMessages));
            }, OnFailure);
            Connector.Instance.Execute(new GetInfo(getInfoReceiver));
        }
    }
}
