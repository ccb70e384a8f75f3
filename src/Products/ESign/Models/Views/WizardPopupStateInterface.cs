namespace IxviDor.Products.ESign.Models.Views
{
    /// <summary>
    /// The state a wizard popup hands to its generator and preview builder; each of them casts it
    /// to the concrete state it expects.
    /// </summary>
    public interface WizardPopupStateInterface
    {
    }
}
