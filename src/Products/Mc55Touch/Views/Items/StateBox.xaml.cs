/*
 * Shows and edits one interactive state of a device. Two flip buttons choose between the initial
 * and pressed side of the StateInteractive, and up to three Border slots show the McState
 * sub-states of the active side. Each slot holds the sub-state's name or a configure button, an
 * optional delete button, a colour swatch, an output toggle, a light effect select and an optional
 * sound button. Every edit writes straight into the model objects and then calls the update
 * action. Rebuild, run once from the constructor, fills the flip buttons and then the slots.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using IxviDor.Main.Views.Items;
using IxviDor.Main.Views.Items.Popup;
using IxviDor.Main.ViewModels;
using IxviDor.Main.Views.Sections.Configurator;
using IxviDor.Products.Mc55Touch.Models.Configurator.Config;
using Orientation = System.Windows.Controls.Orientation;
using IxviDor.Products.Mc55Touch.Views.Sections.Configurator;
using Application = System.Windows.Application;

namespace IxviDor.Products.Mc55Touch.Views.Items;

public partial class StateBox : UserControl
{
    private readonly Device _device;
    private readonly StateInteractive _stateInteractive;
    private readonly bool _isPressedStateConfigurable;
    private readonly bool _isInitialStateConfigurable;
    /// <summary>
    /// Null makes the box non-interactive, meaning no add or delete buttons are offered. Every
    /// handler calls it with ?., so the other controls still change the model without it.
    /// </summary>
    private readonly Action? _updateAction;

    public StateBox(Device device, StateInteractive stateInteractive, bool isInitialStateConfigurable, bool isPressedStateConfigurable, Action updateAction)
    {
        _device = device;
        _stateInteractive = stateInteractive;
        _isInitialStateConfigurable = isInitialStateConfigurable;
        _isPressedStateConfigurable = isPressedStateConfigurable;
        _updateAction = updateAction;

        // Coerces isPressed onto a side that can be shown: only pressed configurable gives true,
        // only initial configurable gives false. With neither configurable, the first check sets
        // true and the second resets it to false.
        if (!isInitialStateConfigurable && !stateInteractive.isPressed)
        {
            stateInteractive.isPressed = true;
        }

        if (!isPressedStateConfigurable && stateInteractive.isPressed)
        {
            stateInteractive.isPressed = false;
        }

        // InitializeComponent must run before Rebuild, because Rebuild uses the XAML-named
        // FlipButtonsStackPanel, Grid and McState borders.
        InitializeComponent();
        Rebuild();
    }

    private void Rebuild()
    {
        SetInputActiveControlButtons();
        SetMcStatesControls();
    }

    private void SetInputActiveControlButtons()
    {
        // Clears the panel so that each flip rebuilds both buttons from scratch.
        FlipButtonsStackPanel.Children.Clear();

        // The top button stands for the initial side and is drawn active when isPressed is false.
        // Both buttons toggle the same flag, so clicking either one switches sides.
        var topControlButton = new StateBoxFlipButton(
            (ImageSource) Application.Current.FindResource("IconHand"),
            Properties.Resources.MC55TouchPro_InputInitial,
            () =>
            {
                _stateInteractive.isPressed = !_stateInteractive.isPressed;
                // Only the flip buttons are rebuilt here; this method does not refill the
                // sub-state slots.
                SetInputActiveControlButtons();
                _updateAction?.Invoke();
            },
            !_stateInteractive.isPressed,
            true
        )
        {
            // A side that is not configurable keeps its button collapsed, so the user cannot
            // switch to it.
            Visibility = _isInitialStateConfigurable ? Visibility.Visible : Visibility.Collapsed,
        };
        FlipButtonsStackPanel.Children.Add(topControlButton);

        var bottomControlButton = new StateBoxFlipButton(
            (ImageSource) Application.Current.FindResource("IconHandActive"),
            Properties.Resources.MC55TouchPro_InputPressed,
            () =>
            {
                _stateInteractive.isPressed = !_stateInteractive.isPressed;
                SetInputActiveControlButtons();
                _updateAction?.Invoke();
            },
            _stateInteractive.isPressed,
            false
        )
        {
            Visibility = _isPressedStateConfigurable ? Visibility.Visible : Visibility.Collapsed,
        };
        FlipButtonsStackPanel.Children.Add(bottomControlButton);
    }

    private void SetMcStatesControls()
    {
        // The active side is read once, and the add button's handler captures this state object.
        var state = _stateInteractive.GetActiveState();

        foreach (var mcStateControl in GetMcStateControls())
        {
            // Empties all three slots before refilling them, so no slot keeps content from an
            // earlier call.
            mcStateControl.Child = null;
        }

        foreach (var mcState in state.McStates)
        {
            // IndexOf gives each sub-state its slot position; for example, the second McState goes
            // into McState2.
            SetMcState(mcState, state.McStates.IndexOf(mcState));
        }

        // The add button appears only when the box is interactive and a slot is still free.
        // GetMcStateControls returns three borders, so this button never adds a fourth sub-state.
        if (IsInteractive() && state.McStates.Count < GetMcStateControls().Count)
        {
            var buttonAdd = new ButtonIconSmall();
            // With one sub-state the button shows a text label plus the icon; with two it shows
            // the icon alone.
            if (state.McStates.Count == 1)
            {
                buttonAdd.SetContent(Properties.Resources.SectionConfigurationMC55TouchPro_Button_AddMcState, (ImageSource) Application.Current.FindResource("IconPlusDotted"));
            }
            else
            {
                buttonAdd.SetContent((ImageSource) Application.Current.FindResource("IconPlusDotted"));
            }

            buttonAdd.HorizontalAlignment = HorizontalAlignment.Right;
            buttonAdd.OnClick((_, _) =>
            {
                // The new sub-state is added to the model only; the slots are not refilled here.
                state.McStates.Add(new McState(10000));
                _updateAction?.Invoke();
            });

            Grid.SetColumn(buttonAdd, 1);
            Grid.Children.Add(buttonAdd);
        }
    }

    private void SetMcState(McState mcState, int index)
    {
        var stackPanelInnerContainer = new StackPanel {Orientation = Orientation.Vertical, HorizontalAlignment = HorizontalAlignment.Center};

        var topContainer = new DockPanel();

        // Slot 0 shows the sub-state's description as a plain bold label. Later slots show a
        // button that opens a 600 by 430 configuration popup.
        if (index == 0)
        {
            var label = new TextBoldLabel(mcState.GetDescription())
            {
                Margin = new Thickness(0d, 5d, 5d, 0d),
                MinHeight = 35d
            };

            topContainer.Children.Add(label);
        }
        else
        {
            var buttonState = new ButtonIconSmall();
            buttonState.Button.FontFamily = (FontFamily?) Application.Current.FindResource("ThemeFontBold");
            buttonState.SetContent(mcState.GetDescription());
            buttonState.getIconImage().Margin = new Thickness(0d, 0d, 0d, 0d);
            buttonState.Margin = new Thickness(-8d, 5d, 0d, 0d);
            buttonState.OnClick((_, _) =>
                    {
                        var popup = new Main.Views.Items.Popup.Base(600, 430, mcState.GetDescription(), Main.ViewModels.Section.GetInstance().Context);
                        var configureMcStateView = new ConfigureMcStatePopup(mcState);

                        configureMcStateView.OnSave((_, _) =>
                            {
                                // Saving runs the update action before the popup closes.
                                _updateAction?.Invoke();
                                popup.Close();
                            }
                        );

                        popup.AddContent(configureMcStateView);
                        Main.ViewModels.Section.GetInstance().Context.PopupContent = popup;
                    }
                );
            
            topContainer.Children.Add(buttonState);
        }

        topContainer.Margin = new Thickness(10d, -4d, 0d, -4d);
        topContainer.HorizontalAlignment = HorizontalAlignment.Left;

        var deleteButton = GetMcStateDeleteControl(mcState, index);
        // The delete button is added only when the box is interactive and GetMcStateDeleteControl
        // returned one.
        if (IsInteractive() && deleteButton != null)
        {
            deleteButton.Margin = new Thickness(0d, 12d, 0d, 0d);
            deleteButton.Button.Height = 20d;
            deleteButton.HorizontalAlignment = HorizontalAlignment.Right;
            topContainer.Children.Add(deleteButton);
        }

        var stackPanelMcStateBottomContainer = new StackPanel {Orientation = Orientation.Vertical};

        var colorControl = GetMcStateColorControl(mcState);
        if (colorControl != null)
        {
            stackPanelMcStateBottomContainer.Children.Add(colorControl);
        }

        // The output toggle is always added, unlike the colour swatch, which is absent when the
        // light effect is OFF.
        stackPanelMcStateBottomContainer.Children.Add(GetMcStateOutputControl(mcState));

        var stackPanelIntensiveSoundSectionContainer = new StackPanel {Orientation = Orientation.Vertical};

        stackPanelIntensiveSoundSectionContainer.Children.Add(GetMcStateLightEffectControl(mcState));

        var soundControl = CreateMcStateSoundControl(mcState);
        if (soundControl != null)
        {
            stackPanelIntensiveSoundSectionContainer.Children.Add(soundControl);
            soundControl.HorizontalAlignment = HorizontalAlignment.Left;
            soundControl.Margin = new Thickness(0d, 5d, 0d, 0d);
        }

        var stackPanelMcStateBottomContainerWrapper = new StackPanel {Orientation = Orientation.Horizontal};

        stackPanelMcStateBottomContainerWrapper.Children.Add(stackPanelMcStateBottomContainer);
        stackPanelMcStateBottomContainerWrapper.Children.Add(stackPanelIntensiveSoundSectionContainer);

        stackPanelInnerContainer.Children.Add(topContainer);
        stackPanelInnerContainer.Children.Add(stackPanelMcStateBottomContainerWrapper);

        // The finished content goes into the Border at this index, so the index must be below
        // three.
        GetMcStateControls()[index].Child = stackPanelInnerContainer;
    }

    private bool IsInteractive()
    {
        return _updateAction != null;
    }

    private ButtonIconSmall? GetMcStateDeleteControl(McState mcState, int index)
    {
        var state = _stateInteractive.GetActiveState();

        // Only the last sub-state can be deleted, and never when it is the only one. With three
        // sub-states only index 2 gets a delete button; with one, none does.
        if (state.McStates.Count == 1 || state.McStates.Count - 1 != index)
        {
            return null;
        }

        var buttonDelete = new ButtonIconSmall();
        buttonDelete.SetContent((ImageSource) Application.Current.FindResource("IconDelete"));
        buttonDelete.OnClick((_, _) =>
        {
            // Removes from the captured state's list only; the slots are not rebuilt here.
            state.McStates.Remove(mcState);
            _updateAction?.Invoke();
        });

        return buttonDelete;
    }

    private ColoredButton? GetMcStateColorControl(McState mcState)
    {
        // A sub-state with light effect OFF gets no colour swatch.
        if (mcState.lightEffect == Models.Device.Config.LightEffectEnum.OFF)
        {
            return null;
        }

        var colorButton = new ColoredButton();
        
        colorButton.SetBackground(mcState.color);
        // Binding Width to the button's own ActualHeight keeps the swatch square whenever its
        // height changes.
        colorButton.SetBinding(WidthProperty, new System.Windows.Data.Binding("ActualHeight"){Source = colorButton, Mode = System.Windows.Data.BindingMode.OneWay});
        colorButton.SetContent("");
        colorButton.VerticalAlignment = VerticalAlignment.Center;
        colorButton.HorizontalAlignment = HorizontalAlignment.Center;

        colorButton.OnClick(
            (_, _) =>
            {
                var popup = new Main.Views.Items.Popup.Base(420, 430, Properties.Resources.SectionConfigurator_SelectColorPopup_Title, Main.ViewModels.Section.GetInstance().Context);
                var selectColorView = new SelectColorPopup(mcState.color);

                selectColorView.OnSave((_, _) =>
                    {
                        // A save with no selected colour leaves mcState.color and the swatch
                        // unchanged, but the popup still closes.
                        if (selectColorView.GetSelectedColor() != null)
                        {
                            var color = selectColorView.GetSelectedColor()!;
                            mcState.color = color;
                            colorButton.SetBackground(color);
                            _updateAction?.Invoke();
                        }

                        popup.Close();
                    }
                );

                popup.AddContent(selectColorView);
                Main.ViewModels.Section.GetInstance().Context.PopupContent = popup;
            }
        );

        return colorButton;
    }

    private ButtonIconSmall GetMcStateOutputControl(McState mcState)
    {
        var buttonOutput = new ButtonIconSmall {Button = {FontSize = 11d}};
        // The icon reflects isOutputActive at build time: an empty circle when off, a filled one
        // when on. A click only flips the flag and calls the update action.
        if (!mcState.isOutputActive)
        {
            buttonOutput.SetContent("Output", (ImageSource) Application.Current.FindResource("IconCircle"));
        }
        else
        {
            buttonOutput.SetContent("Output", (ImageSource) Application.Current.FindResource("IconCircleFill"));
        }

        buttonOutput.getIconImage().MaxHeight = 15d;
        buttonOutput.getIconImage().Margin = new Thickness(2d, 0d, 5, 0d);
        buttonOutput.Button.Height = 25d;
        buttonOutput.OnClick(
            (_, _) =>
            {
                mcState.isOutputActive = !mcState.isOutputActive;
                _updateAction?.Invoke();
            }
        );

        return buttonOutput;
    }

    private Main.Views.Items.Form.Select GetMcStateLightEffectControl(McState mcState)
    {
        var lightEffectSelectItems = LightEffect
            .GetStrings()
            .ConvertAll(input => new Main.Models.Views.SelectItem(input, true));

        var lightEffectSelect = new Main.Views.Items.Form.Select(
            lightEffectSelectItems,
            LightEffect.GetStrings().IndexOf(LightEffect.GetString(mcState.lightEffect))
        );

        lightEffectSelect.OnChange((_, _) =>
            {
                // The chosen row index is mapped back through GetIds, so GetIds and GetStrings
                // must list the effects in the same order.
                mcState.lightEffect = LightEffect.GetIds()[lightEffectSelect.GetSelectedIndex()];
                _updateAction?.Invoke();
            }
        );
        lightEffectSelect.VerticalAlignment = VerticalAlignment.Center;

        return lightEffectSelect;
    }

    private Main.Views.Items.ButtonSmall? CreateMcStateSoundControl(McState mcState)
    {
        // Devices without sound get no sound button, and SetMcState then adds nothing in its
        // place.
        if (!_device.HasSound)
        {
            return null;
        }

        var button = new ViewModels.Sections.Configurator.SelectSoundButton(Main.ViewModels.Section.GetInstance().Context, soundEnum =>
            {
                mcState.sound = soundEnum;
                _updateAction?.Invoke();
            }
        );

        // Build receives the current sound so the button starts out showing it.
        return button.Build(mcState.sound);
    }

    private System.Collections.Generic.List<Border> GetMcStateControls()
    {
        var state = _stateInteractive.GetActiveState();

        // Each call also sets slot visibility and backgrounds from the sub-state count. With fewer
        // than two sub-states the first two backgrounds are cleared.
        if (state.McStates.Count < 2)
        {
            McState1.Background = null;
            McState2.Background = null;
        }

        // An unused McState2 is Hidden and keeps its layout space, while an unused McState3 is
        // Collapsed and takes none. With two sub-states, McState2 is visible and McState3
        // collapsed.
        McState2.Visibility = state.McStates.Count < 2 ? Visibility.Hidden : Visibility.Visible;

        if (state.McStates.Count < 3)
        {
            McState2.Background = null;
        }

        McState3.Visibility = state.McStates.Count < 3 ? Visibility.Collapsed : Visibility.Visible;

        return new System.Collections.Generic.List<Border>
        {
            McState1, McState2, McState3
        };
    }
}
