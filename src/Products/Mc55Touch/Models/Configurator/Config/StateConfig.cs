/*
 * Configurator view of the device state configuration: a mode plus a list of interactive entries,
 * each pairing an initial and a pressed State. FromDeviceConfig regroups the device's flat state
 * list into these pairs, and the mode decides how many entries the UI may allow.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace IxviDor.Products.Mc55Touch.Models.Configurator.Config
{
    [DataContract]
    public class StateConfig
    {
        [field: DataMember]
        public List<StateInteractive> StatesInteractive { get; set; } = [];

        [field: DataMember]
        public StateConfigModeEnum? Mode { get; set; } = StateConfigModeEnum.SWITCH;

        /// <summary>
        /// A new config always holds one interactive entry with its default initial and pressed
        /// states, in SWITCH mode.
        /// </summary>
        public StateConfig()
        {
            StatesInteractive.Add(new StateInteractive());
        }

        /// <summary>
        /// The device list alternates initial and pressed states. Position 0 opens a new entry and
        /// position 1 adds the pressed state to it, so six device states form three entries. An odd
        /// count leaves the last entry with only its initial state, and an empty device list yields
        /// no entries because the default entry is cleared. The device mode is cast directly, and a
        /// null mode stays null.
        /// </summary>
        public static StateConfig FromDeviceConfig(Models.Device.Config.StateConfig stateConfig)
        {
            StateConfig result = new StateConfig();

            result.Mode = stateConfig.mode.HasValue
                ? (StateConfigModeEnum)stateConfig.mode.Value
                : null;

            result.StatesInteractive.Clear();
            StateInteractive? currentStateInteractive = null;
            foreach (Models.Device.Config.State state in stateConfig.states)
            {
                int stateIndex = stateConfig.states.IndexOf(state) % 2; // 0 = initial // 1 = pressed
                State stateConfiguratorConfig = State.FromDeviceConfig(state);

                if (stateIndex == 0)
                {
                    currentStateInteractive = new StateInteractive();
                    currentStateInteractive.States.Clear();
                    result.StatesInteractive.Add(currentStateInteractive);
                    stateConfiguratorConfig.description = StateInteractive.DESCRIPTION_INITIAL;
                }

                if (stateIndex == 1)
                {
                    stateConfiguratorConfig.description = StateInteractive.DESCRIPTION_PRESSED;
                }

                currentStateInteractive!.States.Add(stateConfiguratorConfig);
            }

            return result;
        }

        /// <summary>
        /// A null mode gives an empty string. BUTTON and SWITCH map to resources, and any other
        /// value throws.
        /// </summary>
        public string GetLocalizedModeString()
        {
            if (!Mode.HasValue)
            {
                return "";
            }

            if (Mode == StateConfigModeEnum.BUTTON)
            {
                return Properties.Resources.StateConfig_Mode_Button_MC55TouchPro;
            }

            if (Mode == StateConfigModeEnum.SWITCH)
            {
                return Properties.Resources.StateConfig_Mode_Switch_MC55TouchPro;
            }

            throw new System.Exception("Unknown mode: " + Mode.ToString());
        }

        /// <summary>
        /// BUTTON allows a single interactive entry. Every other mode, including null, allows 10.
        /// </summary>
        public int GetMaximumStateInteractiveCount()
        {
            if (Mode == StateConfigModeEnum.BUTTON)
            {
                return 1;
            }

            return 10;
        }
    }
}
