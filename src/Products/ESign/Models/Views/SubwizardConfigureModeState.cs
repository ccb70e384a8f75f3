using System.Collections.Generic;
using IxviDor.Main.Models.Configurator.Config;

namespace IxviDor.Products.ESign.Models.Views
{
    public class SubwizardConfigureModeState
    {
        public int AmountOfStages;
        public int MaxAmountOfStages;
        private readonly Color _defaultColor;
        public int ColorMode;

        public SubwizardConfigureModeState(int maxAmountOfStages, Color defaultColor)
        {
            MaxAmountOfStages = maxAmountOfStages;
            _defaultColor = defaultColor;
            // The list is sized to the maximum, so any slider value up to it has a colour entry.
            ClearColors(MaxAmountOfStages);
        }

        public SubwizardConfigureModeState Duplicate()
        {
            // The copy gets its own list, so replacing or clearing entries on one state does not
            // touch the other.
            var newState = (SubwizardConfigureModeState)MemberwiseClone();
            newState._colors = new List<Color>(_colors);
            return newState;
        }

        private List<Color> _colors;

        public List<Color> GetColors()
        {
            return _colors;
        }

        /// <summary>
        /// Each stage gets its own new Color built from the default's components. Set on one stage
        /// then changes neither the default nor other stages.
        /// </summary>
        public void ClearColors(int amountOfStages)
        {
            _colors = new List<Color>();
            for (var i = 0; i < amountOfStages;
                 i++)
                _colors.Add(new Color(_defaultColor.GetRed(),
                    _defaultColor.GetGreen(),
                    _defaultColor.GetBlue()));
        }
    }
}
