/*
 * Shows the new-file section: an open-existing-configuration link and a single preview built from
 * the Empty generator, added to the preview panel once in the constructor. Activation only sets
 * the section title, and disposal passes through to that one preview.
 */
using System;
using System.Windows.Controls;
using IxviDor.Main.Models.Views;
using IxviDor.Main.Views;
using IxviDor.Main.Views.Items;
using IxviDor.Products.Mc55Touch.Models.Configurator.Config.Generators;
using IxviDor.Products.Mc55Touch.Views.Sections.NewFile;
using IxviDor.Properties;

namespace IxviDor.Products.Mc55Touch.Views.Sections.NewFile;

public partial class Base : AbstractSection, IDisposable
{
    private readonly Preview _previewContent;
    private bool _isDisposed;

    public Base()
    {
        InitializeComponent();
        LinkOpenExistingConfiguration.Content = IconLinkFactory.CreateOpenExistingConfigurationIconLink();
        _previewContent = new Preview(new Empty());
        PreviewPanel.Children.Add(_previewContent);
    }

    public override AbstractSection DuplicateStateful()
    {
        return new Base();
    }

    public override void Activate(ViewContext context)
    {
        base.Activate(context);

        context.SectionContext.GetTitle().Content = Properties.Resources.SectionNewFile_Title;
    }

    public void Dispose()
    {
        // Repeated calls return early, so the preview is disposed at most once.
        if (_isDisposed)
        {
            return;
        }

        _isDisposed = true;
        _previewContent?.Dispose();
    }
}
