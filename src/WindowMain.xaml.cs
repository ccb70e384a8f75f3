/*
 * Builds the main window's navigation and keeps it in step with the shared Section view-model
 * singleton. The constructor creates a content view and a Section wrapper for each menu entry of
 * the ESign and Mc55Touch products, registers every one on the singleton, and wires each menu
 * button to a static handler that asks the singleton which section to activate. Some sections for
 * different products are built on the same button and icons, so one handler serves both. On load
 * the window connects both device views, refreshes text, icons and menu visibility in every open
 * main window, then shows the product selector.
 */
using System;
using System.Linq;
using System.Windows;
using IxviDor.Main.Models.Utilities;
using IxviDor.Main.Models.Views;
using IxviDor.Main.Extensions;
using DeviceVariant = IxviDor.Products.Mc55Touch.Models.Configurator.Config.DeviceVariantEnum;
using ESignDeviceVariant = IxviDor.Products.ESign.Models.Configurator.Config.DeviceVariantEnum;
using ModeVariant = IxviDor.Products.ESign.Models.Configurator.Config.ModeEnum;

namespace IxviDor
{
    /// <summary>
    /// Interaction logic for WindowMain.xaml
    /// </summary>
    public partial class WindowMain : IDisposable
    {
        /// <summary>
        /// Set on the first Dispose call so later calls return at once.
        /// </summary>
        private bool _isDisposed;

        /// <summary>
        /// Contents kept in fields because Loaded calls ConnectDevice on the two device views and
        /// Dispose releases these views apart from their sections.
        /// </summary>
        private readonly Products.ESign.Views.Sections.Device.Base _eSignDeviceSectionContent;
        private readonly Products.Mc55Touch.Views.Sections.Configurator.Configurator _mc55TouchProConfiguratorSectionContent;
        private readonly Products.Mc55Touch.Views.Sections.Device.Base _mc55TouchProDeviceSectionContent;
        private readonly Products.Mc55Touch.Views.Sections.NewFile.Base _mc55TouchProNewFileSectionContent;
        private readonly Products.Mc55Touch.Views.Sections.Templates.Base _mc55TouchProTemplatesSectionContent;
        private readonly Products.ESign.Views.Sections.Templates.Base _eSignTemplatesSectionContent;
        private readonly Main.Views.Sections.LegalNotice.Base _legalNoticeSectionContent;

        // States for the different menu items
        private readonly Section _eSignDeviceSection;
        private readonly Section _eSignNewFileSection;
        private readonly Section _eSignTemplatesSection;
        private readonly Section _eSignConfiguratorSection;
        private readonly Section _mc55TouchProTemplatesSection;
        private readonly Section _mc55TouchProNewFileSection;
        private readonly Section _mc55TouchProDeviceSection;
        private readonly Section _mc55TouchProConfiguratorSection;
        private readonly Section _openFileSection;
        private readonly Section _legalNoticeSection;
        private readonly Section _helpPnpNpnSection;
        private readonly Section _productSelectorSection;
        /// <summary>
        /// Holds the popup, load-indicator and section title/content controls; the same instance is
        /// handed to the singleton as its Context.
        /// </summary>
        private readonly ViewContext _context;

