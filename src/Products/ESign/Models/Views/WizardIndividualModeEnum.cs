/*
 * Selects no wizard or a wizard for one or two modes, and each value equals that mode count.
 */
using IxviDor.Products.ESign.Models.Configurator.Config;
using IxviDor.Products.ESign.Models.Device.Config;
using IxviDor.Products.ESign.ViewModels.Sections;

namespace IxviDor.Products.ESign.Models.Views
{
    public enum WizardIndividualModeEnum
    {
        NO_WIZARD = 0,
        ONE_MODE = 1,
        TWO_MODES = 2
    }
}
