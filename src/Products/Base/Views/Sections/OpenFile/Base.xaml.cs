/*
 * Open-file section of the start view: it offers links to open a signal file or to start a new
 * configuration, and on each activation it rebuilds a preview list of recently used files for the
 * active product. Opening delegates to the shared open-file action, and a new configuration
 * switches to the section returned by GetNewFileSection. Previews are built from the recent-files
 * list in its order, skip files that no longer exist and stop at six.
 */
using System.IO;
using System.Windows;
using System.Windows.Media;
using Microsoft.Win32;
using Newtonsoft.Json;
using IxviDor.Main.Models.Storage;
using IxviDor.Main.Models.Views;
using IxviDor.Main.ViewModels;
using IxviDor.Main.Views;
using IxviDor.Main.Views.Items;
using IxviDor.Products.Base.Models.ConfigFile;
using IxviDor.Products.Base.ViewModels.Sections;
using IxviDor.Products.ESign.Views.Sections.OpenFile;
using IxviDor.Properties;
using Section = IxviDor.Main.ViewModels.Section;

namespace IxviDor.Products.Base.Views.Sections.OpenFile
{
    public partial class Base : AbstractSection
    {
        private readonly LeftIconLink _newConfigurationButton;
        private readonly LeftIconLink _openFileButton;
        
        public Base()
        {
            InitializeComponent();

            _openFileButton = new LeftIconLink(
                Properties.Resources.LinkOpenFile,
                (ImageSource) Application.Current.FindResource("IconOpenFile"));
            _openFileButton.Click += OpenFileButton_OnClick;
            LinkOpenFile.Content = _openFileButton;
          
            _newConfigurationButton = new LeftIconLink(
                Properties.Resources.LinkNewConfiguration,
                (ImageSource) Application.Current.FindResource("IconNewActive"));
            _newConfigurationButton.Click += NewConfigurationButton_OnClick;
            LinkNewConfiguration.Content = _newConfigurationButton;
        }

        private static void OpenFileButton_OnClick(object sender, RoutedEventArgs args)
        {
            LinkActionBuilder.GetOpenFileDialogAction().Invoke();
        }

        private static void NewConfigurationButton_OnClick(object sender, RoutedEventArgs args)
        {
            Section.GetInstance().Activate(Section.GetInstance().GetNewFileSection());
        }

        /// <summary>
        /// No state is carried over; the copy is a freshly built section.
        /// </summary>
        public override AbstractSection DuplicateStateful()
        {
            return new Base();
        }

        public override void Activate(ViewContext context)
        {
            base.Activate(context);

            context.SectionContext.GetTitle().Content = Properties.Resources.SectionOpenFile_Title;

            // A new selector replaces the previous content on every activation, so previews never
            // pile up across visits.
            var selector = new Selector();
            ScrolledContent.Content = selector;

            var recentFiles = RecentFiles.GetInstance().Get();
            foreach (var recentFile in recentFiles)
            {
                // Paths that no longer exist are skipped before any attempt to read them.
                if (!File.Exists(recentFile))
                {
                    continue;
                }

                // Both configurations are read for every file, but only the one matching the
                // active product is used; products other than the two checked below get an empty
                // selector.
                ConfigFile configFile = ConfigFile.ReadFrom(recentFile);

                var eSignConfig = configFile.GetConfiguratorConfig();
                var mc55TouchConfig = configFile.GetConfiguratorMC55TouchProConfig();
                
                if (Section.GetInstance().ActiveProduct == Section.PRODUCT_ESIGN)
                {
                    // ESign entries must also pass IsValid, while MC55 entries only need to be
                    // present.
                    if (eSignConfig != null && eSignConfig.IsValid())
                    {
                        var preview = new Preview(recentFile, eSignConfig);
                        selector.Append(preview);

                        // Returning ends Activate once six previews exist; for example, with eight
                        // usable recent files only the first six appear.
                        if (selector.GetChildrenCount() >= 6)
                        {
                            return;
                        }
                    }
                }
                else if (Section.GetInstance().ActiveProduct == Section.PRODUCT_MC55_TOUCH_S)
                {
                    if (mc55TouchConfig != null)
                    {
                        var preview = new Mc55Touch.Views.Sections.OpenFile.Preview(recentFile, mc55TouchConfig);
                        selector.Append(preview);

                        if (selector.GetChildrenCount() >= 6)
                        {
                            return;
                        }
                    }
                }
            }
        }
    }
}
