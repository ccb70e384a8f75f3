/*
 * Shows one saved configuration file as a card with its shortened path, the config's device name,
 * the file's last access date and two links. The edit link hands the config to the configurator
 * section and switches to it. The to-device link starts an upload of the same config object. Both
 * links act on the config passed in, not on the file on disk.
 */
using System.IO;
using System.Windows;
using System.Windows.Controls;
using IxviDor.Products.Base.Models.Utilities;
using IxviDor.Main.ViewModels;
using ViewsItemsIconLinkFactory = IxviDor.Main.Views.Items.IconLinkFactory;
using RightIconLink = IxviDor.Main.Views.Items.RightIconLink;
using Section = IxviDor.Main.Models.Views.Section;
using SectionViewModel = IxviDor.Main.ViewModels.Section;

namespace IxviDor.Products.ESign.Views.Sections.OpenFile;

public partial class Preview : UserControl
{
    private readonly Models.Configurator.Config.Config _config;

    public Preview(string filePath, Models.Configurator.Config.Config config)
    {
        _config = config;
            
        InitializeComponent();

        // The path is shortened to fit the text block, using its font and the width it has once
        // laid out (before that, ActualWidth is 0).
        Loaded += (_, _) => TheLabelTextBlock.Text = FormattedPath.Trim(
            filePath,
            TheLabelTextBlock.FontFamily,
            TheLabelTextBlock.FontSize,
            TheLabelTextBlock.ActualWidth
            );
        LabelDevice.Content = _config.GetDevice().GetName();
        // Uses the last access time, not the last write time, formatted as a long date in the
        // current culture.
        LabelLastUsage.Content = File.GetLastAccessTime(filePath).ToLongDateString();

        RightIconLink editLink = ViewsItemsIconLinkFactory.CreateEditIconLink();
        editLink.Click += EditConfigurationButton_OnClick;
        StackPanelLinks.Children.Add(editLink);

        RightIconLink toDeviceLink = ViewsItemsIconLinkFactory.CreateToDeviceIconLink();
        toDeviceLink.Click += ToDeviceButton_OnClick;
        StackPanelLinks.Children.Add(toDeviceLink);
    }

    private void ToDeviceButton_OnClick(object sender, RoutedEventArgs args)
    {
        ViewModels.DeviceApi.ConfigUpload api = new ViewModels.DeviceApi.ConfigUpload(_config);
        api.Start();
    }

    private void EditConfigurationButton_OnClick(object sender, RoutedEventArgs args)
    {
        Section section = SectionViewModel.GetInstance().SectionConfigurator;

        ((Configurator.Configurator) section.ContentControl).SetConfig(_config);

        // The section is activated only after SetConfig, so the configurator opens already showing
        // this config.
        SectionViewModel.GetInstance().Activate(section); 
    }
}
