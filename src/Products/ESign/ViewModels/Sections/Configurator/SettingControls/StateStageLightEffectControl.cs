/*
 * Reuses the stage light-effect control for a single state, taking its rows from that state's
 * stages instead of from the config.
 */
using IxviDor.Products.ESign.ViewModels.Sections.Configurator.SettingControls;
using IxviDor.Products.ESign.Models.Configurator.Config;
using System;
using System.Windows.Controls;
using System.Collections.Generic;
using System.Linq;
using Grid = System.Windows.Controls.Grid;
using Image = System.Windows.Controls.Image;
using IxviDor.Main.Models;

namespace IxviDor.Products.ESign.ViewModels.Sections.Configurator.SettingControls
{
    public class StateStageLightEffectControl : ConfigStageLightEffectControl
    {
        private State state;
        public StateStageLightEffectControl(Models.Configurator.Config.Config config, State state, ContentControl targetControl, Action onChangeAction) : base(config, targetControl, onChangeAction)
        {
            this.state = state;
        }

        protected override List<GridItemInterface> GetItems()
        {
            // A new list is built on each call, so edits to it do not reach the state.
            return state.GetStages().ToList<GridItemInterface>();
        }
    }
}
