using System.Runtime.CompilerServices;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Json;
using IxviDor.Main.Models.Utilities;
using IxviDor.Products.ESign.Models.Device.Config;
using Color = IxviDor.Main.Models.Configurator.Config.Color;

namespace IxviDor.Products.ESign.Models.Configurator.Config
{
    /// <summary>
    /// Represents an event that should occur, when a pin was set.
    /// This may contain how long it should take to occur
    /// as well as color changes and blurances and tone sets
    /// </summary>
    [DataContract]
    public class Stage : ConfigItemInterface, IxviDor.Main.Models.GridItemInterface, SoundParentInterface
    {
        /// <summary>
        /// The serializer does not run field initializers on deserialization. A member missing from
        /// the JSON therefore stays at its type default: null color, brightness 0.0 and Span 0.
        /// </summary>
        [DataMember]
        private Color color = Color.GetDefaultYellowOrange();
        /// <summary>
        /// No range check is made here or in SetBrightness, so any double is stored.
        /// </summary>
        [DataMember]
        private double brightness = 100.0;

        [field: DataMember]
        public PinCombination? PinCombination { get; set; }

        [field: DataMember]
        public LightEffectEnum LightEffectEnum { get; set; } = LightEffectEnum.CONTINUOUS;

        /// <summary>
        /// A default sound is referenced by ident only, while CustomSound holds the full object.
        /// </summary>
        [field: DataMember]
        public string? SoundIdent { get; set; }

        [field: DataMember]
        public SoundLoudnessEnum SoundLoudnessEnum { get; set; }

        [field: DataMember]
        public SoundLengthEnum SoundLengthEnum { get; set; }


        [field: DataMember]
        public Sound? CustomSound { get; set; }

        /// <summary>
        /// Span contains information about how many fields on the matrix are used
        /// Typically thats 1 field horizontal but 2 fields vertical
        /// </summary>
        [field: DataMember]
        public int Span { get; set; } = 1;

        public Stage(PinCombination? pinCombination)
        {
            PinCombination = pinCombination;
        }

        public Color GetColor()
        {
            return color;
        }

        public double GetBrightness()
        {
            return brightness;
        }

        public void SetBrightness(double brightness)
        {
            this.brightness = brightness;
        }

        #region Static

        /// <summary>
        /// Returns a reference independent copy
        /// </summary>
        /// <returns>Another Stage</returns>
        /// <exception cref="System.Exception">Not able to do it</exception>
        public Stage Duplicate()
        {
            // Copying goes through Stringify and Parse, so the result shares no references with
            // this instance, including CustomSound and PinCombination. Only members marked
            // DataMember are carried over.
            var duplicate = Parse(Stringify());
            if (duplicate == this) {
                throw new System.Exception("Not able to duplicate");
            }
            return duplicate;
        }

        public string Stringify()
        {
            // A new serializer is created on every call.
            return JSON.Stringify(new DataContractJsonSerializer(typeof(Stage)), this);
        }

        /// <summary>
        /// Parse String to Stage instance
        /// </summary>
        /// <param name="json"></param>
        /// <returns>The Stage Instance</returns>
        public static Stage Parse(string json)
        {
            return (Stage)JSON.Parse(new DataContractJsonSerializer(typeof(Stage)), json);
        }

        #endregion
    }
}
