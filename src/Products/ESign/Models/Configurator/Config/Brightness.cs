using System.Collections.Generic;
using IxviDor.Properties;

namespace IxviDor.Products.ESign.Models.Configurator.Config
{
    public class Brightness
    {
        /// <summary>
        /// Levels and labels are parallel lists, so an entry at the same index belongs together.
        /// </summary>
        public static List<int> GetLevels()
        {
            return new List<int> { 25, 50, 75, 100 };
        }

        public static string GetLabelFromLevel(int level)
        {
            // A level not in the list gives index -1, and the label lookup then throws.
            return GetLabels()[GetLevels().IndexOf(level)];
        }

        public static List<string> GetLabels()
        {
            return new List<string> {
                Resources.Brightness_Minimum,
                Resources.Brightness_Low,
                Resources.Brightness_High,
                Resources.Brightness_Maximum
            };
        }

        /// <summary>
        /// Maps an old level onto the four levels in steps of 20. Values from 81 to 100 give 100,
        /// 61 to 80 give 75, 41 to 60 give 50 and 40 or below give 25. Anything above 100 gives 100.
        /// </summary>
        public static int GetMigratedLevel(double oldLevel)
        {
            int index = (int)((100 - oldLevel) / 20);
            if (index < 0)
            {
                index = 0;
            }
            if (index >= GetLevels().Count)
            {
                return GetLevels()[0];
            }
            return GetLevels()[GetLevels().Count - 1 - index];
        }
    }
}
