/*
 * Shows a preview for an already-loaded configuration file: its path shortened to fit a label, the
 * device name, the file's last access date, and two links. The edit link hands the stored config
 * to the configurator section and activates it, and the to-device link starts an upload of the
 * same config. The file path is used only in the constructor, while the config is kept for both
 * click handlers.
 */
using System;
using System.IO;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using IxviDor.Main.ViewModels;
using IxviDor.Main.Views.Items;
using IxviDor.Products.Base.Models.Utilities;
using IxviDor.Products.Mc55Touch.Models.Configurator.Config;
using IxviDor.Products.Mc55Touch.ViewModels.DeviceApi;
using IxviDor.Products.Mc55Touch.Views.Items;
using IxviDor.Products.Mc55Touch.Views.Sections.Configurator;
using Section = IxviDor.Main.ViewModels.Section;

namespace IxviDor.Products.Mc55Touch.Views.Sections.OpenFile;

public partial class Preview
{
    private readonly Config _config;
    
    public Preview(string filePath, Config config)
    {
        _config = config;
        
        InitializeComponent();

        // Shortens the path to fit the label, measured with the label's own font family and size,
        // once laid out (before that, ActualWidth is 0).
        Loaded += (_, _) => TheLabelTextBlock.Text = FormattedPath.Trim(filePath, TheLabelTextBlock.FontFamily, TheLabelTextBlock.FontSize, TheLabelTextBlock.ActualWidth);

        LabelDevice.Content = config.device.GetName();
        // Reads the file system's last-access time each time a preview is built and shows it as a
        // long date string.
        LabelLastUsage.Content = File.GetLastAccessTime(filePath).ToLongDateString();

        var editButtonLink = IconLinkFactory.CreateEditIconLink();
        editButtonLink.Click += EditButton_OnClick;
        StackPanelLinks.Children.Add(editButtonLink);

        var copyToDeviceButtonLink = IconLinkFactory.CreateToDeviceIconLink();
        copyToDeviceButtonLink.Click += ToDeviceButton_OnClick;
        StackPanelLinks.Children.Add(copyToDeviceButtonLink);
    }

    private void ToDeviceButton_OnClick(object sender, RoutedEventArgs e)
    {
        new ConfigUpload(_config).Start();
    }

    private void EditButton_OnClick(object sender, RoutedEventArgs e)
    {
        var sectionConfigurator = Section.GetInstance().SectionConfiguratorMc55TouchPro;
        // The cast requires the configurator section's content to be a Configurator. SetConfig
        // runs before Activate, so the section already holds this config when it is shown.
        var configurator = ((Configurator.Configurator)sectionConfigurator.ContentControl);
        configurator.SetConfig(_config);
        Section.GetInstance().Activate(sectionConfigurator);
    }
}
