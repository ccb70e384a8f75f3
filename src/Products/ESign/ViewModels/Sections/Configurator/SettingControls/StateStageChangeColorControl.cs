/*
 * Reuses the stage color-change control for a single state by overriding the item source, so each
 * row of the control is one of that state's stages.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Controls;
using IxviDor.Main.Models;
using IxviDor.Main.Models.Views;
using IxviDor.Products.ESign.Models.Configurator.Config;
using IxviDor.Products.ESign.ViewModels.Sections.Configurator.ConfigElementsStrategy;
using IxviDor.Products.ESign.ViewModels.Sections.Configurator.SettingControls;
using Grid = System.Windows.Controls.Grid;
using Color = System.Windows.Media.Color;

namespace IxviDor.Products.ESign.ViewModels.Sections.Configurator.SettingControls
{
    public class StateStageChangeColorControl : ConfigStageChangeColorControl
    {
        /// <summary>
        /// The state whose stages supply the rows; it is set once by the constructor.
        /// </summary>
        private State state;
        public StateStageChangeColorControl(Models.Configurator.Config.Config config, State state, ContentControl targetControl, ViewContext viewContext, Action onChangeAction) : base(config, targetControl, viewContext, onChangeAction) { 
            this.state = state;
            
        }
        protected override List<GridItemInterface> GetItems()
        {
            // ToList builds a new list on every call, so adding to or removing from the returned
            // list leaves the state's stages unchanged.
            return state.GetStages().ToList<GridItemInterface>();
        }
    }
}
