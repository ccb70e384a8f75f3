/*
 * Tests how the Mc55 configurator model is built from the device's state list and how its entries
 * behave. Device states are taken in pairs of initial and pressed state. Step delays move one step
 * later. The mode sets how many entries fit, and step descriptions name their start in seconds.
 */
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using IxviDor.Products.Mc55Touch.Models.Configurator.Config;
using IxviDor.Products.Mc55Touch.Models.Device.Config;
using Xunit;
using DeviceColor = IxviDor.Products.Mc55Touch.Models.Device.Config.Color;
using DeviceMcState = IxviDor.Products.Mc55Touch.Models.Device.Config.McState;
using DeviceState = IxviDor.Products.Mc55Touch.Models.Device.Config.State;
using DeviceStateConfig = IxviDor.Products.Mc55Touch.Models.Device.Config.StateConfig;
using McState = IxviDor.Products.Mc55Touch.Models.Configurator.Config.McState;
using StateConfig = IxviDor.Products.Mc55Touch.Models.Configurator.Config.StateConfig;

namespace IxviDor.Tests
{
    public class Mc55ConfigTests
    {
        private static DeviceMcState Step(int msToEscalation, OutputModeEnum outputMode = OutputModeEnum.OFF)
        {
            // Every step shares colour, effect and sound, so only the delay and the output mode
            // differ between steps.
            return new DeviceMcState(new DeviceColor(0, 200, 0), LightEffectEnum.BLINK_1_HZ, SoundEnum.SOUND2, outputMode, true, msToEscalation);
        }

        [Fact]
        public void DeviceStatesArePairedIntoEntriesWithTheirDelaysShiftedBack()
        {
            // Three device states with mode value 1; the first one holds three steps waiting 3000,
            // 5000 and 0 ms.
            var deviceStateConfig = new DeviceStateConfig(
                [
                    new DeviceState([Step(3000, OutputModeEnum.PULSE), Step(5000), Step(0)]),
                    new DeviceState([Step(0)]),
                    new DeviceState([Step(0)])
                ],
                1
            );

            var stateConfig = StateConfig.FromDeviceConfig(deviceStateConfig);

            Assert.Equal(StateConfigModeEnum.BUTTON, stateConfig.Mode);
            Assert.Equal(2, stateConfig.StatesInteractive.Count);
            var initial = stateConfig.StatesInteractive[0].States[0];
            // Delays shift back by one step: the device's 3000, 5000, 0 become 0, 3000, 5000, so
            // each step holds the wait before it starts.
            Assert.Equal(new[] { 0, 3000, 5000 }, initial.McStates.Select(mcState => mcState.msToEscalation));
            // Only the first step's output is active, matching the PULSE output mode given to it.
            Assert.Equal(new[] { true, false, false }, initial.McStates.Select(mcState => mcState.isOutputActive));
            Assert.False(initial.McStates[0].deadEnd);
            Assert.Equal(SoundEnum.SOUND2, initial.McStates[0].sound);
            Assert.Equal(StateInteractive.DESCRIPTION_PRESSED, stateConfig.StatesInteractive[0].States[1].description);
            // An odd count leaves the last entry with its initial state only.
            Assert.Single(stateConfig.StatesInteractive[1].States);
            // An empty state list with no mode value gives a null Mode.
            Assert.Null(StateConfig.FromDeviceConfig(new DeviceStateConfig([], null)).Mode);
        }

        [Fact]
        public void ModeDecidesHowManyEntriesFitAndHowItIsNamed()
        {
            var stateConfig = new StateConfig { Mode = StateConfigModeEnum.BUTTON };
            // BUTTON fits one entry and SWITCH fits ten.
            Assert.Equal(1, stateConfig.GetMaximumStateInteractiveCount());

            stateConfig.Mode = StateConfigModeEnum.SWITCH;
            Assert.Equal(10, stateConfig.GetMaximumStateInteractiveCount());

            stateConfig.Mode = null;
            Assert.Equal("", stateConfig.GetLocalizedModeString());

            stateConfig.Mode = (StateConfigModeEnum)3;
            // A value outside the enum throws, unlike a null Mode, which gives an empty name.
            Assert.ThrowsAny<System.Exception>(() => stateConfig.GetLocalizedModeString());
        }

        [Fact]
        public void PressedFlagPicksTheStateAndResetRestoresTheDefaultPressedState()
        {
            var stateInteractive = new StateInteractive();
            stateInteractive.States[1].McStates.Add(new McState(10000));

            stateInteractive.isPressed = true;
            // Setting isPressed makes the pressed state, States[1], the active one.
            Assert.Same(stateInteractive.States[1], stateInteractive.GetActiveState());

            stateInteractive.ResetPressedState();
            // The added step is gone, so the default pressed state holds one step.
            Assert.Single(stateInteractive.GetActiveState().McStates);
        }

        [Fact]
        public void StepDescriptionNamesItsStartInSeconds()
        {
            // The invariant culture makes the decimal separator a point, so 1234 ms shows as 1.23
            // seconds.
            CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;

            Assert.Equal(Properties.Resources.State_Description_FromStart, new McState(0).GetDescription());
            Assert.Equal("After 1.23 seconds. Then", new McState(1234).GetDescription());
        }
    }
}
