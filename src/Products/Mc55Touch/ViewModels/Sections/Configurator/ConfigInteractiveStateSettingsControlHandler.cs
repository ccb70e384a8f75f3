/*
 * Builds the WPF controls for one interactive state of a state config into a caller's StackPanel.
 * It adds a title row and then a StateBox, and in BUTTON mode a second title row and a second
 * StateBox. Whether the controls can edit anything depends only on the update action passed to the
 * constructor: with an action, the StateBoxes receive it and non-BUTTON titles get edit and remove
 * buttons; with null, everything is built read-only. Edits change the shared StateConfig and
 * StateInteractive objects and then call the update action.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using IxviDor.Main.Views.Items;
using IxviDor.Products.Mc55Touch.Models.Configurator.Config;
using IxviDor.Products.Mc55Touch.Views.Items;
using IxviDor.Products.Mc55Touch.Views.Sections.Configurator;
using Popup = IxviDor.Main.Views.Items.Popup.Base;
using Section = IxviDor.Main.ViewModels.Section;

namespace IxviDor.Products.Mc55Touch.ViewModels.Sections.Configurator
{
    public class ConfigInteractiveStateSettingsControlHandler
    {
        private readonly StateInteractive _stateInteractive;
        private readonly StateConfig _stateConfig;
        private readonly Action _updateAction;
        private readonly Config _config;

        public ConfigInteractiveStateSettingsControlHandler(Config config, StateInteractive stateInteractive, StateConfig stateConfig, Action updateAction)
        {
            _config = config;
            _stateInteractive = stateInteractive;
            _stateConfig = stateConfig;
            _updateAction = updateAction;
        }

        /// <summary>
        /// Editing is enabled exactly when an update action was supplied. Every place that wires a
        /// callback checks this first, so _updateAction is only invoked when it is non-null.
        /// </summary>
        private bool BuildInteractive()
        {
            return _updateAction != null;
        }

        public void BuildIn(StackPanel stack)
        {
            AddStateInteractiveTo(_stateConfig, _stateInteractive, stack);
        }

        private void AddStateInteractiveTo(StateConfig stateConfig, StateInteractive stateInteractive,
            StackPanel stackPanel)
        {
            StateBox stateBox = new StateBox(
                _config.device,
                stateInteractive,
                true,
                false,
                BuildInteractive() ? _updateAction : null
            );
            AddStateConfigTitle(stateConfig, stateInteractive, stackPanel);
            stackPanel.Children.Add(stateBox);

            // Only BUTTON mode gets the second box, built with the two boolean flags swapped.
            // Every other mode, including a null Mode, stops after the first title and box.
            if (stateConfig.Mode != StateConfigModeEnum.BUTTON) {
                return;
            }
            StateBox pressedStateBox = new StateBox(_config.device, stateInteractive, false, true, BuildInteractive() ? _updateAction : null);
            // Both titles are built from the same arguments, so in BUTTON mode their text and
            // arrow depend on StatesInteractive[0].isPressed, not on which box follows them.
            AddStateConfigTitle(stateConfig, stateInteractive, stackPanel);
            stackPanel.Children.Add(pressedStateBox);
        }

        private void AddStateConfigTitle(StateConfig stateConfig, StateInteractive stateInteractive, StackPanel stackPanel)
        {
            // With no Mode set, no title row is added at all, and the StateBox appears without a
            // header.
            if (stateConfig.Mode == null)
                return;
            int index = stateConfig.StatesInteractive.IndexOf(stateInteractive);
            StackPanel titleStack = new StackPanel();
            titleStack.Orientation = Orientation.Horizontal;
            // The arrow is shown in editable mode for any state after the first (index 1 and up,
            // so -1 from a missing state fails too), and in BUTTON mode whenever the first state
            // has isPressed set. When the first test fails in BUTTON mode, StatesInteractive[0] is
            // read, so the list must hold at least one entry.
            if (
                (BuildInteractive() && index > 0) 
                || (stateConfig.Mode == StateConfigModeEnum.BUTTON && stateConfig.StatesInteractive[0].isPressed)
            )
            {
                Image imageFlow = new Image();
                imageFlow.Source = (ImageSource) Application.Current.FindResource("IconArrowLevelDown");
                imageFlow.Width = 20.5;
                imageFlow.Margin = new Thickness(10.0, 0.0, 10.0, 20.0);
                titleStack.Children.Add(imageFlow);
            }

            // BUTTON mode gets a fixed, non-clickable heading chosen by the first state's
            // isPressed flag. The edit and remove buttons are never added in this mode, even when
            // editing is enabled.
            if (stateConfig.Mode == StateConfigModeEnum.BUTTON)
            {
                TextBoldLabel label = new TextBoldLabel(
                    stateConfig.StatesInteractive[0].isPressed ? 
                        IxviDor.Properties.Resources.SectionConfigurationMC55TouchPro_ModeButton_Title_WhilePressed :
                        IxviDor.Properties.Resources.SectionConfigurationMC55TouchPro_ModeButton_Title_Initial
                )
                {
                    VerticalAlignment = VerticalAlignment.Center,
                    HorizontalAlignment = HorizontalAlignment.Left,
                    Margin = new Thickness(0.0, 10.0, 0.0, 10.0)
                };
                titleStack.Children.Add(label);
            }
            else if (BuildInteractive())
            {
                ButtonSmall labelButton = new ButtonSmall();
                labelButton.SetContent(stateInteractive.GetLabel(stateConfig, true));
                labelButton.VerticalAlignment = VerticalAlignment.Center;
                labelButton.HorizontalAlignment = HorizontalAlignment.Left;
                labelButton.Margin = new Thickness(0.0, 10.0, 0.0, 10.0);
                // Clicking opens a 600 by 430 popup that edits this StateInteractive. The popup is
                // shown by assigning it to the section context's PopupContent, and saving reports
                // the change through the update action before closing.
                labelButton.OnClick((sender, args) =>
                {
                    Popup configStatePopup = new Popup(
                        600,
                        430,
                        stateInteractive.GetLabel(stateConfig, false),
                        Section.GetInstance().Context
                    );
                    ConfigureStateInteractivePopup popup = new ConfigureStateInteractivePopup(stateInteractive);
                    popup.OnSave((o, eventArgs) =>
                    {
                        _updateAction();
                        configStatePopup.Close();
                    });
                    configStatePopup.AddContent(popup);
                    Section.GetInstance().Context.PopupContent = configStatePopup;
                });
                titleStack.Children.Add(labelButton);
                
                ButtonIconSmall removeStateIconButton = new ButtonIconSmall();
                removeStateIconButton.SetContent((ImageSource) Application.Current.FindResource("IconTrash"));
                removeStateIconButton.Margin = new Thickness(10.0, 10.0, 0.0, 10.0);
                // The state is taken out of the shared StatesInteractive list before the update
                // action is called, so the caller sees the list without it.
                removeStateIconButton.OnClick((o, eventArgs) => {
                    
                    stateConfig.StatesInteractive.Remove(stateInteractive);
                    _updateAction();
                });
                titleStack.Children.Add(removeStateIconButton);
            }

            stackPanel.Children.Add(titleStack);
        }
    }
}
