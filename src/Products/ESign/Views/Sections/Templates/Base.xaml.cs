/*
 * Shows template previews for a chosen device and mode. The device selector and the mode select
 * both feed _deviceVariantEnum, _deviceColor and _modeEnum. Every change and every activation
 * calls RebuildPreviews. RebuildPreviews disposes the old cards, asks a TemplateGenerator for the
 * configs of the current mode and variant, and adds one Preview card per config. Devices for those
 * configs come from CreateDevice, so they use the variant and color current at rebuild time.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using IxviDor.Main.ViewModels;
using ViewContext = IxviDor.Main.Models.Views.ViewContext;
using DeviceSelector = IxviDor.Products.ESign.ViewModels.Sections.DeviceSelector;
using Resources = IxviDor.Properties.Resources;
using DeviceModel = IxviDor.Products.ESign.Models.Configurator.Config.Device;
using ModeEnum = IxviDor.Products.ESign.Models.Configurator.Config.ModeEnum;
using Mode = IxviDor.Products.ESign.Models.Configurator.Config.Mode;
using DeviceVariantEnum = IxviDor.Products.ESign.Models.Configurator.Config.DeviceVariantEnum;
using ConfigModel = IxviDor.Products.ESign.Models.Configurator.Config.Config;
using TemplateGenerator = IxviDor.Products.ESign.Models.Configurator.Config.Templates.TemplateGenerator;
using SelectViewItem = IxviDor.Main.Models.Views.SelectItem;
using AbstractSection = IxviDor.Main.Views.AbstractSection;
using Select = IxviDor.Main.Views.Items.Form.Select;

namespace IxviDor.Products.ESign.Views.Sections.Templates;

public partial class Base : AbstractSection, IDisposable
{
    private readonly DeviceSelector _deviceSelector;

    private DeviceVariantEnum _deviceVariantEnum;
    private string _deviceColor;

    private ModeEnum _modeEnum;

    private bool _isDisposed;

    /// <summary>
    /// Mode choices in display order; the mode select's selected index is an index into this list.
    /// </summary>
    private readonly List<ModeEnum> _modes;

    private readonly Select _modeSelector;

    public Base(
        DeviceVariantEnum deviceVariantEnum = DeviceVariantEnum.UNDEFINED,
        ModeEnum modeEnum = ModeEnum.AUTOSCALE
    )
    {
        _deviceVariantEnum = deviceVariantEnum;

        // UNDEFINED falls back to the default variant and color. Otherwise _deviceColor stays null
        // until SetDeviceColorAndVariantFromSelectedDevice reads it from the selector.
        if (_deviceVariantEnum == DeviceVariantEnum.UNDEFINED)
        {
            _deviceVariantEnum = DeviceModel.DefaultVariant;
            _deviceColor = DeviceModel.DefaultColor;
        }

        _modeEnum = modeEnum;

        if (_modeEnum == ModeEnum.UNDEFINED)
        {
            _modeEnum = ModeEnum.AUTOSCALE;
        }

        InitializeComponent();

        _deviceSelector = new DeviceSelector(_deviceVariantEnum, null);
        _deviceSelector.View.OnChange(DeviceSelector_OnChange);
        DeviceSelectorContent.Content = _deviceSelector.View;

        _modes =
        [
            ModeEnum.AUTOSCALE,
            ModeEnum.FILLING_LEVEL,
            ModeEnum.SIGNAL_TOWER
        ];

        var modes = _modes
            .Select(m => new SelectViewItem(Mode.GetLabel(m), true))
            .ToList();

        // IndexOf gives -1 for a mode that is not one of the three listed.
        _modeSelector = new Select(modes, _modes.IndexOf(_modeEnum));
        _modeSelector.OnChange(ModeSelector_OnChange);
        ModeSelectorContent.Content = _modeSelector;

        // Overwrites the variant and color with the selector's current device, so the first
        // rebuild matches what the selector shows.
        SetDeviceColorAndVariantFromSelectedDevice();

        RebuildPreviews();
    }

    private void ModeSelector_OnChange(object sender, SelectionChangedEventArgs args)
    {
        _modeEnum = _modes[_modeSelector.GetSelectedIndex()];

        RebuildPreviews();
    }

    private void DeviceSelector_OnChange(object sender, SelectionChangedEventArgs args)
    {
        SetDeviceColorAndVariantFromSelectedDevice();
        RebuildPreviews();
    }

    /// <inheritdoc />
    public override AbstractSection DuplicateStateful()
    {
        // Carries the variant and mode over; the color is not passed and is taken from the new
        // instance's device selector instead.
        return new Base(_deviceVariantEnum, _modeEnum);
    }

    private void SetDeviceColorAndVariantFromSelectedDevice()
    {
        var device = _deviceSelector.GetSelected();

        _deviceVariantEnum = device.Variant;
        _deviceColor = device.GetColor();
    }

    public override void Activate(ViewContext context)
    {
        base.Activate(context);

        ((ContentControl) context.SectionContext.GetTitle()).Content = IxviDor.Properties.Resources.SectionTemplates_Title;
        RebuildPreviews();
    }

    private void RebuildPreviews()
    {
        // Children are copied to a list before Clear so that the removed cards can still be
        // disposed afterwards.
        List<UIElement> previews = PreviewPanel.Children.Cast<UIElement>().ToList();
        PreviewPanel.Children.Clear();

        // Remove resources
        foreach (var preview in previews)
        {
            (preview as IDisposable)?.Dispose();
        }

        foreach (var config in GenerateConfigs())
        {
            PreviewPanel.Children.Add(new Preview(config));
        }
    }

    private List<ConfigModel> GenerateConfigs()
    {
        var generator = new TemplateGenerator(_modeEnum);

        // CreateDevice is passed as a delegate, so the generator builds devices from the fields as
        // they are when it calls it.
        return generator.GenerateConfigs(_deviceVariantEnum, CreateDevice).ToList();
    }

    private DeviceModel CreateDevice()
    {
        return DeviceModel.GetFromVariantAndColor(_deviceVariantEnum, _deviceColor);
    }

    public void Dispose()
    {
        // The flag makes every Dispose call after the first do nothing.
        if (_isDisposed)
        {
            return;
        }

        _isDisposed = true;

        // Only children that implement IDisposable are disposed; the others are skipped.
        foreach (object child in PreviewPanel.Children)
        {
            (child as IDisposable)?.Dispose();
        }
    }
}
