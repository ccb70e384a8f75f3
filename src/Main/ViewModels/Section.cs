/*
 * Singleton that owns every main-window section, tracks the active one, and maps the chosen
 * product to its sections and icons. Sections and Context are assigned from outside after
 * creation. Context must be set before Activate, which restores the previous section, clears the
 * popup area and activates the new one against it. Choosing a product activates its device section
 * and refreshes all windows. A load indicator appears only if no newer request or hide arrives
 * within 200 ms.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Media;
using IxviDor.Main.Models.Configurator.Config;
using IxviDor.Main.Models.Utilities;
using IxviDor.Main.Models.Views;
using IxviDor.Main.Views;

namespace IxviDor.Main.ViewModels;

using static Application;

internal sealed class Section : IDisposable
{
    /// <summary>
    /// Lazy creates the instance on the first GetInstance call; the private constructor leaves it
    /// as the only one.
    /// </summary>
    private static readonly Lazy<Section> _lazyInstance = new(() => new Section());

    /// <summary>
    /// Keys matched by the switches below. Any other value, null included, makes each product
    /// getter return null.
    /// </summary>
    public const string PRODUCT_ESIGN = "ESIGN";
    public const string PRODUCT_MC55_TOUCH_S = "MC55TOUCH_PRO";

    public string ActiveProduct { get; private set; }

    private CancellationTokenSource _cancellationTokenSource;

    private bool _isDisposed = false;

    public static Section GetInstance()
    {
        return _lazyInstance.Value;
    }

    Section()
    {
    }

    public void SetActiveProduct(string product)
    {
        ActiveProduct = product;

        // With a null product nothing is activated, but the windows are still refreshed.
        if (product != null)
        {
            GetInstance().Activate(GetInstance().GetDeviceSection());
        }

        WindowMain.UpdateContentsInAllWindows();
    }

    public ViewContext Context { get; set; }

    /// <summary>
    /// Several of these have public setters and private getters. Those sections are read only
    /// through GetSections, GetMenuItems or the product getters.
    /// </summary>
    public Models.Views.Section SectionDevice { private get; set; }
    public Models.Views.Section SectionDeviceMc55TouchPro { private get; set; }
    public Models.Views.Section SectionNewFile { private get; set; }
    public Models.Views.Section SectionNewFileMc55TouchPro { private get; set; }
    public Models.Views.Section SectionOpenFile { get; set; }
    public Models.Views.Section SectionConfigurator { get; set; }
    public Models.Views.Section SectionConfiguratorMc55TouchPro { get; set; }
    public Models.Views.Section SectionTemplates { private get; set; }
    public Models.Views.Section SectionTemplatesMc55TouchPro { get; set; }
    public Models.Views.Section SectionLegalNotice { get; set; }
    public Models.Views.Section SectionHelpPnpNpn { get; set; }
    public Models.Views.Section ProductSelector { get; set; }

    /// <summary>
    /// Twelve entries in fixed order; an unassigned section appears as null.
    /// </summary>
    public List<Models.Views.Section> GetSections()
    {
        return new List<Models.Views.Section>
        {
            SectionDevice,
            SectionDeviceMc55TouchPro,
            SectionNewFile,
            SectionNewFileMc55TouchPro,
            SectionOpenFile,
            SectionConfigurator,
            SectionConfiguratorMc55TouchPro,
            SectionTemplates,
            SectionTemplatesMc55TouchPro,
            SectionLegalNotice,
            SectionHelpPnpNpn,
            ProductSelector
        };
    }

    /// <summary>
    /// Templates come before the configurator here, unlike in GetSections. Legal notice, help and
    /// product selector are left out. An unassigned section throws a NullReferenceException when
    /// its Menu is read.
    /// </summary>
    public List<MenuItem> GetMenuItems()
    {
        return new List<MenuItem>
        {
            SectionDevice.Menu,
            SectionDeviceMc55TouchPro.Menu,
            SectionNewFile.Menu,
            SectionNewFileMc55TouchPro.Menu,
            SectionOpenFile.Menu,
            SectionTemplates.Menu,
            SectionTemplatesMc55TouchPro.Menu,
            SectionConfigurator.Menu,
            SectionConfiguratorMc55TouchPro.Menu
        };
    }

    public Models.Views.Section ActiveSection { get; private set; }

    public void Activate(Models.Views.Section section)
    {
        // The previous section is restored before the popup is cleared and the new section is
        // activated. Activating the section that is already active restores and then reactivates
        // it.
        ActiveSection?.Restore(Context);

        RestorePopupContentControl();

        ActiveSection = section;
        section.Activate(Context);
    }

    private void RestorePopupContentControl()
    {
        // Assigning null disposes the current popup content through ViewContext, on the UI thread.
        Current.Dispatcher.Invoke(() => Context.PopupContent = null);
    }

    /// <summary>
    /// A call at 0 ms followed by HideLoadIndicator at 150 ms cancels the delay, so nothing is
    /// shown. Without a hide, the indicator appears at about 200 ms. A second call within 200 ms
    /// cancels the first, so only the latest title can appear.
    /// </summary>
    public void ShowLoadIndicator(string title)
    {
        var old = _cancellationTokenSource;
        _cancellationTokenSource = new CancellationTokenSource();
        // Local copy, so the continuation checks this request's own source, not whichever source
        // is current later.
        var cancellationTokenSource = _cancellationTokenSource;
        old?.Cancel();
        old?.Dispose();

        // A cancelled delay skips the continuation entirely. The flag check on this request's own
        // source covers a cancel that lands after the delay finished but before the UI thread runs it.
        Task.Delay(200, _cancellationTokenSource.Token)
            .ContinueWith(
                _ =>
                {
                    Current.Dispatcher.Invoke(() =>
                    {
                        if (cancellationTokenSource.IsCancellationRequested)
                        {
                            return;
                        }

                        Context.LoadIndicatorContent = new LoadIndicator(title);
                    });
                },
                TaskContinuationOptions.OnlyOnRanToCompletion);
    }

    public void HideLoadIndicator()
    {
        Current.Dispatcher.Invoke(() =>
        {
            // Running on the UI thread orders this after or before the indicator continuation,
            // never alongside it. A continuation that runs afterwards sees the cancel and returns,
            // and clearing the content removes an indicator already shown.
            _cancellationTokenSource?.Cancel();
            Context.LoadIndicatorContent = null;
        });
    }

    /// <summary>
    /// Like the product getters below, this returns null when no product or an unknown product is
    /// active.
    /// </summary>
    public Models.Views.Section GetDeviceSection()
    {
        return ActiveProduct switch
        {
            PRODUCT_ESIGN => SectionDevice,
            PRODUCT_MC55_TOUCH_S => SectionDeviceMc55TouchPro,
            _ => null
        };
    }

    public Models.Views.Section GetNewFileSection()
    {
        return ActiveProduct switch
        {
            PRODUCT_ESIGN => SectionNewFile,
            PRODUCT_MC55_TOUCH_S => SectionTemplatesMc55TouchPro,
            _ => null
        };
    }

    public Models.Views.Section GetTemplatesSection()
    {
        return ActiveProduct switch
        {
            PRODUCT_ESIGN => SectionTemplates,
            PRODUCT_MC55_TOUCH_S => SectionTemplatesMc55TouchPro,
            _ => null
        };
    }

    public Models.Views.Section GetConfiguratorSection()
    {
        return ActiveProduct switch
        {
            PRODUCT_ESIGN => SectionConfigurator,
            PRODUCT_MC55_TOUCH_S => SectionConfiguratorMc55TouchPro,
            _ => null
        };
    }

    /// <summary>
    /// FindResource throws when the icon key is missing.
    /// </summary>
    public ImageSource GetDeviceIcon()
    {
        return ActiveProduct switch
        {
            PRODUCT_ESIGN => (ImageSource) Current.FindResource("IconDevice"),
            PRODUCT_MC55_TOUCH_S => (ImageSource) Current.FindResource("IconDeviceMc55TouchPro"),
            _ => null
        };
    }

    public ImageSource GetDeviceIconActive()
    {
        return ActiveProduct switch
        {
            PRODUCT_ESIGN => (ImageSource) Current.FindResource("IconDeviceActive"),
            PRODUCT_MC55_TOUCH_S => (ImageSource) Current.FindResource("IconDeviceMc55TouchProActive"),
            _ => null
        };
    }

    public ImageSource GetDeviceProductLogo()
    {
        return ActiveProduct switch
        {
            PRODUCT_ESIGN => (ImageSource) Current.FindResource("ProductLogo"),
            PRODUCT_MC55_TOUCH_S => (ImageSource) Current.FindResource("ProductMc55TouchSLogo"),
            _ => null
        };
    }

    /// <summary>
    /// Disposes every section, then the active one, then the context (which disposes the popup
    /// content), and last the load-indicator source. Each field is nulled after disposal, and a
    /// second Dispose returns at once.
    /// </summary>
    public void Dispose()
    {
        if (_isDisposed)
        {
            return;
        }

        _isDisposed = true;

        SectionDevice?.Dispose();
        SectionDevice = null;

        SectionDeviceMc55TouchPro?.Dispose();
        SectionDeviceMc55TouchPro = null;

        SectionNewFile?.Dispose();
        SectionNewFile = null;

        SectionNewFileMc55TouchPro?.Dispose();
        SectionNewFileMc55TouchPro = null;

        SectionOpenFile?.Dispose();
        SectionOpenFile = null;

        SectionConfigurator?.Dispose();
        SectionConfigurator = null;

        SectionConfiguratorMc55TouchPro?.Dispose();
        SectionConfiguratorMc55TouchPro = null;

        SectionTemplates?.Dispose();
        SectionTemplates = null;

        SectionTemplatesMc55TouchPro?.Dispose();
        SectionTemplatesMc55TouchPro = null;

        SectionLegalNotice?.Dispose();
        SectionLegalNotice = null;

        SectionHelpPnpNpn?.Dispose();
        SectionHelpPnpNpn = null;

        ProductSelector?.Dispose();
        ProductSelector = null;

        // When ActiveSection is one of the sections above, its own guard makes this second Dispose
        // return immediately.
        ActiveSection?.Dispose();
        ActiveSection = null;

        Context?.Dispose();
        Context = null;

        // Cancelling stops a pending delay, so a load indicator cannot appear after disposal.
        _cancellationTokenSource?.Cancel();
        _cancellationTokenSource?.Dispose();
    }
}
