/*
 * Creates a WPF content control for one stage of a configuration.
 */
using System.Windows.Controls;
using IxviDor.Products.ESign.Models.Configurator.Config;

namespace IxviDor.Products.ESign.ViewModels.Sections.Configurator.SettingControls
{
    public interface ViewInterface
    {
        ContentControl CreateFrom(Config config, Stage stage);
    }
}
