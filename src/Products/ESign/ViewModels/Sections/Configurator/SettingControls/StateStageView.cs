/*
 * Reuses the stage view for a single state by supplying that state's stages as its items; the view
 * passed in goes to the base class unchanged.
 */
using IxviDor.Products.ESign.Models.Configurator.Config;
using System.Windows.Controls;
using System.Collections.Generic;
using System.Linq;
using Grid = System.Windows.Controls.Grid;
using Button = System.Windows.Controls.Button;
using IxviDor.Products.ESign.Models.Configurator.Config.Generators;
using IxviDor.Main.Models;

namespace IxviDor.Products.ESign.ViewModels.Sections.Configurator.SettingControls
{
    public class StateStageView : ConfigStageView
    {
        private State state;
        public StateStageView(Models.Configurator.Config.Config config, State state, ContentControl targetControl, ViewInterface view) : base(config, targetControl, view)
        {
            this.state = state;
        }

        protected override List<GridItemInterface> GetItems()
        {
            // A fresh list is built on each call, so edits to it do not reach the state.
            return state.GetStages().ToList<GridItemInterface>();
        }
    }
}
