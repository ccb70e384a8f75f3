/*
 * Sets up the new-file section. The constructor puts the open-existing-configuration icon link in
 * place and fills the preview panel with one Preview card per generator, in the order autoscale,
 * signal tower, filling level, individual. That is also the order the cards appear in the panel.
 * Activate sets the shared section title to this section's text each time the section is shown.
 * DuplicateStateful builds a fresh instance, which rebuilds the same four cards.
 */
using System.Windows;
using System.Windows.Controls;
using IxviDor.Main.Models.Views;
using IxviDor.Main.ViewModels;
using SectionContext = IxviDor.Main.Models.Views.SectionContext;
using Resources = IxviDor.Properties.Resources;
using AbstractSection = IxviDor.Main.Views.AbstractSection;
using IconLinkFactory = IxviDor.Main.Views.Items.IconLinkFactory;
using Autoscale = IxviDor.Products.ESign.Models.Configurator.Config.Generators.Autoscale;
using SignalTower = IxviDor.Products.ESign.Models.Configurator.Config.Generators.SignalTower;
using FillingLevel = IxviDor.Products.ESign.Models.Configurator.Config.Generators.FillingLevel;
using Individual = IxviDor.Products.ESign.Models.Configurator.Config.Generators.Individual;

namespace IxviDor.Products.ESign.Views.Sections.NewFile;

public partial class Base : AbstractSection
{
    public Base()
    {
        InitializeComponent();

        // Content can be set only after InitializeComponent has created the named elements from
        // the XAML.
        LinkOpenExistingConfiguration.Content = IconLinkFactory.CreateOpenExistingConfigurationIconLink();

        Preview autoscalePreviewControl = new Preview(new Autoscale());
        PreviewPanel.Children.Add(autoscalePreviewControl);

        Preview signalTowerPreviewControl = new Preview(new SignalTower());
        PreviewPanel.Children.Add(signalTowerPreviewControl);

        Preview fillingLevelPreviewControl = new Preview(new FillingLevel());
        PreviewPanel.Children.Add(fillingLevelPreviewControl);

        Preview individualPreviewControl = new Preview(new Individual());
        PreviewPanel.Children.Add(individualPreviewControl);
    }

    /// <inheritdoc />
    public override AbstractSection DuplicateStateful()
    {
        return new Base();
    }

    public override void Activate(ViewContext context)
    {
        base.Activate(context);

        ((ContentControl) context.SectionContext.GetTitle()).Content = Properties.Resources.SectionNewFile_Title;
    }
}
