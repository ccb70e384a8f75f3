/*
 * Records which of six input pins are on as six booleans, with pin n at index n − 1, and treats
 * that pattern as a 6-bit number. Methods that take a pin use 1-based numbers, and equality goes
 * through GetInteger. GetAll enumerates all 64 patterns in ascending numeric order, which Config
 * uses to find free combinations. Copies are made by a JSON round trip of the serialized list.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Json;
using IxviDor.Main.Models.Utilities;

namespace IxviDor.Products.ESign.Models.Configurator.Config
{
    [DataContract]
    public class PinCombination
    {
        [DataMember]
        private List<bool> state = new List<bool>();

        public PinCombination(bool pin1, bool pin2, bool pin3, bool pin4, bool pin5, bool pin6)
        {
            state.Add(pin1);
            state.Add(pin2);
            state.Add(pin3);
            state.Add(pin4);
            state.Add(pin5);
            state.Add(pin6);
        }

        public static PinCombination CreateFrom(int number)
        {
            // Starts with all pins off and turns on only the given pin; CreateFrom(3) has integer
            // value 4.
            PinCombination pinCombination = new PinCombination(false, false, false, false, false, false);
            pinCombination.SetIsActive(number, true);

            return pinCombination;
        }

        public bool IsActive(int number)
        {
            return state[number - 1];
        }

        public int GetActiveNumber()
        {
            // Counts the inactive pins before the first active one and returns its 1-based number,
            // so off, off, on gives 3. When no pin is on, the loop runs through all six and
            // returns 7.
            int position = 0;
            foreach (bool isActive in state)
            {
                if (isActive)
                {
                    break;
                }
                position++;
            }

            return position + 1;
        }

        public void SetIsActive(int number, bool isActive)
        {
            state[number - 1] = isActive;
        }

        public void Toggle(int number)
        {
            state[number - 1] = !state[number - 1];
        }

        public bool Compare(PinCombination pinCombination)
        {
            // Two combinations are equal when the same pins are on, whatever the instance.
            return GetInteger() == pinCombination.GetInteger();
        }

        /*
         * Calculate the integer value of the PinCombination
         */
        public int GetInteger()
        {
            // Pin 1 is the lowest bit, so pins 1 and 3 on give 1 + 4 = 5, and all six on give 63.
            return PinCombination.GetIntegerFrom(
                state[0],
                state[1],
                state[2],
                state[3],
                state[4],
                state[5]
            );
        }

        /*
         * Returns all pins from the given pinlist which are activated inside the PinCombination instance
         */
        public List<Pin> GetActivePins(List<Pin> pins)
        {
            List<Pin> filteredPins = new List<Pin>();

            foreach (Pin pin in pins)
            {
                // Keeps the order of the given list and looks each pin up by its number, so every
                // pin in the list must be numbered 1 to 6.
                if (this.IsActive(pin.Number))
                {
                    filteredPins.Add(pin);
                }
            }

            return filteredPins;
        }

        /*
         * Calculates the integer value from the 6 given booleans where true equals 1, and false 0
         */
        public static int GetIntegerFrom(
            bool pin1,
            bool pin2,
            bool pin3,
            bool pin4,
            bool pin5,
            bool pin6
        )
        {
            return  (pin1 == true ? 1 : 0) +
                    (pin2 == true ? 1 : 0) * 2  +
                    (pin3 == true ? 1 : 0) * 4  +
                    (pin4 == true ? 1 : 0) * 8  +
                    (pin5 == true ? 1 : 0) * 16 +
                    (pin6 == true ? 1 : 0) * 32;
        }

        public PinCombination Duplicate()
        {
            // The JSON round trip yields a new instance with its own list, so toggling the copy
            // leaves this one unchanged.
            return PinCombination.Parse(this.Stringify());
        }

        /*
         * JSON
         */

        private string Stringify()
        {
            DataContractJsonSerializer serializer = new DataContractJsonSerializer(typeof(PinCombination));

            return JSON.Stringify(serializer, this);
        }

        private static PinCombination Parse(string json)
        {
            DataContractJsonSerializer serializer = new DataContractJsonSerializer(typeof(PinCombination));

            return (PinCombination)JSON.Parse(serializer, json);
        }

        public static List<PinCombination> GetAll() {
            List<PinCombination> pinCombinations = new List<PinCombination>();

            // pin1 is the innermost loop and changes fastest, so entry i has integer value i;
            // entry 5 has pins 1 and 3 on. The list holds 64 combinations, starting with all off.
            for (int pin6 = 0; pin6 < 2; pin6++)
            {
                for (int pin5 = 0; pin5 < 2; pin5++)
                {
                    for (int pin4 = 0; pin4 < 2; pin4++)
                    {
                        for (int pin3 = 0; pin3 < 2; pin3++)
                        {
                            for (int pin2 = 0; pin2 < 2; pin2++)
                            {
                                for (int pin1 = 0; pin1 < 2; pin1++)
                                {
                                    pinCombinations.Add(
                                        new PinCombination(
                                            Convert.ToBoolean(pin1),
                                            Convert.ToBoolean(pin2),
                                            Convert.ToBoolean(pin3),
                                            Convert.ToBoolean(pin4),
                                            Convert.ToBoolean(pin5),
                                            Convert.ToBoolean(pin6)
                                        )
                                    );
                                }
                            }
                        }
                    }
                }
            }

            return pinCombinations;
        }
    }
}
