/*
 * Lets the user choose a color in one of two ways: from predefined swatches or from a custom
 * picker. A dropdown switches between the two panels and records which selector is active.
 * GetSelectedColor reads from the active selector, and a pick from the predefined list triggers
 * the save button at once. Callers attach their save logic through OnSave.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using IxviDor.Main.Models.Configurator.Config;
using IxviDor.Main.Views.Items;
using IxviDor.Main.Views.Items.Form;
using IxviDor.Main.Models.Views;
using IxviDor.Main.ViewModels.Sections.Configurator;

namespace IxviDor.Main.Views.Sections.Configurator;

public partial class SelectColorPopup
{
    private Items.Button saveButton;

    private SelectColorFromPredefined selectColorFromPredefined;
    private SelectColorFromPicker selectColorFromPicker;
    /// <summary>
    /// Starts as the predefined selector to match the dropdown's initial index 0.
    /// </summary>
    private SelectColorInterface activeColorSelector;

    public SelectColorPopup(Color selectedColor)
    {
        InitializeComponent();

        var selectItems = new List<SelectItem>();
        selectItems.Add(new SelectItem(Properties.Resources.SectionConfigurator_SelectColorPopup_ChooseFromDefaultColors, true));
        selectItems.Add(new SelectItem(Properties.Resources.SectionConfigurator_SelectColorPopup_ChooseACustomColor, true));
        
        var colorSelect = new Select(selectItems, 0);
        colorSelect.Margin = new Thickness(0, 0, 0, 20);
        SelectColorStackPanel.Children.Add(colorSelect);
        // Index 0 shows the predefined list and index 1 shows the picker. Any other index throws,
        // so adding a dropdown item needs a matching branch here.
        colorSelect.OnChange((_, _) =>
        {
            if (colorSelect.GetSelectedIndex() == 0)
            {
                this.activeColorSelector = selectColorFromPredefined;
                selectColorFromPredefined.Show();
                selectColorFromPicker.Hide();
                return;
            }

            if (colorSelect.GetSelectedIndex() == 1)
            {
                this.activeColorSelector = selectColorFromPicker;
                selectColorFromPredefined.Hide();
                selectColorFromPicker.Show();
                return;
            }

            throw new Exception("Missing implementation");
        });
        // The lambda reads saveButton only when it is called. The button is created further down,
        // before any user click can reach this callback.
        selectColorFromPredefined = new SelectColorFromPredefined(_ => { this.saveButton.InvokeOnClick(); });

        this.activeColorSelector = selectColorFromPredefined;
        SelectColorStackPanel.Children.Add(selectColorFromPredefined);
        // Only the picker receives the current color. The predefined list starts without a
        // selection from it.
        selectColorFromPicker = new SelectColorFromPicker(selectedColor);
        SelectColorStackPanel.Children.Add(selectColorFromPicker);
        // Hidden at start so the visible panel matches the default dropdown choice.
        selectColorFromPicker.Hide();
        
        saveButton = new Items.Button();
        ControlStackPanel.Children.Add(saveButton);
        saveButton.SetContent(Properties.Resources.SectionConfigurator_SelectColorPopup_SaveButton);
    }

    /// <summary>
    /// The same handler also runs when a predefined color is picked, because that pick clicks the
    /// save button.
    /// </summary>
    public void OnSave(RoutedEventHandler handler)
    {
        saveButton.OnClick(handler);
    }

    public Color GetSelectedColor()
    {
        return activeColorSelector.GetSelectedColor();
    }
}
