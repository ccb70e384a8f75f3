/*
 * Rebuilds the editor for the interactive states of the active pin combination and puts it into a
 * supplied ContentControl. Each Rebuild makes a fresh panel: the mode select, one block per state
 * built by ConfigInteractiveStateSettingsControlHandler, then the add and reset buttons. Edits
 * change the StateConfig in place and then call the update action supplied by the caller. When the
 * mode changes or reset is pressed, the reset action runs before the update action.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using IxviDor.Main.Views.Items;
using IxviDor.Main.Views.Items.Form;
using IxviDor.Products.Mc55Touch.Models.Configurator.Config;

namespace IxviDor.Products.Mc55Touch.ViewModels.Sections.Configurator
{
    /// <summary>
    /// Lists the interactive states of the active pin combination under its mode choice, followed
    /// by the buttons to add a state and to reset the states.
    /// </summary>
    public class ConfigStatesSettingsControlHandler
    {
        /// <summary>
        /// Whatever Rebuild produces replaces this control's content, so the previous panel and its
        /// buttons are dropped.
        /// </summary>
        private readonly ContentControl _contentsControl;
        private readonly Action _updateAction;
        private readonly Action _resetSimulatorAction;

        public ConfigStatesSettingsControlHandler(ContentControl contentsControl, Action updateAction, Action resetSimulatorAction)
        {
            _contentsControl = contentsControl;
            _updateAction = updateAction;
            _resetSimulatorAction = resetSimulatorAction;
        }

        public void Rebuild(Config config)
        {
            // The state config is looked up from the active pin combination, so a rebuild after a
            // change of combination shows that combination's states.
            StateConfig stateConfig = config.GetStateConfigFromPinCombination(
                PinCombinationDescription.GetFromCombination(config.activePinCombination)
            );

            StackPanel stackPanel = new StackPanel { Orientation = Orientation.Vertical };
            stackPanel.Children.Add(BuildModeSelect(stateConfig));

            foreach (StateInteractive stateInteractive in stateConfig.StatesInteractive)
            {
                // Each state block adds itself to stackPanel and gets the same update action as
                // this handler.
                new ConfigInteractiveStateSettingsControlHandler(config, stateInteractive, stateConfig, _updateAction).BuildIn(stackPanel);
            }

            StackPanel controlStackPanel = new StackPanel
            {
                Orientation = Orientation.Horizontal,
                Margin = new Thickness(0, 10, 0, 10)
            };

            // The add button appears only below the mode's maximum; with a maximum of 2 and two
            // states, the row holds just the reset button.
            if (stateConfig.StatesInteractive.Count < stateConfig.GetMaximumStateInteractiveCount())
            {
                ButtonSmall addButton = new ButtonSmall { Margin = new Thickness(0, 0, 10, 0) };
                addButton.SetContent(Properties.Resources.SectionMC55TouchProConfiguration_Button_AddState);
                addButton.OnClick((_, _) =>
                {
                    // The new state is appended to the config's own list; the panel is not rebuilt
                    // here, only the update action is called.
                    stateConfig.StatesInteractive.Add(new StateInteractive());
                    _updateAction();
                });
                controlStackPanel.Children.Add(addButton);
            }

            ButtonSmall resetButton = new ButtonSmall();
            resetButton.SetContent(Properties.Resources.SectionMC55TouchProConfiguration_Button_Reset);
            resetButton.OnClick((_, _) =>
            {
                // Every entry shows its initial state again, and a running simulation stops.
                stateConfig.StatesInteractive.ForEach(stateInteractive => stateInteractive.isPressed = false);
                _resetSimulatorAction();
                _updateAction();
            });
            controlStackPanel.Children.Add(resetButton);

            stackPanel.Children.Add(controlStackPanel);
            _contentsControl.Content = stackPanel;
        }

        /// <summary>
        /// Index 0 is BUTTON and 1 is SWITCH; a combination without a mode shows no selection. A mode
        /// that allows fewer entries drops the entries above its maximum.
        /// </summary>
        private Select BuildModeSelect(StateConfig stateConfig)
        {
            Select modeSelect = new Select(
                new List<Main.Models.Views.SelectItem>
                {
                    new(Properties.Resources.SectionMC55TouchProConfiguration_Button_ModeButton_title),
                    new(Properties.Resources.SectionMC55TouchProConfiguration_Button_ModeSwitch_title)
                },
                stateConfig.Mode == StateConfigModeEnum.BUTTON ? 0 : stateConfig.Mode == StateConfigModeEnum.SWITCH ? 1 : -1
            )
            {
                Width = 200,
                HorizontalAlignment = HorizontalAlignment.Left,
                Margin = new Thickness(0, 0, 0, 10)
            };

            modeSelect.OnChange((_, _) =>
            {
                // Any index other than 0 maps to SWITCH.
                stateConfig.Mode = modeSelect.GetSelectedIndex() == 0 ? StateConfigModeEnum.BUTTON : StateConfigModeEnum.SWITCH;
                int maximum = stateConfig.GetMaximumStateInteractiveCount();
                if (stateConfig.StatesInteractive.Count > maximum)
                {
                    // Truncating keeps the first entries: with 4 states and a maximum of 2,
                    // RemoveRange(2, 2) drops the last two.
                    stateConfig.StatesInteractive.RemoveRange(maximum, stateConfig.StatesInteractive.Count - maximum);
                }

                _resetSimulatorAction();
                _updateAction();
            });

            return modeSelect;
        }
    }
}
