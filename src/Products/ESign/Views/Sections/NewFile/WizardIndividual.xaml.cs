/*
 * A WPF control for building a two-mode device configuration, previewed live in a Simulator. The
 * control keeps one WizardIndividualPopupState, and the Individual generator turns it into a
 * Config. Every change handler writes into that shared state and then calls Update, which
 * regenerates the config and refreshes titles, visibility and colour strips. Update also calls
 * TriggerOnChange on both mode selects so that their configure buttons are rebuilt. Sub-wizards
 * opened from those buttons write their results back into the mode states only on save. Callers
 * attach to the save button through OnSave and read the edited state through GetState.
 */
using System;
using System.Windows.Controls;
using IxviDor.Main.Models.Configurator.Config;
using IxviDor.Main.Models.Views;
using IxviDor.Main.Views.Items.Form;
using IxviDor.Products.ESign.Models.Configurator.Config;
using IxviDor.Products.ESign.Models.Configurator.Config.Generators;
using IxviDor.Products.ESign.Models.Views;
using IxviDor.Products.ESign.ViewModels.Sections;
using IxviDor.Products.ESign.ViewModels.Sections.NewFile;
using IxviDor.Products.ESign.Views.Items;
using IxviDor.Properties;
using Button = IxviDor.Main.Views.Items.Button;
using ButtonSmall = IxviDor.Main.Views.Items.ButtonSmall;
using Popup = IxviDor.Main.Views.Items.Popup.Base;
using Slider = IxviDor.Main.Views.Items.Form.Slider;

namespace IxviDor.Products.ESign.Views.Sections.NewFile;

public partial class WizardIndividual : UserControl
{
	private readonly Button _saveButton;

	private readonly ViewContext _viewContext;

	/// <summary>
	/// Used as is when no initial state is passed; otherwise the constructor replaces it with a
	/// duplicate, so edits never touch the caller's object.
	/// </summary>
	private readonly WizardIndividualPopupState _popupState = new WizardIndividualPopupState();

	private readonly Simulator _simulator;

	private readonly Individual _generator;

	/// <summary>
	/// Assigned in AddSecondaryModeControls; the device change handler also reads and resizes it.
	/// </summary>
	private Slider _amountOfSecondarySegmentsSlider;

	private Select _primaryModeSelect;

	private Select _secondaryModeSelect;

