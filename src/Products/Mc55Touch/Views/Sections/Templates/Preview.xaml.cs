/*
 * Builds a preview card for one template generator. It asks the generator for a demo config, shows
 * that config in a Simulator, and displays the generator's title and description. The use-template
 * link loads the demo config into the configurator section and activates it, and the to-device
 * link uploads the same config. The card creates the simulator and releases it on disposal.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using IxviDor.Main.ViewModels;
using IxviDor.Main.Views.Items;
using IxviDor.Products.Mc55Touch.Models.Configurator.Config;
using IxviDor.Products.Mc55Touch.Models.Configurator.Config.Generators;
using IxviDor.Products.Mc55Touch.ViewModels.DeviceApi;
using IxviDor.Products.Mc55Touch.Views.Items;
using IxviDor.Products.Mc55Touch.Views.Sections.Configurator;
using Section = IxviDor.Main.ViewModels.Section;

namespace IxviDor.Products.Mc55Touch.Views.Sections.Templates;

public partial class Preview : System.IDisposable
{
    private readonly Config _config;
    private readonly Simulator _simulator;
    private bool _isDisposed;

    public Preview(AbstractGenerator generator)
    {
        InitializeComponent();

        // The demo config is generated once, and the simulator and both click handlers all use
        // this same instance.
        _config = generator.GenerateDemo();

        _simulator = new Simulator(_config);
        SimulatorContent.Content = _simulator;

        Label.Content = generator.GetTitle();
        DescriptionTextBlock.Text = generator.GetDescription();

        var useTemplateButtonLink = IconLinkFactory.CreateUseTemplateIconLink();
        useTemplateButtonLink.Click += UseTemplateButton_OnClick;
        StackPanelLinks.Children.Add(useTemplateButtonLink);

        var copyToDeviceButtonLink = IconLinkFactory.CreateToDeviceIconLink();
        copyToDeviceButtonLink.Click += ToDeviceButton_OnClick;
        StackPanelLinks.Children.Add(copyToDeviceButtonLink);
    }

    private void ToDeviceButton_OnClick(object sender, RoutedEventArgs e)
    {
        new ConfigUpload(_config).Start();
    }

    private void UseTemplateButton_OnClick(object sender, RoutedEventArgs e)
    {
        var sectionConfigurator = Section.GetInstance().SectionConfiguratorMc55TouchPro;
        var configurator = ((Configurator.Configurator)sectionConfigurator.ContentControl);
        // SetConfig runs before Activate, so the configurator already holds the template when the
        // section becomes active.
        configurator.SetConfig(_config);
        Section.GetInstance().Activate(sectionConfigurator);
    }

    public void Dispose()
    {
        if (_isDisposed)
        {
            return;
        }

        _isDisposed = true;
        _simulator?.Dispose();
    }
}