        public WindowMain()
        {
            // Runs before InitializeComponent, so it happens before any XAML control of this
            // window exists.
            WebView2Helper.HideTemporaryDirectory();
            InitializeComponent();

            // Initialize the reusable elements for all menu items 
            _context = new ViewContext(PopupContentControl, LoadIndicatorContentControl, new SectionContext(SectionTitle, SectionContentControl));
            // Assigned before the runtime check, so the singleton has a context even when the
            // constructor returns early.
            IxviDor.Main.ViewModels.Section.GetInstance().Context = _context;

            // Without the WebView2 runtime the constructor stops here: no section is created, no
            // click handler is attached and Loaded is not hooked, so every section field stays
            // null and Dispose's null-conditional calls skip them.
            if (!WebView2Helper.IsRuntimeAvailable())
            {
                WebView2Helper.ShowErrorMessage();
                return;
            }

            // Initialize ESign menu items
            _eSignDeviceSectionContent = new Products.ESign.Views.Sections.Device.Base();
            // The ESign and Mc55Touch device sections are both built on ButtonMenuDevice with the
            // same images; the single Click handler attached below lets GetDeviceSection choose
            // between them.
            _eSignDeviceSection = new Section(new MenuItem(ButtonMenuDevice, ImageMenuDevice, ImageMenuDeviceActive), _eSignDeviceSectionContent);
            IxviDor.Main.ViewModels.Section.GetInstance().SectionDevice = _eSignDeviceSection;
            
            // Initialize Mc55TouchPro menu items
            _mc55TouchProDeviceSectionContent = new Products.Mc55Touch.Views.Sections.Device.Base();
            _mc55TouchProDeviceSection = new Section(new MenuItem(ButtonMenuDevice, ImageMenuDevice, ImageMenuDeviceActive), _mc55TouchProDeviceSectionContent);
            IxviDor.Main.ViewModels.Section.GetInstance().SectionDeviceMc55TouchPro = _mc55TouchProDeviceSection;
            ButtonMenuDevice.Click += ButtonMenuDevice_OnClick;

            // The content is not stored in a field, so Dispose reaches it only through
            // _eSignNewFileSection.
            var eSignNewFileSectionContent = new Products.ESign.Views.Sections.NewFile.Base();
            _eSignNewFileSection = new Section(new MenuItem(ButtonMenuNew, ImageMenuNew, ImageMenuNewActive), eSignNewFileSectionContent);
            IxviDor.Main.ViewModels.Section.GetInstance().SectionNewFile = _eSignNewFileSection;
            
            _mc55TouchProNewFileSectionContent = new Products.Mc55Touch.Views.Sections.NewFile.Base();
            _mc55TouchProNewFileSection = new Section(new MenuItem(ButtonMenuTemplates, ImageMenuTemplates, ImageMenuTemplatesActive), _mc55TouchProNewFileSectionContent);
            IxviDor.Main.ViewModels.Section.GetInstance().SectionNewFileMc55TouchPro = _mc55TouchProNewFileSection;
            
            ButtonMenuNew.Click += ButtonMenuNew_OnClick;
            
            _openFileSection = new Section(new MenuItem(ButtonMenuOpen, ImageMenuOpen, ImageMenuOpenActive), new Products.Base.Views.Sections.OpenFile.Base());
            IxviDor.Main.ViewModels.Section.GetInstance().SectionOpenFile = _openFileSection;
            ButtonMenuOpen.Click += ButtonMenuOpen_OnClick;

            // Built with the enum's default device variant and AUTOSCALE mode.
            _eSignTemplatesSectionContent = new Products.ESign.Views.Sections.Templates.Base(default(ESignDeviceVariant), ModeVariant.AUTOSCALE);
            _eSignTemplatesSection = new Section(new MenuItem(ButtonMenuTemplates, ImageMenuTemplates, ImageMenuTemplatesActive), _eSignTemplatesSectionContent);
            IxviDor.Main.ViewModels.Section.GetInstance().SectionTemplates = _eSignTemplatesSection;

            _mc55TouchProTemplatesSectionContent = new Products.Mc55Touch.Views.Sections.Templates.Base(DeviceVariant.NONE);
            _mc55TouchProTemplatesSection = new Section(new MenuItem(ButtonMenuNew, ImageMenuNew, ImageMenuNewActive), _mc55TouchProTemplatesSectionContent);
            IxviDor.Main.ViewModels.Section.GetInstance().SectionTemplatesMc55TouchPro = _mc55TouchProTemplatesSection;
            ButtonMenuTemplates.Click += ButtonMenuTemplates_OnClick;

            // Both configurator views are constructed with two null arguments.
            var eSignConfiguratorSectionContent = new Products.ESign.Views.Sections.Configurator.Configurator(null, null);
            _eSignConfiguratorSection = new Section(new MenuItem(ButtonMenuConfigurator, ImageMenuConfigurator, ImageMenuConfiguratorActive), eSignConfiguratorSectionContent);
            IxviDor.Main.ViewModels.Section.GetInstance().SectionConfigurator = _eSignConfiguratorSection;
            
            _mc55TouchProConfiguratorSectionContent = new Products.Mc55Touch.Views.Sections.Configurator.Configurator(null, null);
            _mc55TouchProConfiguratorSection = new Section(new MenuItem(ButtonMenuConfigurator, ImageMenuConfigurator, ImageMenuConfiguratorActive), _mc55TouchProConfiguratorSectionContent);
            IxviDor.Main.ViewModels.Section.GetInstance().SectionConfiguratorMc55TouchPro = _mc55TouchProConfiguratorSection;

            ButtonMenuConfigurator.Click += ButtonMenuConfigurator_OnClick;

            _legalNoticeSectionContent = new Main.Views.Sections.LegalNotice.Base();
            // A null MenuItem gives this section no menu button; it is registered on the singleton
            // as SectionLegalNotice.
            _legalNoticeSection = new Section(null, _legalNoticeSectionContent);
            IxviDor.Main.ViewModels.Section.GetInstance().SectionLegalNotice = _legalNoticeSection;

            // Also has no menu item; it is reached only through SectionHelpPnpNpn.
            _helpPnpNpnSection = new Section(null, new Products.Mc55Touch.Views.Sections.HelpPnpNpn.Base());
            IxviDor.Main.ViewModels.Section.GetInstance().SectionHelpPnpNpn = _helpPnpNpnSection;

            // Reuses the device images, whose Source UpdateContents replaces with the active
            // product's icons.
            _productSelectorSection = new Section
            (
                new MenuItem(ButtonMenuProductSelector, ImageMenuDevice, ImageMenuDeviceActive),
                new Main.Views.Sections.ProductSelector.Base()
            );
            IxviDor.Main.ViewModels.Section.GetInstance().ProductSelector = _productSelectorSection;
            ButtonMenuProductSelector.Click += ButtonMenuProductSelector_OnClick;

            // Hooked last, so the Loaded work only runs for a fully built window.
            Loaded += WindowMain_Loaded;
        }