	public WizardIndividual(ViewContext viewContext, WizardIndividualPopupState initialPopupState)
	{
		_viewContext = viewContext;
		_generator = new Individual();
		InitializeComponent();
		if (initialPopupState != null)
		{
			// Duplicating keeps the caller's state unchanged even if this wizard is abandoned.
			_popupState = initialPopupState.Duplicate();
		}
		// Generated before the Simulator is built, because the Simulator takes a config in its
		// constructor.
		Models.Configurator.Config.Config config = _generator.GenerateFromWizard(_popupState);
		DeviceSelector deviceSelector = new DeviceSelector(_popupState.Device.Variant, _popupState.Device.GetColor());
		deviceSelector.View.Margin = new System.Windows.Thickness(0.0, 0.0, 0.0, 20.0);
		// The insert positions depend on the order of children in ConfigStackPanel. Inserting at 1
		// before inserting at 3 shifts the later position, so the order of these inserts matters.
		ConfigStackPanel.Children.Insert(1, deviceSelector.View);
		System.Collections.Generic.List<SelectItem> selectItems = new System.Collections.Generic.List<SelectItem>
		{
			new SelectItem(IxviDor.Properties.Resources.SectionNewFile_WizardIndividual_TypeOfConfiguration_NoWizard, true),
			new SelectItem(IxviDor.Properties.Resources.SectionNewFile_WizardIndividual_TypeOfConfiguration_WizardFillingLevelAutoScale, true),
			new SelectItem(IxviDor.Properties.Resources.SectionNewFile_WizardIndividual_TypeOfConfiguration_WizardAutoscaleFillingLevel, true),
			new SelectItem(IxviDor.Properties.Resources.SectionNewFile_WizardIndividual_TypeOfConfiguration_WizardFillingLevelSignalTower, true),
			new SelectItem(IxviDor.Properties.Resources.SectionNewFile_WizardIndividual_TypeOfConfiguration_WizardSignalTowerFillingLevel, true),
			new SelectItem(IxviDor.Properties.Resources.SectionNewFile_WizardIndividual_TypeOfConfiguration_Wizard1Mode, true),
			new SelectItem(IxviDor.Properties.Resources.SectionNewFile_WizardIndividual_TypeOfConfiguration_Wizard2Modes, true)
		};
		// The position of each item is the index tested in the handler below: 0 means no wizard, 1
		// to 4 are fixed mode pairs, 5 is one mode and 6 is two modes.
		Select configSelector = new Select(selectItems, _popupState.ConfigIndex);
		configSelector.Margin = new System.Windows.Thickness(0.0, 0.0, 0.0, 10.0);
		ConfigStackPanel.Children.Insert(3, configSelector);
		configSelector.OnChange(delegate
		{
			_popupState.ConfigIndex = configSelector.GetSelectedIndex();
			// Traced cases: index 5 gives ONE_MODE with IsPredefined false. Index 6 gives
			// TWO_MODES with IsPredefined false. Index 3 gives TWO_MODES with IsPredefined true,
			// plus FILLING_LEVEL and SIGNAL_TOWER. Index 0 gives NO_WIZARD with IsPredefined true
			// and leaves both mode enums as they were.
			if (configSelector.GetSelectedIndex() == 0)
			{
				_popupState.Mode = WizardIndividualModeEnum.NO_WIZARD;
			}
			else if (configSelector.GetSelectedIndex() == 5)
			{
				_popupState.Mode = WizardIndividualModeEnum.ONE_MODE;
			}
			else
			{
				_popupState.Mode = WizardIndividualModeEnum.TWO_MODES;
			}
			// For indices below 5, Update collapses the mode selects and shows the preset mode's
			// label as the title.
			_popupState.primaryModeState.IsPredefined = configSelector.GetSelectedIndex() < 5;
			_popupState.secondaryModeState.IsPredefined = configSelector.GetSelectedIndex() < 5;
			if (configSelector.GetSelectedIndex() == 1)
			{
				_popupState.primaryModeState.ModeEnum = ModeEnum.FILLING_LEVEL;
				_popupState.secondaryModeState.ModeEnum = ModeEnum.AUTOSCALE;
			}
			if (configSelector.GetSelectedIndex() == 2)
			{
				_popupState.primaryModeState.ModeEnum = ModeEnum.AUTOSCALE;
				_popupState.secondaryModeState.ModeEnum = ModeEnum.FILLING_LEVEL;
			}
			if (configSelector.GetSelectedIndex() == 3)
			{
				_popupState.primaryModeState.ModeEnum = ModeEnum.FILLING_LEVEL;
				_popupState.secondaryModeState.ModeEnum = ModeEnum.SIGNAL_TOWER;
			}
			if (configSelector.GetSelectedIndex() == 4)
			{
				_popupState.primaryModeState.ModeEnum = ModeEnum.SIGNAL_TOWER;
				_popupState.secondaryModeState.ModeEnum = ModeEnum.FILLING_LEVEL;
			}
			Update();
		});
		deviceSelector.View.OnChange(delegate
		{
			_popupState.Device = deviceSelector.GetSelected();
			// The maximum depends on the device. The slider value is then read back so that
			// SecondaryAmountOfSegments matches what the slider holds after the change.
			_amountOfSecondarySegmentsSlider.SetMaximum(_popupState.GetSecondaryAmountOfSegmentsMaximum());
			_popupState.SecondaryAmountOfSegments = (int)_amountOfSecondarySegmentsSlider.GetValue();
			Update();
		});
		// Must exist before the first Update, which calls SetConfig on it.
		_simulator = new Items.Simulator(config, true, false);
		SimulatorControl.Content = _simulator;
		// Both selects must be built before Update runs, because Update dereferences
		// _primaryModeSelect and _secondaryModeSelect.
		AddSecondaryModeControls();
		AddPrimaryModeControls();
		Update();
		_saveButton = new Button();
		SaveControls.Content = _saveButton;
		_saveButton.SetContent(IxviDor.Properties.Resources.SectionNewFile_WizardFillingLevel_SaveButton);
	}

