/*
 * Builds a Config from a wizard popup state.
 */
using IxviDor.Products.ESign.Models.Views;

namespace IxviDor.Products.ESign.Models.Configurator.Config.Generators
{
    public interface WizardGeneratorInterface
    {
        Config GenerateFromWizard(WizardPopupStateInterface initialState);
    }
}
