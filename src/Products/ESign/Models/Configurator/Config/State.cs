using System.Collections.Generic;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Json;
using IxviDor.Main.Models.Configurator.Config;
using IxviDor.Main.Models.Device.Config;
using IxviDor.Main.Models.Utilities;
using Color = IxviDor.Main.Models.Configurator.Config.Color;

namespace IxviDor.Products.ESign.Models.Configurator.Config
{
    /// <summary>
    /// Represents an event that should occur, when a pin was set.
    /// This may contain how long it should take to occur
    /// as well as color changes and blurances and tone sets
    /// </summary>
    [DataContract]
    public class State : ConfigItemInterface, IxviDor.Main.Models.GridItemInterface, StagesParentInterface, SoundParentInterface
    {
        /// <summary>
        /// This may be "Input 1 + Input 3"
        /// </summary>
        [field: DataMember]
        public string Name { get; set; } = Properties.Resources.State_DefaultName;

        #region Config Fields for "State"

        [field: DataMember]
        public string? SoundIdent { get; set; }

        [field: DataMember]
        public SoundLoudnessEnum SoundLoudnessEnum { get; set; }

        [field: DataMember]
        public SoundLengthEnum SoundLengthEnum { get; set; }

        #endregion Config Fields

        /// <summary>
        /// Assigned in the constructor and copied by Duplicate through serialization.
        /// </summary>
        [field: DataMember]
        public PinCombination? PinCombination { get; set; }

        /// <summary>
        /// GetStages returns this list itself, so changes made by callers act on this state
        /// directly. The preview picks them up on the next NeedsUpdate.
        /// </summary>
        [DataMember]
        private List<Stage> stages = new List<Stage>();

        [field: DataMember]
        public Sound? CustomSound { get; set; }

        /// <summary>
        /// Span contains information about how many fields on the matrix are used
        /// Typically thats 1 field horizontal but 3 fields vertical (because of optic effects)
        /// </summary>
        [field: DataMember]
        public int Span { get; set; } = 1;

        /// <summary>
        /// Not a DataMember, so Parse leaves it null. Duplicate sets it again afterwards.
        /// </summary>
        public PreviewImage? PreviewImage { get; set; }


        public State(Config config, PinCombination? pinCombination)
        {
            // The preview uses this state as its stages parent, so its key follows this state's
            // stages.
            PreviewImage = new PreviewImage(config, this);
            PinCombination = pinCombination;
        }

        /// <summary>
        /// Returns the stages of this state
        /// </summary>
        public List<Stage> GetStages()
        {
            return stages;
        }
        /// <summary>
        /// Sum of Span over all stages, e.g. spans 1, 2, 1 give 4. An empty list gives 0.
        /// </summary>
        public int CountStagesSegments()
        {
            var sum = 0;
            foreach (var stage in GetStages()) {
                sum += stage.Span;
            }
            return sum;
        }

        public State Duplicate(Config config)
        {
            // The JSON round trip gives a copy without shared references, but it loses
            // PreviewImage, which is set below.
            var duplicate = Parse(Stringify());
            if (duplicate == this) {
                throw new System.Exception("Not able to duplicate");
            }

            if (PreviewImage != null) {
                duplicate.PreviewImage = PreviewImage.Duplicate();
            }
            else {
                duplicate.PreviewImage = new PreviewImage(config, duplicate);
            }

            // The copy is renamed so that it does not repeat a state name already in config.
            duplicate.Name = DuplicateName(config);

            return duplicate;
        }

        /// <summary>
        /// Tries the name without an index first, then indices 1, 2, 3 and so on until no state has
        /// that exact name. For example, with the plain copy name and index 1 both taken, index 2
        /// is used. Only config.GetStates() is checked.
        /// </summary>
        private string DuplicateName(Config config)
        {
            string newName = string.Format(Properties.Resources.State_NameOnCopyWithoutIndex, Name);
            var exists = config.GetStates().Any(s => s.Name == newName);
            if (!exists) {
                return newName;
            }
            var index = 1;
            while (true) {
                newName = string.Format(Properties.Resources.State_NameOnCopyWithIndex, Name, index);
                exists = config.GetStates().Any(s => s.Name == newName);
                if (!exists) {
                    break;
                }

                index++;
            }
            return newName;
        }

        public string Stringify()
        {
            return JSON.Stringify(new DataContractJsonSerializer(typeof(State)), this);
        }

        /// <summary>
        /// Parse String to State instance
        /// </summary>
        /// <param name="json"></param>
        /// <returns>The State/Message Instance</returns>
        public static State Parse(string json)
        {
            return (State)JSON.Parse(new DataContractJsonSerializer(typeof(State)), json);
        }

        public void SetSoundFrom(SoundParentInterface soundParent)
        {
            // CustomSound is assigned by reference, so both parents then point to the same Sound
            // object.
            SoundIdent = soundParent.SoundIdent;
            this.SoundLoudnessEnum = soundParent.SoundLoudnessEnum;
            SoundLengthEnum = soundParent.SoundLengthEnum;
            CustomSound = soundParent.CustomSound;
        }

        public PinCombination? GetPreviewPinCombination()
        {
            return this.PinCombination;
        }
    }
}
