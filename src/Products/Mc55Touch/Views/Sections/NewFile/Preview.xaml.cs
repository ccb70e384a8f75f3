/*
 * Fills a preview card for one generator by handing its label, text block, simulator host and link
 * panel to a PreviewBuilder during construction. Disposal releases the builder and, if the
 * simulator host holds disposable content, that content too.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using IxviDor.Main.ViewModels;
using IxviDor.Main.Views.Items;
using IxviDor.Products.Mc55Touch.Models.Configurator.Config;
using IxviDor.Products.Mc55Touch.Models.Configurator.Config.Generators;
using IxviDor.Products.Mc55Touch.ViewModels.DeviceApi;
using IxviDor.Products.Mc55Touch.ViewModels.Sections.NewFile;
using IxviDor.Products.Mc55Touch.Views.Items;
using IxviDor.Products.Mc55Touch.Views.Sections.Configurator;

namespace IxviDor.Products.Mc55Touch.Views.Sections.NewFile;

public partial class Preview : System.IDisposable
{
    private readonly PreviewBuilder _previewBuilder;
    private bool _isDisposed;

    public Preview(AbstractGenerator generator)
    {
        InitializeComponent();

        _previewBuilder = new PreviewBuilder(generator);
        _previewBuilder.Build(Label, TextBlock, Simulator, StackPanelLinks);
    }

    public void Dispose()
    {
        // The guard makes a second Dispose call do nothing.
        if (_isDisposed)
        {
            return;
        }

        _isDisposed = true;
        _previewBuilder?.Dispose();
        (Simulator.Content as IDisposable)?.Dispose();
    }
}
