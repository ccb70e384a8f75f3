/*
 * Print-column cell showing which pins drive a stage. In FILLING_LEVEL mode it shows a
 * PinMultiSelector for the stage's pin combination. In other modes it writes the label, colour and
 * description of the matching pin.
 */
using System.Windows.Controls;
using IxviDor.Products.ESign.Models.Configurator.Config;
using IxviDor.Products.ESign.ViewModels.Sections.Configurator.SettingControls;
using IxviDor.Products.ESign.Views.Items;

namespace IxviDor.Products.ESign.Views.Sections.Configurator.SettingPrintColumns;

public partial class Pin : ViewInterface
{
    public Pin(Config? config = null, Models.Configurator.Config.Stage? stage = null)
    {
        InitializeComponent();

        if (stage != null && config != null)
        {
            if (config.GetMode() == ModeEnum.FILLING_LEVEL)
            {
                PinMultiSelector pinMultiSelector = new PinMultiSelector(config, stage.PinCombination, true);
                base.Content = pinMultiSelector;
            }
            else
            {
                // Text is overwritten for each match, so if several pins map to this stage only
                // the last one shows. If none match, the XAML text stays.
                foreach (var pin in config.Pins)
                {
                    if (config.GetStageFromPin(pin.Number) == stage)
                    {
                        TheTextBlock.Text = pin.GetLabel() + "\n" + pin.Color + "\n" + pin.Description;
                    }
                }
            }
        }
    }

    public ContentControl CreateFrom(Config config, Models.Configurator.Config.Stage stage)
    {
        return new Pin(config, stage);
    }
}
