/*
 * One user-editable entry holding an initial and a pressed State. The isPressed flag selects which
 * of the two is active, and GetLabel numbers the entry by its position in the owning StateConfig.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;
using IxviDor.Main.Models.Configurator.Config;

namespace IxviDor.Products.Mc55Touch.Models.Configurator.Config
{
    [DataContract]
    public class StateInteractive
    {
        /// <summary>
        /// The descriptions that State and StateConfig give the initial and pressed states.
        /// </summary>
        public const string DESCRIPTION_INITIAL = "Initial";

        public const string DESCRIPTION_PRESSED = "Pressed";

        [field: DataMember]
        public string Name { get; set; } = "";

        [field: DataMember]
        public List<State> States { get; set; } = [];

        [DataMember]
        public bool isPressed;

        /// <summary>
        /// Creates exactly two states, with the initial one at index 0 and the pressed one at index
        /// 1. GetActiveState and ResetPressedState rely on this layout, and
        /// StateConfig.FromDeviceConfig clears and refills the list in the same order.
        /// </summary>
        public StateInteractive()
        {
            States.Add(State.CreateDefaultStateInitial());
            States.Add(State.CreateDefaultPressedState());
        }

        /// <summary>
        /// Throws ArgumentOutOfRangeException if isPressed is true and States holds only the
        /// initial state, as after an odd-length device import.
        /// </summary>
        public State GetActiveState()
        {
            return States[isPressed ? 1 : 0];
        }

        /// <summary>
        /// Replaces the pressed state with a fresh default, a single white step, and discards its
        /// steps. This needs at least two entries in States.
        /// </summary>
        public void ResetPressedState()
        {
            States[1] = State.CreateDefaultPressedState();
        }

        public string GetLabel(
            StateConfig stateConfig,
            bool includeName = true,
            bool showStatesCount = false
        )
        {
            // IndexOf returns -1 if this entry is not in the given config, which would label it 0.
            // The first format argument is the 1-based number, optionally followed by the total,
            // for example "2/3" for the second of three entries. The second is ": Name", or empty
            // when the name is blank or includeName is false.
            int stateInteractiveNumber = stateConfig.StatesInteractive.IndexOf(this);

            return string.Format(
                Properties.Resources.SectionConfigurationMC55TouchPro_Button_EditState,
                (stateInteractiveNumber + 1).ToString()
                    + (
                        showStatesCount
                            ? "/" + stateConfig.StatesInteractive.Count.ToString()
                            : ""
                    ),
                Name == "" || (includeName == false) ? "" : string.Format(": {0}", Name)
            );
        }
    }
}
