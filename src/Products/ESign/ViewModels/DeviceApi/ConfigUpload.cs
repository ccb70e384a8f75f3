/*
 * Uploads an ESign config to a connected device after checking that the device can run it. Start
 * shows a load indicator and requests the device info. The info callback passes through
 * GetValidateConfigFromInfo, and only a non-null result leads to a PutConfig request carrying the
 * config file bytes. Success and failure of the upload, and failure of the info request, end
 * through the base class's finish and failure handlers.
 */
using IxviDor.Main.ViewModels;
using IxviDor.Products.Base.Models.Configurator.Config;
using IxviDor.Products.Base.Models.Device.RestApi.Messages;
using IxviDor.Products.Base.Models.Device.RestApi.Requests;
using IxviDor.Products.Base.ViewModels.DeviceApi;
using IxviDor.Products.ESign.Models.Configurator.Config;
using IxviDor.Products.ESign.Models.Device;

namespace IxviDor.Products.ESign.ViewModels.DeviceApi
{
    public class ConfigUpload : ConfigUploadBase
    {
        private Config config;

        public ConfigUpload(Config config)
        {
            this.config = config;
        }

        public override ConfigBase GetValidateConfigFromInfo(Info info)
        {
            // The device named in the info is rebuilt from its hardware variant and color so its
            // properties can be compared with the config's device. The checks run in order, and
            // the first mismatch decides which message is shown.
            DeviceVariantEnum deviceVariant = (DeviceVariantEnum)info.GetHardwareVariant();
            string deviceColor = info.GetColor();
            if (Device.GetFromVariantAndColor(deviceVariant, deviceColor).SegmentCount != config.GetDevice().SegmentCount)
            {
                FinishWithErrorMessage(Properties.Resources.Device_Error_ConfigurationIsNotCompatible_Title, Properties.Resources.Device_Error_ConfigurationIsNotCompatible_Text);
                return null;
            }

            if (Device.GetFromVariantAndColor(deviceVariant, deviceColor).GetColor() != config.GetDevice().GetColor())
            {
                FinishWithErrorMessage(Properties.Resources.Device_Error_ConfigurationIsNotCompatible_Title, Properties.Resources.Device_Error_ConfigurationIsNotCompatible_Text);
                return null;
            }

            // A config with no used sounds passes on any device, while one that uses at least one
            // sound is refused on a device without sound.
            if (config.GetUsedSounds().Count > 0 && !Device.GetFromVariantAndColor(deviceVariant, deviceColor).HasSound)
            {
                FinishWithErrorMessage(Properties.Resources.Device_Error_ConfigurationIsNotCompatibleNoSound_Title, Properties.Resources.Device_Error_ConfigurationIsNotCompatibleNoSound_Text);
                return null;
            }

            return config;
        }

        public override void Start()
        {
            Section.GetInstance().ShowLoadIndicator(Properties.Resources.LoadIndicator_DeviceTransmissionInProgress);
            Products.Base.ViewModels.DeviceApi.RestApiResponseReceiver.GetInfoActionReceiver getInfoReceiver = new Products.Base.ViewModels.DeviceApi.RestApiResponseReceiver.GetInfoActionReceiver((info) =>
            {
                ConfigBase validatedConfig = GetValidateConfigFromInfo(info);
                // Null means validation failed and has already reported its error, so no upload is
                // sent.
                if (validatedConfig == null)
                {
                    return;
                }

                RestApiResponseReceiver.PutConfigReceiver putConfigReceiver = new RestApiResponseReceiver.PutConfigReceiver(
                    () =>
                    {
                        FinishWithSuccessMessage();
                    },
                    (errorMessages) =>
                    {
                        OnFailure(errorMessages);
                    }
                );
                // The success callback reports success to the user; a reset that may be needed
                // first is handled inside PutConfigReceiver before success is reached.
                Connector.Instance.Execute(new Products.ESign.Models.Device.RestApi.Requests.PutConfig(putConfigReceiver, validatedConfig.CreateConfigFile().GetBytes()));
            },
           (errorMessages) =>
           {
               OnFailure(errorMessages);
           }
           );
            Connector.Instance.Execute(new GetInfo(getInfoReceiver));
        }
    }
}
