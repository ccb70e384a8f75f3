/*
 * Base for the new-file previews: fills a title label, a description, a simulator host and a link
 * panel from one generator. The demo config, the simulator showing it and the customize link are
 * each created lazily and at most once. Nothing is generated until first use, and subclasses read
 * the same config instance the simulator displays.
 */
using System;
using System.Windows.Controls;
using IxviDor.Main.Views.Items;
using IxviDor.Products.ESign.Models.Configurator.Config;
using IxviDor.Products.ESign.Models.Configurator.Config.Generators;
using IxviDor.Products.ESign.Views.Items;

namespace IxviDor.Products.ESign.ViewModels.Sections.NewFile
{
    public abstract class AbstractPreviewBuilder
    {
        protected readonly AbstractGenerator _generator;
        protected readonly Lazy<Config> _lazyConfig;
        private readonly Lazy<RightIconLink> _lazyCustomizeLink;
        private bool _isDisposed;
        private readonly Lazy<Simulator> _lazySimulator;
        protected AbstractPreviewBuilder(AbstractGenerator generator)
        {
            _generator = generator;

            // GenerateDemo runs on first access of _lazyConfig, either from Build through the
            // simulator or from a subclass click handler.
            _lazyConfig = new Lazy<Config>(generator.GenerateDemo);
            // Deferring the abstract factory call keeps it out of the base constructor, so it runs
            // only after the derived constructor has finished.
            _lazyCustomizeLink = new Lazy<RightIconLink>(CreateCustomizeLink);
            _lazySimulator = new Lazy<Simulator>(() => new Simulator(_lazyConfig.Value, true, true));
        }

        public void Build(Label label, TextBlock textBlock, ContentControl simulator, StackPanel stackPanelLinks)
        {
            if (_isDisposed)
            {
                throw new ObjectDisposedException(GetType().FullName);
            }

            var customizeLink = _lazyCustomizeLink.Value;

            label.Content = _generator.GetTitle();
            textBlock.Text = _generator.GetDescription();
            simulator.Content = _lazySimulator.Value;
            stackPanelLinks.Children.Add(customizeLink);
        }

        protected abstract RightIconLink CreateCustomizeLink();
        protected abstract void CustomizeLink_Click(object sender, EventArgs e);
    }
}
