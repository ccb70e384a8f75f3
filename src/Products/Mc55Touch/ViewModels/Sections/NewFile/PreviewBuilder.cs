/*
 * Builds a template preview from a generator. Build fills a title label, a description text and a
 * simulator showing the generator's demo config, then appends a customize link. The demo config
 * and the link are each created lazily on first use and reused afterwards. Clicking the link loads
 * the demo into the Mc55 Touch Pro configurator section and activates that section. Build, the
 * click handler and the lazy link factory all call Throw.ObjectDisposed on _isDisposed first.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using IxviDor.Main.Helper;
using IxviDor.Main.Views.Items;
using IxviDor.Products.Mc55Touch.Models.Configurator.Config.Generators;
using IxviDor.Products.Mc55Touch.Views.Items;
using IxviDor.Products.Mc55Touch.Views.Sections.Configurator;

namespace IxviDor.Products.Mc55Touch.ViewModels.Sections.NewFile;

public class PreviewBuilder : IDisposable
{
    private readonly AbstractGenerator _generator;
    private readonly Lazy<Models.Configurator.Config.Config> _lazyConfig;
    private readonly Lazy<RightIconLink> _lazyCustomizeButton;
    private bool _isDisposed;

    public PreviewBuilder(AbstractGenerator generator)
    {
        _generator = generator;
        _lazyConfig = new Lazy<Models.Configurator.Config.Config>(_generator.GenerateDemo);
        _lazyCustomizeButton = new Lazy<RightIconLink>(CreateCustomizeButton);
    }

    private RightIconLink CreateCustomizeButton()
    {
        Throw.ObjectDisposed(_isDisposed, this);
        
        var useTemplateIconLink = IconLinkFactory.CreateUseTemplateIconLink();
        useTemplateIconLink.Click += CustomizeButton_OnClick;
        useTemplateIconLink.Width = 175d;
        useTemplateIconLink.HorizontalAlignment = HorizontalAlignment.Left;

        return useTemplateIconLink;
    }
    
    private void CustomizeButton_OnClick(object sender, RoutedEventArgs e)
    {
        Throw.ObjectDisposed(_isDisposed, this);
        
        var section = Main.ViewModels.Section.GetInstance().SectionConfiguratorMc55TouchPro;
        ((Views.Sections.Configurator.Configurator) section.ContentControl).SetConfig(_lazyConfig.Value.Duplicate());
        Main.ViewModels.Section.GetInstance().Activate(section);
    }
    
    public void Build(Label label, TextBlock textBlock, ContentControl simulator, StackPanel stackPanelLinks)
    {
        Throw.ObjectDisposed(_isDisposed, this);
        
        label.Content = _generator.GetTitle();
        textBlock.Text = _generator.GetDescription();
        simulator.Content = new Simulator(_lazyConfig.Value);

        stackPanelLinks.Children.Add(_lazyCustomizeButton.Value);
    }

    public void Dispose()
    {
        if (_isDisposed)
        {
            return;
        }

        _isDisposed = true;

        // Checking IsValueCreated avoids creating the button just to unhook it; reading Value here
        // would run CreateCustomizeButton after _isDisposed is already true.
        if (_lazyCustomizeButton.IsValueCreated)
        {
            _lazyCustomizeButton.Value.Click -= CustomizeButton_OnClick;
        }
    }
}
