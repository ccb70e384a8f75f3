/*
 * Builds a popup with one name box and one description box for each of seven pin combinations, and
 * writes the typed values back onto the passed-in combination objects. The constructor lays out
 * the inputs with AddInputs and keeps the boxes in two lists. Each list is in the same order as
 * the combinations list, so one index links a combination to its two boxes. The save button is
 * made in code, and callers attach their own handlers to it through OnSave.
 */
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Markup;
using IxviDor.Main.Views.Items;
using IxviDor.Products.Mc55Touch.Models.Configurator.Config;
using Button = IxviDor.Main.Views.Items.Button;

namespace IxviDor.Products.Mc55Touch.Views.Sections.Configurator;

public partial class ConfigurePinCombinationsPopup
{
    private Button _saveButton;
    /// <summary>
    /// Held by reference, so the Name and Description writes below change the caller's objects
    /// directly.
    /// </summary>
    private readonly List<PinCombinationDescription> combinations;
    /// <summary>
    /// Filled by AddInputs in combination order, so nameTextBoxes[i] and descriptionTextBoxes[i]
    /// belong to combinations[i].
    /// </summary>
    private readonly List<Main.Views.Items.Form.LabeledTextBox> nameTextBoxes = new();
    private readonly List<Main.Views.Items.Form.LabeledTextBox> descriptionTextBoxes = new();


    public ConfigurePinCombinationsPopup(List<PinCombinationDescription> combinations)
    {
        this.combinations = combinations;
        InitializeComponent();

        // The list is indexed directly from 0 to 6, so it must hold at least seven entries or this
        // throws; entries past the seventh get no inputs.
        AddInputs(Combination1Label, this.combinations[0]);
        AddInputs(Combination2Label, this.combinations[1]);
        AddInputs(Combination3Label, this.combinations[2]);
        AddInputs(Combination4Label, this.combinations[3]);
        AddInputs(Combination5Label, this.combinations[4]);
        AddInputs(Combination6Label, this.combinations[5]);
        AddInputs(Combination7Label, this.combinations[6]);

        _saveButton = new Button { Margin = new Thickness(0, 0, 10, 0) };
        ControlContentControl.Content = _saveButton;

        _saveButton.SetContent(Properties.Resources.SectionConfigurator_ConfigurePinPopup_SaveButton);
        // Copies every box's current text back onto its combination when the button is clicked.
        _saveButton.OnClick((sender, args) =>
        {
            foreach (PinCombinationDescription combination in combinations)
            {
                var index = combinations.IndexOf(combination);
                combination.Name = nameTextBoxes[index].GetValue();
                combination.Description = descriptionTextBoxes[index].GetValue();
            }
        });
    }

    private void AddInputs(TextBlock label, PinCombinationDescription combination)
    {
        // Position in the list picks the grid row; the boxes start at row 1, so combination 0
        // lands in row 1.
        var index = combinations.IndexOf(combination);

        label.Text = combination.GetLabel();
        label.Margin = new Thickness(0, 13, 0, 0);

        var nameTextBox = new Main.Views.Items.Form.LabeledTextBox("", combination.Name);
        // Names are limited to 15 characters and descriptions to 50.
        nameTextBox.TheTextBox.MaxLength = 15;
        TheGrid.Children.Add(nameTextBox);
        nameTextBox.Margin = new Thickness(0, -5, 10, -10);
        Grid.SetColumn(nameTextBox, 1);
        Grid.SetRow(nameTextBox, index + 1);
        nameTextBoxes.Add(nameTextBox);

        var descriptionTextBox = new Main.Views.Items.Form.LabeledTextBox("", combination.Description);
        descriptionTextBox.TheTextBox.MaxLength = 50;
        TheGrid.Children.Add(descriptionTextBox);
        descriptionTextBox.Margin = new Thickness(0, -5, 10, -10);
        Grid.SetColumn(descriptionTextBox, 2);
        Grid.SetRow(descriptionTextBox, index + 1);
        descriptionTextBoxes.Add(descriptionTextBox);
    }

    /// <summary>
    /// Copies the boxes' current values onto the combinations at this point, then attaches the
    /// caller's handler to the save button.
    /// </summary>
    public void OnSave(RoutedEventHandler handler)
    {
        foreach (PinCombinationDescription combination in combinations)
        {
            var index = combinations.IndexOf(combination);
            combination.Name = nameTextBoxes[index].GetValue();
            combination.Description = descriptionTextBoxes[index].GetValue();
        }

        _saveButton.OnClick(handler);
    }
}
