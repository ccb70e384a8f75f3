/*
 * A single state as a list of timed McState steps, with conversion to and from the device's State.
 * The two directions shift the step delays in opposite ways, so a device list and a configurator
 * list represent the same timing with the delays offset by one position.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;
using IxviDor.Main.Models.Configurator.Config;
using IxviDor.Products.Mc55Touch.Models.Device.Config;
using Color = IxviDor.Main.Models.Configurator.Config.Color;

namespace IxviDor.Products.Mc55Touch.Models.Configurator.Config
{
    [DataContract]
    public class State
    {
        [DataMember]
        public string? description;

        [field: DataMember]
        public List<McState> McStates { get; private set; } = [];

        /// <summary>
        /// Every new State starts with exactly one step at delay 0, so McStates is never empty
        /// unless a caller clears it.
        /// </summary>
        public State(string? description)
        {
            this.description = description;
            McStates.Add(new McState(0));
        }

        public static State CreateDefaultStateInitial()
        {
            return new State(StateInteractive.DESCRIPTION_INITIAL);
        }

        /// <summary>
        /// Same single-step state as the initial one, except that its first step is white instead
        /// of the default green.
        /// </summary>
        public static State CreateDefaultPressedState()
        {
            State state = new State(StateInteractive.DESCRIPTION_PRESSED);
            state.McStates[0].color = Color.GetDefaultWhite();
            return state;
        }

        /// <summary>
        /// After converting each step, every step's delay is replaced by the previous device step's
        /// delay, and the first step gets 0. For example, device delays 500, 1000, 0 become 0, 500,
        /// 1000. The description is left empty for StateConfig to fill. Indices of the result and
        /// the device list line up because each device step adds exactly one entry.
        /// </summary>
        public static State FromDeviceConfig(Models.Device.Config.State state)
        {
            State result = new State("");
            result.McStates.Clear();

            foreach (Models.Device.Config.McState mcState in state.mcState)
            {
                result.McStates.Add(McState.FromDeviceConfig(mcState));
            }

            foreach (McState mcState in result.McStates)
            {
                int mcStateIndex = result.McStates.IndexOf(mcState);
                Models.Device.Config.McState? previousMcState =
                    mcStateIndex - 1 >= 0 ? state.mcState[mcStateIndex - 1] : null;
                mcState.msToEscalation = previousMcState?.msToEscalation ?? 0;
            }

            return result;
        }

        /// <summary>
        /// With hardwareLogic, each device step takes the delay of the next configurator step and
        /// the last step gets 0, which is the inverse of FromDeviceConfig. For example, 0, 500,
        /// 1000 becomes 500, 1000, 0. Without hardwareLogic the delays are copied as they are.
        /// </summary>
        public static Models.Device.Config.State ToDeviceConfig(
            State state,
            bool hardwareLogic,
            Config config,
            bool enableColorCorrection
        )
        {
            List<Models.Device.Config.McState> mcStates = [];

            foreach (McState mcState in state.McStates)
            {
                // IndexOf compares by reference, since McState shows no Equals override. If one
                // instance appears twice in the list, both occurrences get the first position and
                // therefore the same next step.
                int mcStateIndex = state.McStates.IndexOf(mcState);
                McState? nextMcState =
                    mcStateIndex + 1 <= state.McStates.Count - 1
                        ? state.McStates[mcStateIndex + 1]
                        : null;

                Models.Device.Config.McState mcStateDeviceConfig = McState.ToDeviceConfig(
                    mcState,
                    config,
                    enableColorCorrection
                );
                if (hardwareLogic)
                {
                    // The msdelay is shifted by one
                    mcStateDeviceConfig.msToEscalation = nextMcState?.msToEscalation ?? 0;
                }

                mcStates.Add(mcStateDeviceConfig);
            }

            return new Models.Device.Config.State(mcStates);
        }
    }
}
