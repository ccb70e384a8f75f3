/*
 * Edits color and description for the first eight pins of a list, using one pair of text boxes per
 * pin placed in a grid. AddInputs labels each pin and creates the two boxes, which are stored in
 * the same order as the pins. Save copies the text back into the same Pin objects. OnSave lets a
 * caller add a handler to that button.
 */
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using IxviDor.Main.Views.Items;
using IxviDor.Main.Views.Items.Form;
using IxviDor.Products.ESign.Models.Configurator.Config;

namespace IxviDor.Products.ESign.Views.Sections.Configurator
{
    public partial class ConfigurePinsPopup : UserControl
    {
        /// <summary>
        /// The caller's list is kept, so saving changes the caller's Pin objects directly.
        /// </summary>
        private readonly List<Pin> _pins;
        private readonly List<LabeledTextBox> _colorTextBoxes = new();
        private readonly List<LabeledTextBox> _descriptionTextBoxes = new();
        private readonly Main.Views.Items.Button _saveButton;
        
        public ConfigurePinsPopup(List<Pin> pins)
        {
            _pins = pins;
            
            InitializeComponent();
            
            // Indexes 0 to 7 are read directly, so the list must hold at least eight pins or
            // indexing throws.
            AddInputs(Pin1Label, _pins[0]);
            AddInputs(Pin2Label, _pins[1]);
            AddInputs(Pin3Label, _pins[2]);
            AddInputs(Pin4Label, _pins[3]);
            AddInputs(Pin5Label, _pins[4]);
            AddInputs(Pin6Label, _pins[5]);
            AddInputs(Pin7Label, _pins[6]);
            AddInputs(Pin8Label, _pins[7]);

            _saveButton = new Main.Views.Items.Button();
            _saveButton.Margin = new Thickness(0, 0, 10, 0);
            ControlContentControl.Content = _saveButton;
            _saveButton.SetContent(Properties.Resources.SectionConfigurator_ConfigurePinPopup_SaveButton);
            _saveButton.OnClick(delegate
            {
                // Saving writes the text box values back into the Pin objects passed in. The lists
                // are indexed in the same order as pins; only the first eight pins have text boxes.
                foreach (Pin pin in pins.Take(_colorTextBoxes.Count))
                {
                    // The index found here is the position used for both text-box lists, which
                    // AddInputs filled in pin order.
                    int index = pins.IndexOf(pin);
                    pin.Color = _colorTextBoxes[index].GetValue();
                    pin.Description = _descriptionTextBoxes[index].GetValue();
                }
            });
        }

        private void AddInputs(Label label, Pin pin)
        {
            // The pin's list position picks the grid row: index 0 goes to row 1 and index 7 to row
            // 8.
            int index = _pins.IndexOf(pin);
            
            label.Content = pin.GetLabel();
            label.Margin = new Thickness(0, 13, 0, 0);
            
            // Created with an empty label and the pin's current color as its starting value.
            LabeledTextBox colorTextBox = new ("", pin.Color);
            TheGrid.Children.Add(colorTextBox);
            colorTextBox.Margin = new Thickness(0, -5, 10, -10);
            Grid.SetColumn(colorTextBox, 1);
            Grid.SetRow(colorTextBox, index + 1);
            _colorTextBoxes.Add(colorTextBox);
            
            LabeledTextBox descriptionTextBox = new ("", pin.Description);
            TheGrid.Children.Add(descriptionTextBox);
            descriptionTextBox.Margin = new Thickness(0, -5, 10, -10);
            Grid.SetColumn(descriptionTextBox, 2);
            Grid.SetRow(descriptionTextBox, index + 1);
            _descriptionTextBoxes.Add(descriptionTextBox);
        }

        public void OnSave(RoutedEventHandler handler)
        {
            // This adds a handler to the same save button that already writes the values back into
            // the pins.
            _saveButton.OnClick(handler);
        }
    }
}
