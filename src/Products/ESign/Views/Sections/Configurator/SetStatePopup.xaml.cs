/*
 * Edits one state of a configuration in a popup, working on a duplicate so changes stay out of the
 * caller's config until saved. The constructor finds the state's position in the original config,
 * duplicates the config and picks the state at that same position, so it relies on the duplicate
 * keeping state order. The simulator, settings handler and sound button all read the duplicate.
 * Save puts the edited state into the original config and notifies the caller; Reset swaps in demo
 * stages generated for the same device.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using IxviDor.Main.ViewModels;
using IxviDor.Main.Views.Items;
using IxviDor.Main.Views.Items.Form;
using IxviDor.Products.ESign.Models.Configurator.Config;
using IxviDor.Products.ESign.Models.Configurator.Config.Generators;
using IxviDor.Products.ESign.ViewModels.Sections.Configurator;
using IxviDor.Products.ESign.Views.Items;
using Button = IxviDor.Main.Views.Items.Button;

namespace IxviDor.Products.ESign.Views.Sections.Configurator;

public partial class SetStatePopup : UserControl
{
    private readonly StateSettingsControlHandler _handler;
    private readonly Config _config;
    /// <summary>
    /// Kept together with _initialState so Save can find which slot of the caller's config to
    /// replace.
    /// </summary>
    private readonly Config _initialConfig;
    private readonly State _initialState;
    private readonly State _state;
    private readonly Simulator _simulator;
    private readonly Action _onSaveAction;
    private readonly LabeledTextBox _titleTextBox;
    
    public SetStatePopup(Config config, State state, Action onSaveAction)
    {
        _onSaveAction = onSaveAction;
        
        _initialConfig = config;
        _initialState = state;
        
        // IndexOf locates the caller's state; the duplicate's state at that index is the one
        // edited from here on.
        var index = config.GetStates().IndexOf(state);
        _config = config.Duplicate();
        _state = _config.GetStates()[index];
        
        InitializeComponent();

        _simulator = new Simulator(_config, false, true);
        SimulatorContent.Content = _simulator;

        var resetButton = new Button();
        resetButton.SetContent(Properties.Resources.SectionConfigurator_ResetButton);
        resetButton.MinWidth = 150;
        resetButton.Margin = new Thickness { Right = 7.5 };
        resetButton.OnClick(ResetButton_OnClick);
        ControlStackPanel.Children.Add(resetButton);

        var saveButton = new Button();
        saveButton.SetContent(Properties.Resources.SectionConfigurator_SaveButton);
        saveButton.MinWidth = 150;
        saveButton.Margin = new Thickness { Left = 7.5 };
        saveButton.OnClick(SaveButton_OnClick);
        ControlStackPanel.Children.Add(saveButton);

        // The handler gets both callbacks, so settings edits can refresh only the simulator or run
        // the full Update.
        _handler = new StateSettingsControlHandler(SettingsLabelControl, SettingsContentControl, UpdateSimulator, Update);
        _handler.Rebuild(_config, _state);

        // The name typed here is copied into the state only on Save, so it never reaches the
        // simulator beforehand.
        _titleTextBox = new LabeledTextBox("", _state.Name);
        TitleLabel.Content = Properties.Resources.SectionConfigurator_ConfigureState_Title;
        TitleTextBoxControl.Content = _titleTextBox;
        
        // Runs last because Update needs _handler and _simulator assigned, and it fills the sound
        // control for the first time.
        Update();
    }

    private void SaveButton_OnClick(object sender, RoutedEventArgs args)
    {
        // The index is looked up again in the original config at click time, then the slot is
        // removed and the edited state inserted there. This keeps its position in the list. The
        // object inserted is the state from the duplicate.
        _state.Name = _titleTextBox.GetValue();
        var index = _initialConfig.GetStates().IndexOf(_initialState);
        _initialConfig.GetStates().RemoveAt(index);
        _initialConfig.GetStates().Insert(index, _state);
        
        _onSaveAction.Invoke();
    }

    private void ResetButton_OnClick(object sender, RoutedEventArgs args)
    {
        // Existing stages are dropped, then the first state of a demo config generated for this
        // device supplies the replacement stages.
        _state.GetStages().Clear();
        
        var generator = new Individual();
        var config = generator.GenerateDemo(_config.GetDevice());
        
        _state.GetStages().AddRange(config.GetStates()[0].GetStages());
        Update();
    }

    private void Update()
    {
        // The sound label and button are set only for devices with sound; otherwise these controls
        // are left as they are.
        if (_config.GetDevice().HasSound)
        {
            SoundLabelControl.Content = new TextBoldLabel(Properties.Resources.SectionConfiguration_ColumnSound);
            UpdateSoundControl();
        }

        _handler.Rebuild(_config, _state);
        UpdateSimulator();
    }

    private void UpdateSoundControl()
    {
        // Passes itself as the callback, so choosing a sound rebuilds the button to show the new
        // selection.
        var selectSoundButton = new SelectSoundButton(Section.GetInstance().Context, UpdateSoundControl);
        ButtonSmall button = selectSoundButton.Build(_state, true);

        SoundControl.Content = button;
    }

    private void UpdateSimulator()
    {
        // Shows the duplicate config in the simulator, using the edited state's pin combination.
        _simulator.SetConfig(_config, _state.PinCombination);
    }
}
