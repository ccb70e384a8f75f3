using System.Runtime.Serialization.Json;
using System.Runtime.Serialization;
using IxviDor.Main.Models.Utilities;
using Color = IxviDor.Main.Models.Configurator.Config.Color;
using IxviDor.Products.ESign.Models.Configurator.Config.Generators;
using IxviDor.Products.ESign.Models.Configurator.Config.Templates;
using System.Windows.Media;
using System.Windows;

namespace IxviDor.Products.ESign.Models.Configurator.Config
{
    /// <summary>
    /// This contains data for each pin of a WPF Connector
    /// There are 8 Pins
    /// </summary>
    [DataContract]
    public abstract class PinDescription
    {
        /// <summary>
        /// The pin ident (1-8) of the plugged connector
        /// </summary>
        [field: DataMember]
        public int Number { get; }
        /// <summary>
        /// Display name of the pin. GetLabel combines it with Number.
        /// </summary>
        [field: DataMember]
        public string Name { get; }
        /// <summary>
        /// Color Ident of the wire of this connector.
        /// </summary>
        [field: DataMember]
        public string Color { get; set; }

        /// <summary>
        /// Description as given by Garnelia. Often German names
        /// </summary>
        [field: DataMember]
        public string Description { get; set; }

        /// <param name="number">The pin ident (1-8) of the plugged connector</param>
        /// <param name="color">Color Ident of the wire of this connector.</param>
        /// <param name="description">Description as given by Garnelia. Often German names</param>
        public PinDescription(int number, string color, string name, string description)
        {
            Number = number;
            Name = name;
            Color = color;
            Description = description;
        }

        /// <summary>
        /// Pins 7 and 8 cannot be assigned
        /// </summary>
        /// <returns>True if the pin can be assigned</returns>
        public bool IsAssignable()
        {
            // Only Number decides this. Pins 7 and 8 give false, and every other value gives true,
            // including numbers outside 1-8.
            switch (Number)
            {
                case 7: return false;
                case 8: return false;
            }
            return true;
        }
        /// <summary>
        /// Number is passed as {0} and Name as {1}, so the Pin_Label resource decides wording and
        /// order. For example, pin 3 named "IN3" fills both placeholders of that resource.
        /// </summary>
        public string GetLabel()
        {
            return string.Format(Properties.Resources.Pin_Label, Number, Name);
        }

    }
}
