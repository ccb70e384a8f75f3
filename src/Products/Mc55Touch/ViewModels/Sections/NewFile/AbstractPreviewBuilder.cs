/*
 * Empty abstract base whose protected constructor allows creation only through subclasses.
 */
namespace IxviDor.Products.Mc55Touch.ViewModels.Sections.NewFile;

public abstract class AbstractPreviewBuilder
{
    protected AbstractPreviewBuilder()
    {
    }
}