	private void AddSecondaryModeControls()
	{
		_amountOfSecondarySegmentsSlider = new Slider(_popupState.SecondaryAmountOfSegments, 1, _popupState.GetSecondaryAmountOfSegmentsMaximum(), 1, true);
		_amountOfSecondarySegmentsSlider.Margin = new System.Windows.Thickness(0.0, 0.0, 0.0, 10.0);
		_amountOfSecondarySegmentsSlider.OnChange(delegate
		{
			_popupState.SecondaryAmountOfSegments = (int)_amountOfSecondarySegmentsSlider.GetValue();
			Update();
		});
		// Inserted at 2 and then the select at 3, so the select ends up directly after the slider
		// in SecondaryStackPanel.
		SecondaryStackPanel.Children.Insert(2, _amountOfSecondarySegmentsSlider);
		// The stage maximum is passed as a lambda, so it is computed from the current state when
		// the configure button is clicked, not when the control is built.
		_secondaryModeSelect = GetModeSelector(SecondaryModeControl, () => _generator.PredictSecondaryMaximumAmountOfStages(_popupState), Color.GetDefaultRed(), _popupState.secondaryModeState);
		SecondaryStackPanel.Children.Insert(3, _secondaryModeSelect);
	}

	private void AddPrimaryModeControls()
	{
		_primaryModeSelect = GetModeSelector(PrimaryModeControl, () => _generator.PredictPrimaryMaximumAmountOfStages(_popupState), Color.GetDefaultGreen(), _popupState.primaryModeState);
		PrimaryStackPanel.Children.Insert(1, _primaryModeSelect);
	}

	/// <summary>
	/// Builds a select over the three modes bound to modeState. Each change puts a fresh configure
	/// button into targetControl, and that button opens the matching sub-wizard in a popup.
	/// </summary>
	private Select GetModeSelector(ContentControl targetControl, Func<int> maxAmountOfStages, Color defaultColor, WizardIndividualModeState modeState)
	{
		System.Collections.Generic.List<ModeEnum> modeEnums = new System.Collections.Generic.List<ModeEnum>
		{
			ModeEnum.AUTOSCALE,
			ModeEnum.FILLING_LEVEL,
			ModeEnum.SIGNAL_TOWER
		};
		System.Collections.Generic.List<SelectItem> selectItems = new System.Collections.Generic.List<SelectItem>();
		foreach (ModeEnum modeEnum in modeEnums)
		{
			selectItems.Add(new SelectItem(Mode.GetLabel(modeEnum), true));
		}
		// The initial selection is the mode's position in modeEnums; for example, FILLING_LEVEL
		// selects index 1.
		Select modeSelector = new Select(selectItems, modeEnums.IndexOf(modeState.ModeEnum));
		modeSelector.Margin = new System.Windows.Thickness(0.0, 0.0, 0.0, 10.0);
		modeSelector.OnChange(delegate
		{
			// When the select is collapsed because the pair is predefined, the preset ModeEnum is
			// kept and only the button is rebuilt.
			if (modeSelector.Visibility == System.Windows.Visibility.Visible)
			{
				modeState.ModeEnum = modeEnums[modeSelector.GetSelectedIndex()];
			}
			string modeName = Mode.GetLabel(modeState.ModeEnum);
			// A new button is created on every change, including each TriggerOnChange from Update,
			// and it replaces the previous content of targetControl.
			ButtonSmall btnConfigure = new ButtonSmall();
			btnConfigure.MaxWidth = 300.0;
			btnConfigure.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
			btnConfigure.SetContent(string.Format(IxviDor.Properties.Resources.SectionNewFile_WizardIndividual_ButtonConfigureMode, modeName));
			btnConfigure.OnClick(delegate
			{
				// Filling level uses its own wizard and state in subwizard mode; the other modes
				// share SubwizardConfigureMode, which also receives this side's default colour.
				if (modeState.ModeEnum == ModeEnum.FILLING_LEVEL)
				{
					Popup popupFillingLevel = new Popup(650, 430, IxviDor.Properties.Resources.Modes_FillingLevel_Title, _viewContext);
					WizardFillingLevel wizardFillingLevel = new WizardFillingLevel(modeState.fillingLevelPopupState, isSubWizard: true, maxAmountOfStages.Invoke());
					wizardFillingLevel.OnSave(delegate(object _, System.Windows.RoutedEventArgs _)
					{
						// The mode state is replaced only on save; closing the popup any other way
						// leaves it unchanged.
						modeState.fillingLevelPopupState = wizardFillingLevel.GetState();
						popupFillingLevel.Close();
						// Update regenerates the preview and the colour strips from the saved
						// sub-wizard state.
						Update();
					});
					popupFillingLevel.AddContent(wizardFillingLevel);
					_viewContext.PopupContent = popupFillingLevel;
				}
				else
				{
					Popup popupMode = new Popup(650, 430, modeName, _viewContext);
					SubwizardConfigureMode wizardMode = new SubwizardConfigureMode(modeState.subwizardModeState, maxAmountOfStages.Invoke(), defaultColor);
					wizardMode.OnSave(delegate(object _, System.Windows.RoutedEventArgs _)
					{
						modeState.subwizardModeState = wizardMode.GetState();
						popupMode.Close();
						Update();
					});
					popupMode.AddContent(wizardMode);
					_viewContext.PopupContent = popupMode;
				}
			});
			targetControl.Content = btnConfigure;
		});
		return modeSelector;
	}

