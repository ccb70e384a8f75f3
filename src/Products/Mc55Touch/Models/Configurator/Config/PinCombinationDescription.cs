/*
 * Describes the seven non-zero combinations of three binary pins, each with a 1-based index, a
 * three-character combination string such as "101", a localized label and a description. The list
 * is rebuilt on every GetAll call, and GetFromCombination searches that fresh list.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace IxviDor.Products.Mc55Touch.Models.Configurator.Config
{
    [DataContract]
    public class PinCombinationDescription
    {
        [field: DataMember]
        public int Index { get; }

        [field: DataMember]
        public string Combination { get; }

        [field: DataMember]
        public string Name { get; set; }

        [field: DataMember]
        public string Description { get; set; }

        public PinCombinationDescription(
            int index,
            string combination,
            string name,
            string description
        )
        {
            this.Index = index;
            Name = string.Format(Properties.Resources.PinCombination_Label, Index);
            this.Combination = combination;
            this.Name = name;
            this.Description = description;
        }

        /// <summary>
        /// Falls back to an empty string if Name is null, which can happen when it is deserialized
        /// or assigned null.
        /// </summary>
        public string GetLabel()
        {
            return Name ?? "";
        }

        /// <summary>
        /// Linear search by exact string match on the combination. Any input other than the seven
        /// non-zero strings, such as "000", "1" or null, ends in the exception. The returned object
        /// is a new instance, so editing its Name or Description changes nothing that is stored.
        /// </summary>
        public static PinCombinationDescription GetFromCombination(string combination)
        {
            foreach (PinCombinationDescription pinCombinationDescription in GetAll())
            {
                if (pinCombinationDescription.Combination.Equals(combination))
                {
                    return pinCombinationDescription;
                }
            }

            throw new Exception("PinCombination not found for: " + combination);
        }

        /// <summary>
        /// Three nested loops count x, y and z through 0 and 1 in binary order, skipping 000. This
        /// gives "001" with index 1, "010" with index 2, and so on up to "111" with index 7. The
        /// index counts only added entries, so the skipped 000 does not consume a number.
        /// </summary>
        public static List<PinCombinationDescription> GetAll()
        {
            List<PinCombinationDescription> combinations = [];

            int index = 0;
            for (int x = 0; x < 2; x++)
            {
                for (int y = 0; y < 2; y++)
                {
                    for (int z = 0; z < 2; z++)
                    {
                        if (x == 0 && y == 0 && z == 0)
                            continue;

                        combinations.Add(
                            new PinCombinationDescription(
                                index + 1,
                                string.Format("{0}{1}{2}", x, y, z),
                                string.Format(
                                    Properties.Resources.PinCombination_Label,
                                    index + 1
                                ),
                                ""
                            )
                        );

                        index++;
                    }
                }
            }

            return combinations;
        }
    }
}
