/*
 * Builds a printable summary of a device configuration. It shows the preview image and a pin
 * selector, and a title made of the device name and its formatted article number. Each setting
 * area (color, brightness, light effect, sound, PIN) is filled by its own ConfigStageView, which
 * writes into the named XAML panel passed to it.
 */
using System.Windows.Controls;
using IxviDor.Products.ESign.Models.Configurator.Config;
using IxviDor.Products.ESign.ViewModels.Sections.Configurator.SettingControls;
using IxviDor.Products.ESign.Views.Items;
using IxviDor.Products.ESign.Views.Sections.Configurator.SettingPrintColumns;
using IxviDor.Properties;

namespace IxviDor.Products.ESign.Views.Sections.Configurator;

public partial class PrintConfigStagePage : UserControl
{
    public PrintConfigStagePage(Config config)
    {
        // This must run before anything else, because the named elements used below
        // (SimulatorImage, SettingsColor and others) only exist after it.
        InitializeComponent();

        SimulatorImage.Source = config.PreviewImage.GetBitmapImage();
        new PinSelector(SimulationBottomStackPanel, null, config).Build();
        TitleTextBox.Text = config.GetDevice().GetName() + "\n" + string.Format(IxviDor.Properties.Resources.Device_ArtNr_Prefix, config.GetDevice().GetArtNr());

        new ConfigStageView(config, SettingsColor, new Color(config, null)).Build();

        new ConfigStageView(config, SettingsBrightness, new SettingPrintColumns.Brightness()).Build();
        new ConfigStageView(config, SettingsEffect, new SettingPrintColumns.LightEffect()).Build();
        new ConfigStageView(config, SettingsSound, new SettingPrintColumns.Sound()).Build();
        new ConfigStageView(config, SettingsPIN, new SettingPrintColumns.Pin()).Build();

        // The sound column is still built for devices without sound; its label is only dimmed to
        // half opacity, whereas the state page sets it fully transparent.
        if (!config.GetDevice().HasSound)
        {
            SoundLabelGrid.Opacity = 0.50;
        }
    }
}
