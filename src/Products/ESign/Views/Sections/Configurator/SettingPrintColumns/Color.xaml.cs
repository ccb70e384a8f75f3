/*
 * Print-column cell showing a stage's light and sound at a glance. Both items go into one grid
 * cell, so they overlap. The colour swatch appears only when the light effect is not OFF. The
 * volume icon appears only when the stage has a sound and the device supports sound. CreateFrom
 * builds one cell per stage.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Media;
using IxviDor.Main.Views.Items;
using IxviDor.Products.ESign.Models.Configurator.Config;
using IxviDor.Products.ESign.ViewModels.Sections.Configurator.SettingControls;
using LightEffectEnum = IxviDor.Products.ESign.Models.Device.Config.LightEffectEnum;

namespace IxviDor.Products.ESign.Views.Sections.Configurator.SettingPrintColumns;

public partial class Color : ViewInterface
{
    public Color(Config config, Models.Configurator.Config.Stage? stage = null)
    {
        InitializeComponent();

        if (stage != null)
        {
            // If neither condition holds, an empty grid still replaces the XAML content.
            Grid component = new Grid();
            if (stage.LightEffectEnum != LightEffectEnum.OFF)
            {
                var lightColor = new ColoredButton();
                lightColor.SetBackground(stage.GetColor());

                // Binding Width to the swatch's own ActualHeight keeps it square at any row
                // height.
                var binding = new Binding("ActualHeight")
                {
                    Source = lightColor,
                    Mode = BindingMode.OneWay
                };

                lightColor.SetBinding(WidthProperty, binding);
                lightColor.SetContent("");
                lightColor.VerticalAlignment = VerticalAlignment.Center;
                lightColor.HorizontalAlignment = HorizontalAlignment.Center;
                
                component.Children.Add(lightColor);
            }

            if (stage.SoundIdent != null && config.GetDevice().HasSound)
            {
                // Added after the swatch so it is drawn on top. Hit testing is off so it does not
                // take mouse input meant for the swatch beneath.
                Image image = new Image()
                {
                    Source = (System.Windows.Media.ImageSource) Application.Current.FindResource("IconVolume"),
                    MaxHeight = 20.0,
                    MaxWidth = 20.0,
                    HorizontalAlignment = HorizontalAlignment.Center,
                    VerticalAlignment = VerticalAlignment.Center,
                    Stretch = Stretch.Uniform,
                    IsHitTestVisible= false
                };
                component.Children.Add(image);
            }
            
            Content = component;
        }
    }

    public ContentControl CreateFrom(Config config, Models.Configurator.Config.Stage stage)
    {
        return new Color(config, stage);
    }
}
