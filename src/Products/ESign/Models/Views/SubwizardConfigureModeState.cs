/*
 * Keeps one color per stage for the configure-mode dialog. The list grows with copies of a default
 * color and never shrinks, so lowering and then raising the stage count brings back colors already
 * chosen. GetColors tops the list up to AmountOfStages and returns only that many entries.
 * Duplicate copies each color, so editing a duplicate leaves the source untouched.
 */
using System.Collections.Generic;
using IxviDor.Main.Models.Configurator.Config;

namespace IxviDor.Products.ESign.Models.Views
{
    public class SubwizardConfigureModeState : WizardPopupStateInterface
    {
        public int AmountOfStages { get; set; }
        private Color defaultColor;
        private List<Color> colors = new List<Color>();

        public SubwizardConfigureModeState(int amountOfStages, Color defaultColor)
        {
            this.defaultColor = defaultColor;
            AmountOfStages = amountOfStages;
        }

        private void UpdateColors()
        {
            // Starting at colors.Count keeps existing entries. With 5 stored colors and
            // AmountOfStages 3, nothing is added and GetColors returns the first 3.
            for (int i = colors.Count; i < AmountOfStages ; i++)
            {
                colors.Add(defaultColor.Duplicate());
            }
        }

        public List<Color> GetColors()
        {
            UpdateColors();
            // GetRange builds a new list but shares the Color objects, so calling Set on a
            // returned element changes the stored color.
            return colors.GetRange(0, AmountOfStages);
        }

        public SubwizardConfigureModeState Duplicate()
        {
            SubwizardConfigureModeState duplicate = (SubwizardConfigureModeState)MemberwiseClone();
            List<Color> colorDuplicates = new List<Color>();
            foreach (Color color in colors)
            {
                colorDuplicates.Add(color.Duplicate());
            }
            duplicate.colors = colorDuplicates;
            return duplicate;
        }
    }
}