        /// <summary>
        /// Handlers are static because they touch only the singleton, not this window's fields.
        /// </summary>
        private static void ButtonMenuProductSelector_OnClick(object sender, RoutedEventArgs e)
        {
            IxviDor.Main.ViewModels.Section.GetInstance().Activate(IxviDor.Main.ViewModels.Section.GetInstance().ProductSelector);
        }

        private static void ButtonMenuConfigurator_OnClick(object sender, RoutedEventArgs args)
        {
            // Two configurator sections are registered for this one button; the singleton's
            // GetConfiguratorSection supplies the one to activate.
            IxviDor.Main.ViewModels.Section.GetInstance().Activate(IxviDor.Main.ViewModels.Section.GetInstance().GetConfiguratorSection());
        }

        private static void ButtonMenuTemplates_OnClick(object sender, RoutedEventArgs args)
        {
            IxviDor.Main.ViewModels.Section.GetInstance().Activate(IxviDor.Main.ViewModels.Section.GetInstance().GetTemplatesSection());
        }

        private static void ButtonMenuOpen_OnClick(object sender, RoutedEventArgs args)
        {
            // Only one open-file section exists, so its property is activated directly.
            IxviDor.Main.ViewModels.Section.GetInstance().Activate(IxviDor.Main.ViewModels.Section.GetInstance().SectionOpenFile);
        }

        private static void ButtonMenuNew_OnClick(object sender, RoutedEventArgs args)
        {
            IxviDor.Main.ViewModels.Section.GetInstance().Activate(IxviDor.Main.ViewModels.Section.GetInstance().GetNewFileSection());
        }

        private static void ButtonMenuDevice_OnClick(object sender, RoutedEventArgs args)
        {
            IxviDor.Main.ViewModels.Section.GetInstance().Activate(IxviDor.Main.ViewModels.Section.GetInstance().GetDeviceSection());
        }

        private void WindowMain_Loaded(object sender, RoutedEventArgs e)
        {
            // Both device views are connected regardless of which product is active, before the
            // menus are refreshed and the product selector is shown.
            _eSignDeviceSectionContent.ConnectDevice();
            _mc55TouchProDeviceSectionContent.ConnectDevice();
            UpdateContentsInAllWindows();
            IxviDor.Main.ViewModels.Section.GetInstance().Activate(IxviDor.Main.ViewModels.Section.GetInstance().ProductSelector);
        }
        
