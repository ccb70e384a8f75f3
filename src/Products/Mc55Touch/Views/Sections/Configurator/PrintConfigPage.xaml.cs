/*
 * Lays out a printable page for one pin combination. It writes a title block with the device name,
 * article number, the combination's label and description, and the mode name when a mode is set.
 * Below that it adds a section for each interactive state. The settings control for each section
 * is built into a vertical panel, and the panel becomes the PdfContent.
 */
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using IxviDor.Main.Views.Items;
using IxviDor.Products.Mc55Touch.Models.Configurator.Config;
using IxviDor.Products.Mc55Touch.ViewModels.Sections.Configurator;

namespace IxviDor.Products.Mc55Touch.Views.Sections.Configurator;

public partial class PrintConfigPage
{
    public PrintConfigPage(Config config, PinCombinationDescription combination, List<StateInteractive> interactiveStates,
        StateConfig stateConfig)
    {
        InitializeComponent();
        // The combination's own state config decides the mode text and whether each state gets a
        // heading.
        StateConfig stateConfigOfCombination = config.GetStateConfigFromPinCombination(combination);
        TitleTextBox.Text = config.device.GetName() + "\n" +
                            string.Format(Properties.Resources.Device_ArtNr_Prefix, config.device.GetArtNr()) + "\n" + combination.GetLabel() + "\n" +
                            combination.Description + "\n";
        // With no mode set, the title ends after the description and no mode line is added.
        if (stateConfigOfCombination.Mode != null)
        {
            TitleTextBox.Text += "\n" + stateConfigOfCombination.GetLocalizedModeString() + "\n\n";
        }

        var panel = new StackPanel { Orientation = Orientation.Vertical };
        foreach (StateInteractive interactiveState in interactiveStates)
        {
            // A null Mode becomes the enum's default here, so headings are left out only when the
            // mode is BUTTON.
            if (stateConfigOfCombination.Mode.GetValueOrDefault() != StateConfigModeEnum.BUTTON)
            {
                var label = new TextLabel { HorizontalAlignment = System.Windows.HorizontalAlignment.Left, VerticalAlignment = System.Windows.VerticalAlignment.Top, TextBlock = { TextAlignment = TextAlignment.Left } };
                label.SetContent("\n" + interactiveState.GetLabel(stateConfigOfCombination, true, true) + "\n");
                panel.Children.Add(label);
            }

            // The settings control gets the stateConfig argument, not the combination's config,
            // and null as its last argument.
            var statePanel = new ConfigInteractiveStateSettingsControlHandler(config, interactiveState,
                stateConfig, null);
            statePanel.BuildIn(panel);
        }

        PdfContent.Content = panel;
    }
}
