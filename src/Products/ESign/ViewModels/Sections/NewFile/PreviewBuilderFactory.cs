/*
 * Chooses the preview builder by the generator's runtime type: FillingLevel and Individual get
 * their wizard builders, and any other generator gets the plain PreviewBuilder.
 */
using IxviDor.Products.ESign.Models.Configurator.Config.Generators;

namespace IxviDor.Products.ESign.ViewModels.Sections.NewFile
{
    internal static class PreviewBuilderFactory
    {
        public static AbstractPreviewBuilder CreateInstance(AbstractGenerator generator)
        {
            if (generator is FillingLevel)
            {
                return new PreviewBuilderFillingLevel(generator);
            }

            if (generator is Individual)
            {
                return new PreviewBuildIndividual(generator);
            }

            return new PreviewBuilder(generator);
        }
    }
}
