/*
 * Shows one generator as a card: the factory picks a builder for the generator, and the builder
 * fills the label, text block, simulator and link panel declared in the XAML.
 */
using System.Windows.Controls;
using IxviDor.Products.ESign.Models.Configurator.Config;
using IxviDor.Products.ESign.ViewModels.Sections.NewFile;
using Generator = IxviDor.Products.ESign.Models.Configurator.Config.Generators.AbstractGenerator;

namespace IxviDor.Products.ESign.Views.Sections.NewFile;

public partial class Preview : UserControl
{
    private AbstractPreviewBuilder _previewBuilder;

    public Preview(Generator generator)
    {
        InitializeComponent();

        _previewBuilder = PreviewBuilderFactory.CreateInstance(generator);

        _previewBuilder.Build(Label, TextBlock, Simulator, StackPanelLinks);
    }
}
