using System;
using System.Windows.Controls;
using IxviDor.Products.Mc55Touch.Models.Configurator.Config;
using IxviDor.Products.Mc55Touch.Views.Items;

namespace IxviDor.Products.Mc55Touch.Models.Views
{
    /// <summary>
    /// Renders the config in a hidden simulator, one render at a time. finishAction runs once the
    /// page has drawn the latest config and no further render is waiting.
    /// </summary>
    public class ConfigPreviewQueue : IDisposable
    {
        private readonly Action _finishAction;
        private readonly Simulator _simulator;
        private Config _config;
        private bool _isRendering;
        private bool _isPending;

        public ConfigPreviewQueue(ContentControl targetControl, Config initialConfig, Action finishAction)
        {
            _finishAction = finishAction;
            _config = initialConfig;
            _simulator = new Simulator(_config);
            targetControl.Content = _simulator;
        }

        /// <summary>
        /// Takes effect with the next Add.
        /// </summary>
        public void SetConfig(Config config)
        {
            _config = config;
        }

        /// <summary>
        /// Requests made while a render runs are merged into one render of the latest config.
        /// </summary>
        public void Add()
        {
            _isPending = true;
            Progress();
        }

        private void Progress()
        {
            if (_isRendering || !_isPending)
            {
                return;
            }

            _isPending = false;
            _isRendering = true;
            // Registered before the config is sent, so the page's next cycle start reports this
            // render. The rest runs after the simulator has walked its cycle-start actions, which
            // must not register new ones meanwhile.
            _simulator.OnNextCycleStart(() => _simulator.Dispatcher.BeginInvoke(() =>
            {
                _isRendering = false;
                if (!_isPending)
                {
                    _finishAction();
                }

                Progress();
            }));
            _simulator.SetConfig(_config);
        }

        public void Dispose()
        {
            _simulator.Dispose();
        }
    }
}
