/*
 * Shows one template config as a card: a simulator for the config, its name as the description,
 * and two links. Use template hands this config object to the configurator section and then
 * activates that section. To device starts a ConfigUpload for the config.
 */
using System.Windows;
using System.Windows.Controls;
using IxviDor.Main.ViewModels;
using ConfigurationModel = IxviDor.Products.ESign.Models.Configurator.Config.Config;
using Simulator = IxviDor.Products.ESign.Views.Items.Simulator;
using ConfigurationApi = IxviDor.Products.ESign.ViewModels.DeviceApi.ConfigUpload;
using IconLinkFactory = IxviDor.Main.Views.Items.IconLinkFactory;
using RightIconLink = IxviDor.Main.Views.Items.RightIconLink;
using Section = IxviDor.Main.Models.Views.Section;
using SectionViewModel = IxviDor.Main.ViewModels.Section;

namespace IxviDor.Products.ESign.Views.Sections.Templates;

public partial class Preview : UserControl
{
    private readonly ConfigurationModel _config;

    public Preview(ConfigurationModel config)
    {
        _config = config;

        // _config is set before InitializeComponent; the simulator and description below read it.
        InitializeComponent();

        Simulator previewDevice = new Simulator(_config, false, true);
        SimulatorContent.Content = previewDevice;

        DescriptionTextBlock.Text = _config.Name;

        RightIconLink useTemplateLink = IconLinkFactory.CreateUseTemplateIconLink();
        useTemplateLink.Click += UseTemplateButton_OnClick;
        StackPanelLinks.Children.Add(useTemplateLink);

        RightIconLink toDeviceLink = IconLinkFactory.CreateToDeviceIconLink();
        toDeviceLink.Click += ToDeviceButton_OnClick;
        StackPanelLinks.Children.Add(toDeviceLink);
    }

    private void ToDeviceButton_OnClick(object sender, RoutedEventArgs e)
    {
        // Each click creates a new ConfigUpload for the same config and starts it.
        ConfigurationApi api = new ConfigurationApi(_config);
        api.Start();
    }

    private void UseTemplateButton_OnClick(object sender, RoutedEventArgs args)
    {
        Section section = SectionViewModel.GetInstance().SectionConfigurator;

        ((Configurator.Configurator) section.ContentControl).SetConfig(_config);

        // Activation follows SetConfig, so the configurator section is shown with this template
        // already loaded.
        SectionViewModel.GetInstance().Activate(section);
    }
}
