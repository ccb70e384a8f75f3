/*
 * Filling-level wizard view. It offers a device picker, a stage-count slider, an allocation select
 * for leftover segments, a color-mode select and two color buttons, all writing into a working
 * copy of the popup state. The stage maximum is an explicit cap when one is passed, otherwise the
 * selected device's segment count. After slider or device changes, UpdateLeftSide recounts
 * assigned and unassigned segments and dims the controls that have no effect. In sub-wizard mode
 * the device picker is hidden and the labels and save text change.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using IxviDor.Main.Models.Configurator.Config;
using IxviDor.Main.Models.Views;
using IxviDor.Main.Views.Items;
using IxviDor.Main.Views.Items.Form;
using IxviDor.Products.ESign.Models.Configurator.Config;
using IxviDor.Products.ESign.Models.Views;
using IxviDor.Products.ESign.ViewModels.Sections;
using IxviDor.Products.ESign.ViewModels.Sections.NewFile;
using IxviDor.Properties;
using Button = IxviDor.Main.Views.Items.Button;
using Slider = IxviDor.Main.Views.Items.Form.Slider;

namespace IxviDor.Products.ESign.Views.Sections.NewFile
{
    public partial class WizardFillingLevel
    {
        /// <summary>
        /// Opacity 0 hides an element while it keeps its place in the layout.
        /// </summary>
        private const double Opacity_Hidden = 0.0;
        private const double Opacity_Disabled = 0.4;
        private const double Opacity_Visible_And_Enabled = 1.0;
        
        private readonly Button _saveButton;
        /// <summary>
        /// This default is replaced by a duplicate when an initial state is given, so edits never
        /// touch _initialState.
        /// </summary>
        private readonly WizardFillingLevelPopupState _state = new WizardFillingLevelPopupState();
        private readonly WizardFillingLevelPopupState _initialState;
        private readonly Slider _amountOfStagesSlider;
        private readonly Select _allocationSelect;
        /// <summary>
        /// A value of 0 or less means no cap, and the device's segment count is used instead.
        /// </summary>
        private readonly int _initialMaxAmountOfStages;
        private readonly DeviceSelector _deviceSelector;
        private readonly Select _colorModeSelect;

        public WizardFillingLevel(WizardFillingLevelPopupState initialState, bool isSubWizard = false,
            int maxAmountOfStages = 0)
        {
            // Must be set before the first GetMaxAmountOfStages call below.
            _initialMaxAmountOfStages = maxAmountOfStages;
            _initialState = initialState;
            InitializeComponent();

            if (_initialState != null)
            {
                _state = _initialState.Duplicate();
            }

            // Clamps the starting count to the cap, or to the device segment count when there is
            // no cap.
            _state.AmountOfStages = Math.Min(_state.AmountOfStages, GetMaxAmountOfStages());

            _deviceSelector = new DeviceSelector(_state.Device.Variant, _state.Device.GetColor());
            _deviceSelector.View.Margin = new Thickness(0, 0, 0, 20);
            // The slider is later inserted at index 3, counting this view, so changing either
            // insert shifts the layout.
            LeftStackPanel.Children.Insert(1, _deviceSelector.View);
            _deviceSelector.View.OnChange(Device_OnChanged);

            NumberOfSignalCombinationsLabel.Content =
                IxviDor.Properties.Resources.SectionNewFile_WizardFillingLevel_AmountOfSignals + ": " + _state.AmountOfStages;
            // A sub-wizard shows the stages caption instead of the signals caption.
            if (isSubWizard)
            {
                NumberOfSignalCombinationsLabel.Content =
                    IxviDor.Properties.Resources.SectionNewFile_WizardFillingLevel_AmountOfStages + ": " + _state.AmountOfStages;
            }

            _amountOfStagesSlider =
                new Slider(_state.AmountOfStages,
                    1,
                    GetMaxAmountOfStages(),
                    1, true);
            _amountOfStagesSlider.OnChange((sender, args) =>
            {
                _state.AmountOfStages = (int)args.NewValue;
                NumberOfSignalCombinationsLabel.Content =
                    IxviDor.Properties.Resources.SectionNewFile_WizardFillingLevel_AmountOfSignals + ": " + _state.AmountOfStages;
                if (isSubWizard)
                {
                    NumberOfSignalCombinationsLabel.Content =
                        IxviDor.Properties.Resources.SectionNewFile_WizardFillingLevel_AmountOfStages + ": " + _state.AmountOfStages;
                }

                // Recounts segments and re-checks the color-mode select for the new stage count.
                UpdateLeftSide();
            });
            LeftStackPanel.Children.Insert(3, _amountOfStagesSlider);

            var addressingOptions = new List<SelectItem>();
            // Options follow SegmentAllocation.GetAll order, and the handler below maps the
            // selected index back through the same list, so both must stay in step.
            foreach (var possibleSegmentAllocation in SegmentAllocation.GetAll())
            {
                addressingOptions.Add(new SelectItem(
                    SegmentAllocation.GetName(possibleSegmentAllocation),
                    true
                ));
            }

            _allocationSelect =
                new Select(addressingOptions,
                    selectedIndex: SegmentAllocation.GetAll().IndexOf(_state.SegmentAllocationEnum)
                );
            _allocationSelect.OnChange((_, _) =>
            {
                _state.SegmentAllocationEnum =
                    SegmentAllocation.GetAll()[_allocationSelect.GetSelectedIndex()];
            });
            LeftStackPanel.Children.Add(_allocationSelect);

            List<SelectItem> colorModeOptions = new()
            {
                new SelectItem(
                    IxviDor.Properties.Resources.SectionNewFile_WizardFillingLevel_SelectColor_Single,
                    true
                ),
                new SelectItem(
                    IxviDor.Properties.Resources.SectionNewFile_WizardFillingLevel_SelectColor_Gradient,
                    true
                )
            };
            _colorModeSelect =
                new Select(colorModeOptions,
                    _state.ColorMode
                );
            // The options are listed single then gradient, so the selected index equals the
            // ColorMode constants.
            _colorModeSelect.OnChange((_, _) => OnColorSelectionChanged(_colorModeSelect));
            RightStackPanel.Children.Insert(1, _colorModeSelect);

            var wizardColorButton1 = new WizardColorButton();
            var coloredButton1 = wizardColorButton1.Build(
                _state.Color1,
                color => { _state.Color1.Set(color.GetRed(), color.GetGreen(), color.GetBlue()); }
            );
            ColorStackPanel.Children.Insert(
                0,
                coloredButton1
            );

            var wizardColorButton2 = new WizardColorButton();
            var coloredButton2 = wizardColorButton2.Build(
                _state.Color2,
                color => { _state.Color2.Set(color.GetRed(), color.GetGreen(), color.GetBlue()); }
            );
            // OnColorSelectionChanged hides and shows Children[2] as this second color button, so
            // these indexes must stay in step.
            ColorStackPanel.Children.Insert(
                2,
                coloredButton2
            );

            _saveButton = new Button();
            SaveControls.Content = _saveButton;
            _saveButton.SetContent(IxviDor.Properties.Resources.SectionNewFile_WizardFillingLevel_SaveButton);

            if (isSubWizard)
            {
                _deviceSelector.View.Visibility = Visibility.Collapsed;
                DeviceLabel.Visibility = Visibility.Collapsed;
                _saveButton.SetContent(IxviDor.Properties.Resources.SectionNewFile_WizardFillingLevel_AsSubWizard_SaveButton);
            }
            
            // UpdateLeftSide may force the mode select back to single when only one stage is set.
            // The explicit call after it then applies the matching visibility and stores
            // ColorMode.
            UpdateLeftSide();
            OnColorSelectionChanged(_colorModeSelect);
        }

        /// <summary>
        /// A new device can change the maximum, unless a cap was passed in. The slider is reset to
        /// the new maximum, so every segment becomes a stage again.
        /// </summary>
        private void Device_OnChanged(object sender, SelectionChangedEventArgs e)
        {
            _state.Device = _deviceSelector.GetSelected();

            var maxAmountOfStages = GetMaxAmountOfStages();

            _amountOfStagesSlider.SetMaximum(maxAmountOfStages);
            _amountOfStagesSlider.SetValue(maxAmountOfStages);

            UpdateLeftSide();
        }

        private void UpdateLeftSide()
        {
            // This is the cap when one is set, otherwise the device's segment count.
            var segmentCount = GetMaxAmountOfStages();
            var amountOfStages = _amountOfStagesSlider.GetValue();
            // Counts the segments that divide evenly among the stages. For example, 9 segments
            // over 4 stages gives 8 assigned and 1 unassigned, while 3 stages gives 9 and 0.
            var amountOfAssignedSegments =
                Math.Floor(segmentCount / amountOfStages) * amountOfStages;
            var amountOfUnassignedSegments = segmentCount - amountOfAssignedSegments;
            AmountOfAssignedSegments.Content =
                $"{IxviDor.Properties.Resources.SectionNewFile_WizardFillingLevel_AmountOfAssignedSegments}: {amountOfAssignedSegments}";
            AmountOfUnassignedSegments.Content =
                $"{IxviDor.Properties.Resources.SectionNewFile_WizardFillingLevel_AmountOfUnassignedSegments}: {amountOfUnassignedSegments}";
            AllocationOfUnassignedSegmentsLabels.Opacity = amountOfUnassignedSegments == 0 ? Opacity_Disabled : Opacity_Visible_And_Enabled;
            // The allocation choice only matters when leftover segments exist, so it is disabled
            // and dimmed when there are none.
            _allocationSelect.IsEnabled = amountOfUnassignedSegments != 0;
            _allocationSelect.Opacity = amountOfUnassignedSegments == 0 ? Opacity_Disabled : Opacity_Visible_And_Enabled;
            UpdateColorModeSelect();
        }

        private void UpdateColorModeSelect()
        {
            // A gradient needs at least two stages, so a single stage forces single-color mode and
            // disables the select.
            if (_amountOfStagesSlider.GetValue() == 1)
            {
                _colorModeSelect.SelectedIndex = WizardFillingLevelPopupState.COLOR_MODE_DEFAULT;
                _colorModeSelect.IsEnabled = false;
                _colorModeSelect.Opacity = Opacity_Disabled;
                ColorModeLabel.Opacity = Opacity_Disabled;
            }
            else
            {
                _colorModeSelect.IsEnabled = true;
                _colorModeSelect.Opacity = Opacity_Visible_And_Enabled;
                ColorModeLabel.Opacity = Opacity_Visible_And_Enabled;
            }
        }

        public void OnSave(RoutedEventHandler handler)
        {
            _saveButton.OnClick(handler);
        }

        private void OnColorSelectionChanged(Select select)
        {
            _state.ColorMode = select.GetSelectedIndex();

            switch (select.GetSelectedIndex())
            {
                case WizardFillingLevelPopupState.COLOR_MODE_DEFAULT:
                    ColorGradientLabel.Opacity = Opacity_Hidden;
                    // In single mode the second color and its label are hidden because GetColors
                    // reads only Color1.
                    ColorStackPanel.Children[2].Opacity = Opacity_Hidden;
                    break;
                case WizardFillingLevelPopupState.COLOR_MODE_GRADIENT:
                    ColorGradientLabel.Opacity = Opacity_Visible_And_Enabled;
                    ColorStackPanel.Children[2].Opacity = Opacity_Visible_And_Enabled;
                    break;
                default:
                    // Only two options exist, so any other index throws.
                    throw new Exception("Missing implementation");
            }
        }

        private int GetMaxAmountOfStages()
        {
            if (_initialMaxAmountOfStages > 0)
            {
                return _initialMaxAmountOfStages;
            }

            return _state.Device.SegmentCount;
        }

        public WizardFillingLevelPopupState GetState()
        {
            return _state;
        }

        /// <summary>
        /// Returns the object passed to the constructor, or null. Edits in this view go to a
        /// duplicate.
        /// </summary>
        public WizardFillingLevelPopupState GetInitialState()
        {
            return _initialState;
        }
    }
}
