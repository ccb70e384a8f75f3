/*
 * Wraps a Select control listing every device name with one variant preselected, and maps the
 * chosen row back to a Device object.
 */
using IxviDor.Main.Views.Items.Form;
using IxviDor.Products.Mc55Touch.Models.Configurator.Config;

namespace IxviDor.Products.Mc55Touch.ViewModels.Sections;

public class DeviceSelector
{
    public Select View { get; }

    /// <summary>
    /// NONE means no selection and is replaced by DefaultVariant.
    /// </summary>
    public DeviceSelector(DeviceVariantEnum selectedVariant = DeviceVariantEnum.NONE)
    {
        var selectItems = Models.Configurator.Config.Device.GetNames().ConvertAll(input => new Main.Models.Views.SelectItem(input, true));

        if (selectedVariant == DeviceVariantEnum.NONE)
        {
            selectedVariant = Models.Configurator.Config.Device.DefaultVariant;
        }

        // The preselected row comes from Device.GetIndex, so that index must follow the same
        // ordering as GetNames.
        View = new Select(selectItems, Models.Configurator.Config.Device.GetIndex(selectedVariant));
    }

    public Models.Configurator.Config.Device GetSelected()
    {
        // The selected row index is used directly on GetAll, so GetAll must list devices in the
        // same order as GetNames.
        return Models.Configurator.Config.Device.GetAll()[View.GetSelectedIndex()];
    }
}
