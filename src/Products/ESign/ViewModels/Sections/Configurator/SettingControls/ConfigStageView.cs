/*
 * Hands each stage's cell to the supplied ViewInterface, which builds it from the config and the
 * stage. The base class receives an empty change action, so changes are never signalled through
 * it.
 */
using System.Windows.Controls;
using IxviDor.Main.Models;
using IxviDor.Products.ESign.Models.Configurator.Config;

namespace IxviDor.Products.ESign.ViewModels.Sections.Configurator.SettingControls
{
    public class ConfigStageView : AbstractSettingControl
    {
        private ViewInterface view;

        public ConfigStageView(IxviDor.Products.ESign.Models.Configurator.Config.Config config, ContentControl targetControl, ViewInterface view) : base(config, targetControl, delegate
        {
        })
        {
            this.view = view;
        }

        protected override ContentControl GetContentControl(GridItemInterface item, Grid grid, int index)
        {
            Stage stage = (Stage)item;
            return view.CreateFrom(Config, stage);
        }
    }
}
