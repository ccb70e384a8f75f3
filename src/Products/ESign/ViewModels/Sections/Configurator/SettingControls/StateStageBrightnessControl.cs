/*
 * Reuses the stage brightness control for a single state by overriding the item source, so each
 * row of the control is one of that state's stages.
 */
using IxviDor.Products.ESign.Models.Configurator.Config;
using System.Windows.Controls;
using IxviDor.Products.ESign.ViewModels.Sections.Configurator.SettingControls;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using Grid = System.Windows.Controls.Grid;
using Image = System.Windows.Controls.Image;
using IxviDor.Main.Models;

namespace IxviDor.Products.ESign.ViewModels.Sections.Configurator.SettingControls
{
    public class StateStageBrightnessControl : ConfigStageBrightnessControl
    {
        private State state;
        public StateStageBrightnessControl(Models.Configurator.Config.Config config, State state, ContentControl targetControl, Action onChangeAction) : base(config, targetControl, onChangeAction)
        {
            this.state = state;
        }

        protected override List<GridItemInterface> GetItems()
        {
            // ToList builds a new list on every call, so changes to the returned list do not reach
            // the state's stages.
            return state.GetStages().ToList<GridItemInterface>();
        }
    }
}
