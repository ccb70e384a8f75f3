/*
 * Print-column cell that shows a text label for a stage's brightness level, cast to int.
 * CreateFrom builds a fresh cell for each stage, so one instance can act as the factory for a
 * whole column.
 */
using System.Windows.Controls;
using IxviDor.Products.ESign.Models.Configurator.Config;
using Brightness_ = IxviDor.Products.ESign.Models.Configurator.Config.Brightness;
using IxviDor.Products.ESign.ViewModels.Sections.Configurator.SettingControls;

namespace IxviDor.Products.ESign.Views.Sections.Configurator.SettingPrintColumns;

public partial class Brightness : ViewInterface
{
    public Brightness(Config? config = null, Models.Configurator.Config.Stage? stage = null)
    {
        InitializeComponent();
     
        if (stage != null)
        {
            // Without a stage, the label keeps whatever the XAML sets.
            TheLabel.Content = Brightness_.GetLabelFromLevel((int)stage.GetBrightness());
        }
    }

    public ContentControl CreateFrom(Config config, Models.Configurator.Config.Stage stage)
    {
        return new Brightness(config, stage);
    }
}
