/*
 * Builds the print pages for a configuration. Outside individual mode it adds a single page built
 * from a PrintConfigStagePage view. In individual mode it adds one PrintStateStagePage per state,
 * in the reverse of the order GetStates returns them.
 */
using System.Linq;
using IxviDor.Main.Models.Configurator.PrintDocument;
using IxviDor.Products.ESign.Models.Configurator.Config;
using IxviDor.Products.ESign.Views.Sections.Configurator;

namespace IxviDor.Products.ESign.Models.Configurator.PrintDocument
{
    public class DocumentPaginator : DocumentPaginatorBase
    {
        private readonly Config.Config _config;

        public DocumentPaginator(Config.Config config)
        {
            _config = config;
        }

        public override void InitializePages()
        {
            if (_config.GetMode() != ModeEnum.INDIVIDUAL)
            {
                _pages.Add(BuildPageFromView(new PrintConfigStagePage(_config)));
                return;
            }

            var states = _config.GetStates().ToList();
            // The reversal works on the new list that ToList creates, so the config's own state
            // order is left untouched.
            states.Reverse();

            foreach (State state in states)
            {
                _pages.Add(BuildPageFromView(new PrintStateStagePage(_config, state)));
            }
        }
    }
}
