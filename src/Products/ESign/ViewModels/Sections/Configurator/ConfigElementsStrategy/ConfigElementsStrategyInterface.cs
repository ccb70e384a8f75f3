/*
 * Strategy contract that receives a Config through Initialize and can be asked to Rebuild.
 */
using IxviDor.Products.ESign.Models.Configurator.Config;

namespace IxviDor.Products.ESign.ViewModels.Sections.Configurator.ConfigElementsStrategy;

internal interface ConfigElementsStrategyInterface
{
    void Initialize(Config config);
    void Rebuild();
}
