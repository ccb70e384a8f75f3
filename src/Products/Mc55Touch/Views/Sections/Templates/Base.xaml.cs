/*
 * Lists template previews for the chosen device variant, with a device selector that switches the
 * variant and rebuilds the list. If the constructor receives NONE, the device default variant is
 * used instead. DuplicateStateful copies the variant field, so a duplicate keeps the current
 * selection. Previews are rebuilt on every activation and every selector change, and the old ones
 * are disposed first.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Controls;
using IxviDor.Main.Models.Views;
using IxviDor.Main.Views;
using IxviDor.Products.Mc55Touch.Models.Configurator.Config;
using IxviDor.Products.Mc55Touch.Models.Configurator.Config.Generators;
using IxviDor.Products.Mc55Touch.Views.Sections.Templates;
using IxviDor.Products.Mc55Touch.ViewModels.Sections;
using IxviDor.Properties;

namespace IxviDor.Products.Mc55Touch.Views.Sections.Templates;

public partial class Base : AbstractSection, IDisposable
{
    private DeviceSelector _deviceSelector;
    private DeviceVariantEnum _deviceVariantEnum;
    private bool _isDisposed;

    public Base(DeviceVariantEnum deviceVariantEnum = DeviceVariantEnum.NONE)
    {
        if (deviceVariantEnum == DeviceVariantEnum.NONE)
        {
            deviceVariantEnum = Models.Configurator.Config.Device.DefaultVariant;
        }

        _deviceVariantEnum = deviceVariantEnum;

        InitializeComponent();
        InitSelectors();
    }

    public override AbstractSection DuplicateStateful()
    {
        return new Base(_deviceVariantEnum);
    }

    private void InitSelectors()
    {
        _deviceSelector = new DeviceSelector(_deviceVariantEnum);
        _deviceSelector.View.OnChange((_, _) =>
        {
            // Stores the new variant before rebuilding, because GenerateItems reads this field.
            _deviceVariantEnum = _deviceSelector.GetSelected().Variant;
            RebuildPreviews();
        });
        DeviceSelectorContent.Content = _deviceSelector.View;
    }

    public override void Activate(ViewContext context)
    {
        base.Activate(context);
        context.SectionContext.GetTitle().Content = Properties.Resources.SectionTemplates_Title;

        RebuildPreviews();
    }

    private void RebuildPreviews()
    {
        // Copies the children to a list before clearing the panel, so each old preview can still
        // be disposed after it is removed.
        var cleanupWidgets = PreviewPanel.Children.Cast<System.Windows.UIElement>().ToList();
        PreviewPanel.Children.Clear();
        foreach (var cleanupWidget in cleanupWidgets)
        {
            (cleanupWidget as IDisposable)?.Dispose();
        }

        var generators = GenerateItems();
        foreach (var generator in generators)
        {
            PreviewPanel.Children.Add(new Preview(generator));
        }
    }

    private List<AbstractGenerator> GenerateItems()
    {
        var items = new List<AbstractGenerator>();
        // Only DEFAULT and DEFAULT_WITH_SIREN produce templates, and any other variant gives an
        // empty list and an empty panel. For example, DEFAULT yields four previews, shown in the
        // order they are added.
        if (_deviceVariantEnum == DeviceVariantEnum.DEFAULT)
        {
            items.Add(new TemplateStandardButtonConfiguration());
            items.Add(new TemplateStandardSwitchConfiguration());
            items.Add(new TemplateStandardEscalationConfiguration());
            items.Add(new TemplateStandardIoBlock());
        }

        if (_deviceVariantEnum == DeviceVariantEnum.DEFAULT_WITH_SIREN)
        {
            items.Add(new TemplateSirenButtonConfiguration());
            items.Add(new TemplateSirenSwitchConfiguration());
            items.Add(new TemplateSirenEscalationConfiguration());
            items.Add(new TemplateSirenIoBlock());
        }
        
        return items;
    }

    public void Dispose()
    {
        if (_isDisposed)
        {
            return;
        }

        _isDisposed = true;

        // Only the previews currently in the panel are disposed here, since earlier ones were
        // already disposed by RebuildPreviews.
        foreach (var child in PreviewPanel.Children)
        {
            (child as IDisposable)?.Dispose();
        }
    }
}
