/*
 * Builds a device dropdown from the configurator's device names and maps the chosen entry back to
 * a device model by position.
 */
using IxviDor.Main.Views.Items.Form;
using IxviDor.Products.ESign.Models.Configurator.Config;
using DeviceModel = IxviDor.Products.ESign.Models.Configurator.Config.Device;

namespace IxviDor.Products.ESign.ViewModels.Sections
{
    public class DeviceSelector
    {
        public Select View { get; }

        /// <summary>
        /// An UNDEFINED variant or a null colour falls back to the device defaults before the initial
        /// index is looked up.
        /// </summary>
        public DeviceSelector(DeviceVariantEnum selectedVariant = DeviceVariantEnum.UNDEFINED, string color = null)
        {
            DeviceVariantEnum variant = selectedVariant;
            // Each device name becomes one select item, in the order GetNames returns them.
            var names = DeviceModel.GetNames().ConvertAll(input => new IxviDor.Main.Models.Views.SelectItem(input, true));

            if (variant == DeviceVariantEnum.UNDEFINED)
            {
                variant = DeviceModel.DefaultVariant;
            }

            if (color == null)
            {
                color = DeviceModel.DefaultColor;
            }

            View = new Select(names, DeviceModel.GetIndex(variant, color));
        }

        /// <summary>
        /// Indexes GetAll with the dropdown's position, so it relies on GetAll listing devices in
        /// the same order as GetNames.
        /// </summary>
        public DeviceModel GetSelected()
        {
            int index = View.GetSelectedIndex();
            return DeviceModel.GetAll()[index];
        }
    }
}
