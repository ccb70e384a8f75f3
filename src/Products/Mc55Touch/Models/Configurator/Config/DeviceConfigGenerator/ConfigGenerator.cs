/*
 * Turns a Mc55Touch configurator config into the device config. Generate builds the output
 * settings from OutputInverted, then creates one device state config per pin combination. When
 * PinCombination is set, it creates one only for the matching combination. For each combination,
 * CreateStateConfigFromPinCombination flattens the interactive state groups into device states via
 * CreateStateFrom, fills an empty result with two off states, and may mark a dead end. The public
 * properties are read during Generate, so they must be set before calling it.
 */
using System.Collections.Generic;
using DeviceConfig = IxviDor.Products.Mc55Touch.Models.Device.Config;
using IxviDor.Products.Mc55Touch.Models.Configurator.Config.DeviceConfigGenerator;
using IxviDor.Properties;

namespace IxviDor.Products.Mc55Touch.Models.Configurator.Config.DeviceConfigGenerator
{
    public class ConfigGenerator
    {
        public string ModeInteractive { get; set; } = DeviceConfig.Config.MODE_INTERACTIVE_NO;
        public PinCombinationDescription? PinCombination { get; set; }
        public bool WriteStateDescription { get; set; }
        public bool EnableColorCorrection { get; set; } = true;
        public bool HardwareLogic { get; set; } = true;

        protected Config config;

        public ConfigGenerator(Config config)
        {
            this.config = config;
        }

        public DeviceConfig.Config Generate()
        {
            // The two flags are always opposite: for OutputInverted false this passes (true,
            // false).
            DeviceConfig.Settings settings = new DeviceConfig.Settings(!config.OutputInverted, config.OutputInverted);

            List<DeviceConfig.StateConfig> stateConfigs = [];

            foreach (var pinCombinationDescription in PinCombinationDescription.GetAll())
            {
                // A null PinCombination keeps every combination; otherwise only those whose
                // Combination equals it are kept.
                if (PinCombination == null ||
                    PinCombination.Combination.Equals(pinCombinationDescription.Combination))
                {
                    stateConfigs.Add(CreateStateConfigFromPinCombination(pinCombinationDescription));
                }
            }

            var device = config.device;

            return new DeviceConfig.Config(
                stateConfigs,
                settings,
                device.HasSound,
                true,
                ModeInteractive
            );
        }

        private DeviceConfig.StateConfig CreateStateConfigFromPinCombination(PinCombinationDescription pinCombinationDescription)
        {
            StateConfig stateConfig = config.GetStateConfigFromPinCombination(pinCombinationDescription);

            // Hier kann keine leere Liste von State in das Device-Config übergeben werden.
            // Es müssen immer 2 existieren, damit das Gerät Interagieren kann.
            // Wenn Objekte fehlen, wird das Gerät blockiert. Also Interaktion mit Suchscheinwerfer, Störeffekt usw.
            // werden verhindert. Es muss dargestellt weden, dass etwas nicht funkstioniert
            List<DeviceConfig.State> states = [];

            // buttonIndex counts interactive groups, not states: with two groups of two states
            // each, the descriptions use 1, 1, 2, 2.
            var buttonIndex = 0;

            foreach (var stateInteractive in stateConfig.StatesInteractive)
            {
                foreach (var state in stateInteractive.States)
                {
                    // A description is passed only when the mode is not BUTTON, and
                    // CreateStateFrom still drops it unless WriteStateDescription is true.
                    states.Add(CreateStateFrom(state,
                        stateConfig.Mode == StateConfigModeEnum.BUTTON
                            ? null
                            : string.Format(Resources.SectionConfigurationMC55TouchPro_Button_EditState,
                                buttonIndex + 1, ""
                            )
                    ));
                }

                buttonIndex++;
            }

            if (states.Count == 0)
            {
                List<DeviceConfig.McState> mcStates = [];
                mcStates.Add(McState.ToDeviceConfig(
                        McState.CreateOffMcState(),
                        config,
                        EnableColorCorrection
                    )
                );

                states.Add(new DeviceConfig.State(mcStates));
                // The second state gets its own off step, so the dead-end flag below marks only the first.
                states.Add(new DeviceConfig.State([McState.ToDeviceConfig(McState.CreateOffMcState(), config, EnableColorCorrection)]));
            }


            // Wenn jetzt 2 Zustände bzw keine definiert und ein Switch vorhanden ist,
            // dann aktiviere EndOfLife Flag um doppelklick auf Dauerbetrieb zu verursachen
            if (HardwareLogic && stateConfig.StatesInteractive.Count == 1 && (
                    stateConfig.Mode == null || stateConfig.Mode == StateConfigModeEnum.SWITCH
                )
               )
            {
                // Example: with HardwareLogic true, mode SWITCH and one interactive group holding
                // no states, two off states are created and the last step of the first one is
                // flagged. With two or more groups nothing is flagged.
                states[0].mcState[^1].deadEnd = true;
            }

            // The mode enum is cast to int?, so a null mode stays null in the device config.
            return new DeviceConfig.StateConfig(states, (int?) stateConfig.Mode);
        }

        private DeviceConfig.State CreateStateFrom(Models.Configurator.Config.State state, string? description)
        {
            // The hardware logic and color correction settings are passed through to each state's
            // conversion.
            DeviceConfig.State deviceState =
                State.ToDeviceConfig(
                    state,
                    HardwareLogic,
                    config,
                    EnableColorCorrection
                );

            if (description != null && WriteStateDescription)
            {
                deviceState.description = description;
            }

            return deviceState;
        }
    }
}
