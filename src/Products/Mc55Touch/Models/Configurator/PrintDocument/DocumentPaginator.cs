/*
 * Builds the print pages for a configurator Config. For each pin combination it groups that
 * combination's interactive states into pages and renders each group through a PrintConfigPage
 * view.
 */
using System.Collections.Generic;
using IxviDor.Main.Models.Configurator.PrintDocument;
using IxviDor.Products.Mc55Touch.Models.Configurator.Config;
using IxviDor.Products.Mc55Touch.Views.Sections.Configurator;
using System.Windows.Controls;

namespace IxviDor.Products.Mc55Touch.Models.Configurator.PrintDocument
{
    public class DocumentPaginator : DocumentPaginatorBase
    {
        private readonly Config.Config _config;

        public DocumentPaginator(Config.Config config)
        {
            _config = config;
        }

        /// <summary>
        /// In BUTTON mode every interactive state gets its own page; in any other mode states are
        /// paired. Five states in another mode give pages with states 1 and 2, 3 and 4, then 5.
        /// Three states in BUTTON mode give three pages, and the check after the loop finds the
        /// list empty.
        /// </summary>
        public override void InitializePages()
        {
            foreach (var pinCombinationDescription in _config.PinCombinationDescriptions)
            {
                var stateConfig = _config.GetStateConfigFromPinCombination(pinCombinationDescription);

                List<StateInteractive> interactiveStates = new List<StateInteractive>();

                foreach (var stateInteractive in stateConfig.StatesInteractive)
                {
                    interactiveStates.Add(stateInteractive);

                    // The Count == 2 test works only because building a page clears the list.
                    if (stateConfig.Mode == StateConfigModeEnum.BUTTON || interactiveStates.Count == 2)
                    {
                        _pages.Add(BuildPageFromPrintConfigPageView(_config, pinCombinationDescription, interactiveStates, stateConfig));
                    }
                }

                // Adds a page for an unpaired last state.
                if (interactiveStates.Count > 0)
                {
                    _pages.Add(BuildPageFromPrintConfigPageView(_config, pinCombinationDescription, interactiveStates, stateConfig));
                }
            }
        }

        private Grid BuildPageFromPrintConfigPageView(Config.Config config, PinCombinationDescription combination,
            List<StateInteractive> interactiveStates, StateConfig stateConfig)
        {
            var result = BuildPageFromView(new PrintConfigPage(config, combination, interactiveStates, stateConfig));
            // Emptying the shared list after the view is built restarts grouping for the next
            // page.
            interactiveStates.Clear();

            return result;
        }
    }
}
