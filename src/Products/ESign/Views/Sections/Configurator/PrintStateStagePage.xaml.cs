/*
 * Builds a printable page for one state of a configuration. A left-aligned info column is
 * assembled first: the state name, then a pin multi-selector for the state's pin combination, then
 * sound details if the device has sound. After that come the state's preview image, a pin
 * selector, the device title, and StateStageView columns for color, brightness and light effect
 * only.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using IxviDor.Main.Views.Items;
using IxviDor.Products.ESign.Models.Configurator.Config;
using IxviDor.Products.ESign.ViewModels.Sections.Configurator;
using IxviDor.Products.ESign.ViewModels.Sections.Configurator.SettingControls;
using IxviDor.Products.ESign.Views.Items;
using IxviDor.Products.ESign.Views.Sections.Configurator.SettingPrintColumns;
using IxviDor.Properties;

namespace IxviDor.Products.ESign.Views.Sections.Configurator;

public partial class PrintStateStagePage : UserControl
{
    public PrintStateStagePage(Config config, State state)
    {
        InitializeComponent();

        // Local helper that appends a left-aligned label to StateInfoStackPanel and returns it.
        // Every call adds to the end, so the order of calls below sets the display order.
        Func<string, TextLabel> CreateTextLabel = s =>
        {
            TextLabel item = new()
            {
                Content = s,
                HorizontalAlignment = HorizontalAlignment.Left,
            };
            StateInfoStackPanel.Children.Add(item);
            return item;
        };

        TextLabel nameLabel = new()
        {
            Margin = new Thickness(0, 0, 0, 20),
        };
        nameLabel.SetContent(state.Name);
        nameLabel.HorizontalAlignment = HorizontalAlignment.Left;
        // Inserted at index 0 rather than appended, so the name comes first, ahead of any children
        // the panel already holds from the XAML.
        StateInfoStackPanel.Children.Insert(0, nameLabel);


        PinMultiSelector pinMultiSelector = new(config, state.PinCombination, true);

        pinMultiSelector.SetBorderThickness(2);
        pinMultiSelector.Margin = new Thickness(0, 0, 0, 20);
        pinMultiSelector.HorizontalAlignment = HorizontalAlignment.Left;
        // Index 1 puts the selector directly under the name label, so it depends on the name
        // having been inserted at 0 first.
        StateInfoStackPanel.Children.Insert(1, pinMultiSelector);

        if (config.GetDevice().HasSound)
        {
            CreateTextLabel(SelectSoundButton.GetLabel(state));

            if (state.CustomSound != null)
            {
                // A frequency of 0 gets no line. For example, Frequency1 = 440 with the other two
                // at 0 gives one frequency line. Hold time, both pauses and the repeat count are
                // always listed whenever CustomSound is set.
                if (state.CustomSound.Frequency1 != 0)
                    CreateTextLabel($"- {IxviDor.Properties.Resources.SectionConfigurator_SelectSoundPopup_LabelFrequency1}: {state.CustomSound.Frequency1}");
                if (state.CustomSound.Frequency2 != 0)
                    CreateTextLabel($"- {IxviDor.Properties.Resources.SectionConfigurator_SelectSoundPopup_LabelFrequency2}: {state.CustomSound.Frequency2}");
                if (state.CustomSound.Frequency3 != 0)
                    CreateTextLabel($"- {IxviDor.Properties.Resources.SectionConfigurator_SelectSoundPopup_LabelFrequency3}: {state.CustomSound.Frequency3}");
                CreateTextLabel($"- {IxviDor.Properties.Resources.SectionConfigurator_SelectSoundPopup_LabelHoldtime}: {state.CustomSound.HoldTime}");
                CreateTextLabel($"- {IxviDor.Properties.Resources.SectionConfigurator_SelectSoundPopup_LabelPauseAfterRepeat}: {state.CustomSound.AfterRepeatPause}");
                CreateTextLabel($"- {IxviDor.Properties.Resources.SectionConfigurator_SelectSoundPopup_LabelPauseBetweenCycles}: {state.CustomSound.CyclePause}");
                CreateTextLabel($"- {IxviDor.Properties.Resources.SectionConfigurator_SelectSoundPopup_LabelRepeatCount}: {state.CustomSound.RepeatCount}");
            }
        }

        SimulatorImage.Source = state.PreviewImage.GetBitmapImage();

        // Unlike the config page, Build receives the state's pin combination.
        new PinSelector(SimulationBottomStackPanel, null, config).Build(state.PinCombination);

        TitleTextBox.Text = config.GetDevice().GetName() + "\n" + string.Format(IxviDor.Properties.Resources.Device_ArtNr_Prefix, config.GetDevice().GetArtNr());

        new StateStageView(config, state, SettingsColor, new Color(config, null)).Build();

        new StateStageView(config, state, SettingsBrightness, new SettingPrintColumns.Brightness()).Build();
        new StateStageView(config, state, SettingsEffect, new SettingPrintColumns.LightEffect()).Build();

        if (!config.GetDevice().HasSound)
        {
            // Opacity 0 hides the sound label while WPF keeps its layout space, so the grid does
            // not shift. The config page uses 0.5 instead.
            SoundLabelGrid.Opacity = 0;
        }
    }
}
