/*
 * Builds a popup with one text box for editing a single interactive state's name. The typed value
 * is written back onto the passed-in StateInteractive when the save button is clicked. Callers add
 * their own click handlers through OnSave.
 */
using System.Windows;
using IxviDor.Main.Views.Items;
using IxviDor.Main.Views.Items.Form;
using IxviDor.Products.Mc55Touch.Models.Configurator.Config;

namespace IxviDor.Products.Mc55Touch.Views.Sections.Configurator;

public partial class ConfigureStateInteractivePopup
{
    /// <summary>
    /// Held by reference, so the save click renames the caller's object.
    /// </summary>
    private StateInteractive stateInteractive;
    private LabeledTextBox nameTextBox;
    private Button saveButton;

    public ConfigureStateInteractivePopup(StateInteractive stateInteractive)
    {
        this.stateInteractive = stateInteractive;
        InitializeComponent();
        AddInputs(Combination1Label, this.stateInteractive);

        saveButton = new Button { Margin = new Thickness(0, 0, 10, 0) };
        ControlContentControl.Content = saveButton;

        saveButton.SetContent(Properties.Resources.SectionConfigurator_ConfigurePinPopup_SaveButton);
        // This write-back handler is attached in the constructor, before any handler added through
        // OnSave.
        saveButton.OnClick((sender, args) =>
        {
            this.stateInteractive.Name = nameTextBox.GetValue();
        });
    }

    /// <summary>
    /// The stateInteractive parameter shadows the field; only its current Name is read here, to
    /// prefill the box.
    /// </summary>
    private void AddInputs(System.Windows.Controls.Label label, StateInteractive stateInteractive)
    {
        label.Content = Properties.Resources.SectionConfigurator_ConfigureStateConfigPopup_LabelName;
        label.Margin = new Thickness(0, 13, 0, 0);

        var nameTextBox = new LabeledTextBox("", stateInteractive.Name);
        // Names may be up to 40 characters.
        nameTextBox.TheTextBox.MaxLength = 40;
        TheGrid.Children.Add(nameTextBox);
        nameTextBox.Margin = new Thickness(0, -5, 10, -10);
        System.Windows.Controls.Grid.SetColumn(nameTextBox, 1);
        System.Windows.Controls.Grid.SetRow(nameTextBox, 0);
        // Saved in the field because the save click reads the box later.
        this.nameTextBox = nameTextBox;
    }

    public void OnSave(RoutedEventHandler handler)
    {
        saveButton.OnClick(handler);
    }
}
