/*
 * Dialog for choosing a stage count and one color per stage. It edits a private state: a fresh one
 * built from the maximum and default color, or a duplicate of the state passed in. The slider
 * bounds the count to 1..max, and every change rebuilds the column of color buttons through
 * UpdateRightSide. Each button writes its pick back into the shared Color for its stage. GetState
 * returns the edited state, and OnSave forwards to the save button's click.
 */
using System;
using System.Windows.Controls;
using System.Windows;
using IxviDor.Main.Views.Items;
using IxviDor.Products.ESign.Models.Views;
using IxviDor.Main.Models.Configurator.Config;
using IxviDor.Products.ESign.ViewModels.Sections.NewFile;
using IxviDor.Main.Views.Items.Form;
using IxviDor.Properties;
using Button = IxviDor.Main.Views.Items.Button;
using Slider = IxviDor.Main.Views.Items.Form.Slider;

namespace IxviDor.Products.ESign.Views.Sections.NewFile
{
    public partial class SubwizardConfigureMode : UserControl
    {
        private readonly Button _saveButton;
        private readonly SubwizardConfigureModeState _state;
        private readonly Slider _amountOfStagesSlider;

        public SubwizardConfigureMode(SubwizardConfigureModeState initialState, int maxAmountOfStages,
            Color defaultColor)
        {
            // This default is replaced below when initialState is given, so changes never reach
            // the caller's object.
            _state = new SubwizardConfigureModeState(maxAmountOfStages, defaultColor);

            // InitializeComponent must run before the named XAML elements below are used.
            InitializeComponent();

            if (initialState != null)
            {
                _state = initialState.Duplicate();
            }

            // Clamps a stored count to the current maximum. For example, 9 stages with a maximum
            // of 4 becomes 4.
            _state.AmountOfStages = Math.Min(_state.AmountOfStages, maxAmountOfStages);

            NumberOfSignalCombinationsLabel.Content =
                IxviDor.Properties.Resources.SectionNewFile_WizardFillingLevel_AmountOfStages + ": " + _state.AmountOfStages;

            _amountOfStagesSlider =
                new Slider(_state.AmountOfStages,
                    1,
                    maxAmountOfStages,
                    1, true);
            _amountOfStagesSlider.OnChange((sender, args) =>
            {
                _state.AmountOfStages = (int)args.NewValue;
                NumberOfSignalCombinationsLabel.Content =
                    IxviDor.Properties.Resources.SectionNewFile_WizardFillingLevel_AmountOfStages + ": " + _state.AmountOfStages;

                UpdateRightSide();
            });
            // Inserting at index 1 puts the slider after the first child defined in the XAML.
            LeftStackPanel.Children.Insert(1, _amountOfStagesSlider);

            UpdateRightSide();

            _saveButton = new Button();
            SaveControls.Content = _saveButton;
            _saveButton.SetContent(IxviDor.Properties.Resources.SectionNewFile_WizardFillingLevel_AsSubWizard_SaveButton);
        }

        private void UpdateRightSide()
        {
            ColorStackPanel.Children.Clear();

            // Re-reads the slider so the state matches the value being drawn, which also covers
            // the first call from the constructor.
            _state.AmountOfStages = (int)_amountOfStagesSlider.GetValue();

            for (var i = 0; i < _amountOfStagesSlider.GetValue(); i++)
            {
                // The for variable is shared across iterations, so the closure needs its own copy
                // to target its stage rather than the final index.
                var innerI = i;
                var wizardColorButton = new WizardColorButton();
                var coloredButton = wizardColorButton.Build(
                    _state.GetColors()[i],
                    color =>
                    {
                        // GetColors returns the stored Color objects, so Set updates the state
                        // directly and keeps this button's picker on the same instance.
                        _state.GetColors()[innerI].Set(color.GetRed(), color.GetGreen(), color.GetBlue());
                    }
                );
                coloredButton.HorizontalAlignment = HorizontalAlignment.Left;
                coloredButton.Margin = new Thickness(0, 0, 0, 10);
                ColorStackPanel.Children.Add(coloredButton);
            }
        }

        public void OnSave(RoutedEventHandler handler)
        {
            _saveButton.OnClick(handler);
        }

        public SubwizardConfigureModeState GetState()
        {
            return _state;
        }
    }
}
