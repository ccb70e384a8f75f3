/*
 * Builds the per-stage cell that shows the stage's light colour and, when the device has sound, a
 * speaker icon. If the stage's light effect is anything other than OFF, a square coloured button
 * appears. Clicking it opens a popup with a colour picker seeded with the stage's current colour.
 * Saving copies the picked red, green and blue into the stage's existing colour object, repaints
 * the button, signals the change and closes the popup. The button and the icon are children of one
 * Grid, so they overlap in the same cell.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Media;
using IxviDor.Main.Models;
using IxviDor.Main.Models.Views;
using IxviDor.Main.Views.Items;
using IxviDor.Main.Views.Items.Popup;
using IxviDor.Main.Views.Sections.Configurator;
using IxviDor.Products.ESign.Models.Configurator.Config;
using IxviDor.Properties;
using PopupBase = IxviDor.Main.Views.Items.Popup.Base;
using LightEffectEnum = IxviDor.Products.ESign.Models.Device.Config.LightEffectEnum;

namespace IxviDor.Products.ESign.ViewModels.Sections.Configurator.SettingControls
{
    public class ConfigStageChangeColorControl : AbstractSettingControl
    {
        /// <summary>
        /// Hosts the colour popup: assigning a popup to its PopupContent is how the popup is shown.
        /// </summary>
        private readonly ViewContext _viewContext;

        public ConfigStageChangeColorControl(IxviDor.Products.ESign.Models.Configurator.Config.Config config, ContentControl targetControl, ViewContext viewContext, Action onChangeAction) : base(config, targetControl, onChangeAction)
        {
            _viewContext = viewContext;
        }

        protected override ContentControl GetContentControl(GridItemInterface item, Grid grid, int index)
        {
            Stage stage = (Stage)item;
            ContentControl contentControl = new ContentControl();
            Grid control = new Grid();
            // A stage whose light is OFF gets no colour button, so its cell is either empty or
            // shows only the sound icon.
            if (stage.LightEffectEnum != LightEffectEnum.OFF)
            {
                var button = new ColoredButton();
                button.SetBackground(stage.GetColor());
                // Binding Width to the button's own ActualHeight keeps it square; a button laid
                // out 24 pixels tall becomes 24 pixels wide.
                var widthBinding = new Binding("ActualHeight");
                widthBinding.Source = button;
                widthBinding.Mode = BindingMode.OneWay;
                button.SetBinding(FrameworkElement.WidthProperty, widthBinding);
                button.SetContent("");
                button.VerticalAlignment = VerticalAlignment.Center;
                button.HorizontalAlignment = HorizontalAlignment.Center;
                button.OnClick(delegate (object sender, RoutedEventArgs args)
                {
                    PopupBase popup = new PopupBase(420,430, Resources.SectionConfigurator_SelectColorPopup_Title, _viewContext);
                    var selectColorView = new SelectColorPopup(stage.GetColor());
                    selectColorView.OnSave(delegate (object o, RoutedEventArgs eventArgs)
                    {
                        // With no selected colour the stage keeps its colour, but the popup below
                        // still closes.
                        if (selectColorView.GetSelectedColor() != null)
                        {
                            IxviDor.Main.Models.Configurator.Config.Color newColor = selectColorView.GetSelectedColor();
                            // The stage's colour object is updated in place through Set rather
                            // than replaced, and the same object is then used to repaint the
                            // button.
                            stage.GetColor().Set(newColor.GetRed(), newColor.GetGreen(), newColor.GetBlue());
                            button.SetBackground(stage.GetColor());
                            InvokeOnChange();
                        }

                        popup.Close();
                    });
                    popup.AddContent(selectColorView);
                    _viewContext.PopupContent = popup;
                });
                control.Children.Add(button);
            }

            // The icon needs both a sound identifier on the stage and a device that reports
            // HasSound.
            if (stage.SoundIdent != null && Config.GetDevice().HasSound)
            {
                Image image = new Image
                {
                    Source = (Application.Current.FindResource("IconVolume") as ImageSource)
                };
                image.MaxHeight = 20.0;
                image.MaxWidth = 20.0;
                image.HorizontalAlignment = HorizontalAlignment.Center;
                image.VerticalAlignment = VerticalAlignment.Center;
                image.Stretch = Stretch.Uniform;
                // Clicks pass through the icon to the colour button beneath it in the same Grid.
                image.IsHitTestVisible = false;
                control.Children.Add(image);
            }

            contentControl.Content = control;
            return contentControl;
        }
    }
}