	/// <summary>
	/// Rebuilds every derived view from _popupState; it holds no state of its own and can be run
	/// any number of times.
	/// </summary>
	private void Update()
	{
		Models.Configurator.Config.Config config = _generator.GenerateFromWizard(_popupState);
		_simulator.SetConfig(config);
		PrimaryTitle.Content = (_popupState.primaryModeState.IsPredefined ? Mode.GetLabel(_popupState.primaryModeState.ModeEnum) : IxviDor.Properties.Resources.SectionNewFile_WizardIndividual_PrimaryMode_Title);
		_primaryModeSelect.Visibility = (_popupState.primaryModeState.IsPredefined ? System.Windows.Visibility.Collapsed : System.Windows.Visibility.Visible);
		// Triggering the change handler rebuilds the primary configure button, so its label
		// follows a mode changed through the configuration type select.
		_primaryModeSelect.TriggerOnChange();
		SecondaryTitle.Content = (_popupState.secondaryModeState.IsPredefined ? Mode.GetLabel(_popupState.secondaryModeState.ModeEnum) : IxviDor.Properties.Resources.SectionNewFile_WizardIndividual_SecondaryMode_Title);
		_secondaryModeSelect.Visibility = (_popupState.secondaryModeState.IsPredefined ? System.Windows.Visibility.Collapsed : System.Windows.Visibility.Visible);
		_secondaryModeSelect.TriggerOnChange();
		// The preset panel is hidden only when Mode is NO_WIZARD.
		PreconfigPanel.Visibility = ((_popupState.Mode != WizardIndividualModeEnum.NO_WIZARD) ? System.Windows.Visibility.Visible : System.Windows.Visibility.Collapsed);
		// The secondary side is shown only for TWO_MODES, that is, configuration indices 1 to 4
		// and 6.
		SecondaryBorder.Visibility = (_popupState.Mode == WizardIndividualModeEnum.TWO_MODES) ? System.Windows.Visibility.Visible : System.Windows.Visibility.Collapsed;
		// The strip is cleared and refilled, and its height is split evenly between the colours.
		// For example, a height of 90 with 3 colours gives segments of 30. With no colours the
		// loop does not run, so no division by zero happens.
		PrimaryColorIndicator.Children.Clear();
		for (int i = 0; i < _popupState.primaryModeState.GetColors().Count; i++)
		{
			Color color = _popupState.primaryModeState.GetColors()[i];
			IxviDor.Main.Views.Items.ColoredButton coloredButton = new WizardColorButton().Build(color, delegate
			{
			});
			coloredButton.ClearStyles();
			coloredButton.Width = PrimaryColorIndicator.Width;
			// Set so the strip only displays colours and ignores clicks.
			coloredButton.IsHitTestVisible = false;
			coloredButton.Height = PrimaryColorIndicator.Height / _popupState.primaryModeState.GetColors().Count;
			PrimaryColorIndicator.Children.Add(coloredButton);
		}
		SecondaryColorIndicator.Children.Clear();
		for (int i = 0; i < _popupState.secondaryModeState.GetColors().Count; i++)
		{
			Color color = _popupState.secondaryModeState.GetColors()[i];
			IxviDor.Main.Views.Items.ColoredButton coloredButton = new WizardColorButton().Build(color, delegate
			{
			});
			coloredButton.ClearStyles();
			coloredButton.Width = SecondaryColorIndicator.Width;
			// This is the same even split as the primary strip, using SecondaryColorIndicator's
			// height.
			coloredButton.Height = SecondaryColorIndicator.Height / _popupState.secondaryModeState.GetColors().Count;
			coloredButton.IsHitTestVisible = false;
			SecondaryColorIndicator.Children.Add(coloredButton);
		}
	}

	public void OnSave(System.Windows.RoutedEventHandler handler)
	{
		// The handler is attached straight to the save button; reading the result through GetState
		// is left to the handler.
		_saveButton.OnClick(handler);
	}

	public WizardIndividualPopupState GetState()
	{
		// Returns the live state object, so later edits in this control stay visible through the
		// reference returned here.
		return _popupState;
	}
}
