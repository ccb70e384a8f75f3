/*
 * Print-column cell showing a stage's light effect as text. Without a stage, the label keeps its
 * XAML content. CreateFrom supplies a new cell for each stage.
 */
using System.Windows.Controls;
using IxviDor.Products.ESign.Models.Configurator.Config;
using IxviDor.Products.ESign.ViewModels.Sections.Configurator.SettingControls;
using LightEffect_ = IxviDor.Products.ESign.Models.Configurator.Config.LightEffect;


namespace IxviDor.Products.ESign.Views.Sections.Configurator.SettingPrintColumns;

public partial class LightEffect : ViewInterface
{
    public LightEffect(Config? config = null, Models.Configurator.Config.Stage? stage = null)
    {
        InitializeComponent();

        if (stage != null)
        {
            TheLabel.Content = LightEffect_.GetString(stage.LightEffectEnum);
        }
    }
    
    public ContentControl CreateFrom(Config config, Models.Configurator.Config.Stage stage)
    {
        return new LightEffect(config, stage);
    }
}
