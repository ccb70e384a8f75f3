/*
 * A pin described by number, colour, name and description, with all behaviour inherited from
 * PinDescription.
 */
using System.Runtime.Serialization;

namespace IxviDor.Products.ESign.Models.Configurator.Config
{
    [DataContract]
    public class Pin : PinDescription
    {
        public Pin(int number, string color, string name, string description)
            : base(number, color, name, description)
        {
        }
    }
}
