/*
 * Print-column cell showing a stage's sound label. It is filled only when both config and stage
 * are given and the device has sound. CreateFrom makes one cell per stage.
 */
using System.Windows.Controls;
using IxviDor.Products.ESign.Models.Configurator.Config;
using IxviDor.Products.ESign.ViewModels.Sections.Configurator;
using IxviDor.Products.ESign.ViewModels.Sections.Configurator.SettingControls;

namespace IxviDor.Products.ESign.Views.Sections.Configurator.SettingPrintColumns;

public partial class Sound : ViewInterface
{
    public Sound(Config? config = null, Models.Configurator.Config.Stage? stage = null)
    {
        InitializeComponent();

        if (stage != null && config != null && config.GetDevice().HasSound)
        {
            TheLabel.Content = SelectSoundButton.GetLabel(stage);
        }
    }
    
    public ContentControl CreateFrom(Config config, Models.Configurator.Config.Stage stage)
    {
        return new Sound(config, stage);
    }
}