        /// <summary>
        /// Rereads the localized title and tooltips, then sets menu visibility, the language
        /// selector, device icons and logo from the singleton's current ActiveProduct.
        /// </summary>
        private void UpdateContents()
        {
            Title = Properties.Resources.WindowMain_Title;
            ButtonMenuDevice.ToolTip = Properties.Resources.WindowMain_Menu_ItemDevice_ToolTip;
            ButtonMenuNew.ToolTip = Properties.Resources.WindowMain_Menu_ItemNew_ToolTip;
            ButtonMenuOpen.ToolTip = Properties.Resources.WindowMain_Menu_ItemOpen_ToolTip;
            ButtonMenuConfigurator.ToolTip = Properties.Resources.WindowMain_Menu_ItemConfigurator_ToolTip;
            ButtonMenuTemplates.ToolTip = Properties.Resources.WindowMain_Menu_ItemTeamplates_ToolTip;
            
            var list = IxviDor.Main.ViewModels.Section.GetInstance().GetMenuItems();
            foreach(var menuItem in list)
            {
                // With no active product every menu item is hidden; with PRODUCT_MC55_TOUCH_S only
                // the item whose button is ButtonMenuTemplates is hidden; for any other product
                // all items are shown.
                if (IxviDor.Main.ViewModels.Section.GetInstance().ActiveProduct == null || 
                    (IxviDor.Main.ViewModels.Section.GetInstance().ActiveProduct == IxviDor.Main.ViewModels.Section.PRODUCT_MC55_TOUCH_S && menuItem.button == ButtonMenuTemplates))
                {
                    menuItem.Hide();
                }
                else
                {
                    menuItem.Show();
                }
            }

            var languageSelector = IxviDor.Main.ViewModels.LanguageSelector.GetInstance().View;
            languageSelector.VerticalAlignment = VerticalAlignment.Center;
            // The language selector view comes from a singleton; Dispose clears this Content
            // again.
            LanguageSelectorContentControl.Content = languageSelector;
            
            // Icons follow the active product, including those the product selector item uses.
            ImageMenuDevice.Source = IxviDor.Main.ViewModels.Section.GetInstance().GetDeviceIcon();
            ImageMenuDeviceActive.Source = IxviDor.Main.ViewModels.Section.GetInstance().GetDeviceIconActive();
            ProductLogo.Source = IxviDor.Main.ViewModels.Section.GetInstance().GetDeviceProductLogo();
            
            // The logo only takes space once a product is active.
            ProductLogo.Visibility = IxviDor.Main.ViewModels.Section.GetInstance().ActiveProduct == null ? Visibility.Collapsed : Visibility.Visible;
        }

        /// <summary>
        /// Static so it can refresh every open WindowMain, not just one; the window list is walked
        /// inside InvokeOnMainThread, and each window's UpdateContents is itself passed through
        /// that window's InvokeOnMainThread.
        /// </summary>
        public static void UpdateContentsInAllWindows()
        {
            Application.Current.InvokeOnMainThread(() =>
            {
                foreach (WindowMain window in Application.Current.Windows.OfType<WindowMain>())
                {
                    window.InvokeOnMainThread(() => { window.UpdateContents();});
                }
            });
        }
        
        /// <summary>
        /// Releases each section, then the contents held in fields, then the context and the
        /// singleton, and finally detaches the language selector; the flag makes repeat calls do
        /// nothing.
        /// </summary>
        public void Dispose()
        {
            if (_isDisposed)
            {
                return;
            }
            
            _isDisposed = true;
            
            _eSignDeviceSection?.Dispose();
            _eSignNewFileSection?.Dispose();
            _eSignTemplatesSection?.Dispose();
            _eSignTemplatesSectionContent?.Dispose();
            _eSignConfiguratorSection?.Dispose();
            
            _mc55TouchProDeviceSection?.Dispose();
            _mc55TouchProDeviceSectionContent?.Dispose();
            _mc55TouchProNewFileSection?.Dispose();
            _mc55TouchProNewFileSectionContent?.Dispose();
            _mc55TouchProTemplatesSection?.Dispose();
            _mc55TouchProTemplatesSectionContent?.Dispose();
            _mc55TouchProConfiguratorSection?.Dispose();
            _mc55TouchProConfiguratorSectionContent?.Dispose();
                
            _openFileSection?.Dispose();
            _legalNoticeSection?.Dispose();
            _legalNoticeSectionContent?.Dispose();
            _helpPnpNpnSection?.Dispose();
            _productSelectorSection?.Dispose();
            
            _context?.Dispose();
            
            // Disposes the shared singleton as well, which every other WindowMain also uses.
            IxviDor.Main.ViewModels.Section.GetInstance()?.Dispose();
            
            LanguageSelectorContentControl.Content = null;
        }
    }
}
