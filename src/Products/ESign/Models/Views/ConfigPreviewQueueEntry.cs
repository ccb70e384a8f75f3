/*
 * Pairs a stages parent with an optional callback that runs after that parent's preview image has
 * been set; Add may replace the callback while the entry waits.
 */
using IxviDor.Products.ESign.Models.Configurator.Config;

namespace IxviDor.Products.ESign.Models.Views
{
    public class ConfigPreviewQueueEntry
    {
        public StagesParentInterface StagesParent { get; set; }
        public System.Action FinishAction { get; set; }

        public ConfigPreviewQueueEntry(StagesParentInterface stagesParent, System.Action finishAction = null)
        {
            StagesParent = stagesParent;
            FinishAction = finishAction;
        }
    }
}
