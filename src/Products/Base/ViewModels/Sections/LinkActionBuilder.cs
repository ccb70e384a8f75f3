/*
 * Builds the action behind the open-file links: it shows the signal-file open dialog and, once a
 * file is chosen, reads it and opens the matching configurator section with the loaded
 * configuration. The dialog helper also records the chosen path in the recent files. A file that
 * yields neither configuration only produces an information popup.
 */
using System;
using System.Windows;
using IxviDor.Main.Models.Views;
using IxviDor.Main.ViewModels;
using IxviDor.Main.Views;
using IxviDor.Products.Base.Models.ConfigFile;
using IxviDor.Products.Base.Models.Utilities;
using IxviDor.Properties;
using ESignConfig = IxviDor.Products.ESign.Models.Configurator.Config.Config;
using Mc55TouchConfig = IxviDor.Products.Mc55Touch.Models.Configurator.Config.Config;
using ESignConfigurator = IxviDor.Products.ESign.Views.Sections.Configurator.Configurator;
using Mc55TouchConfigurator = IxviDor.Products.Mc55Touch.Views.Sections.Configurator.Configurator;
using Section = IxviDor.Main.ViewModels.Section;

namespace IxviDor.Products.Base.ViewModels.Sections
{
    public class LinkActionBuilder
    {
        public static Action GetOpenFileDialogAction()
        {
            return delegate
            {
                FileDialog.GetOpenSignalDialog(s =>
                {
                    ConfigFile file = ConfigFile.ReadFrom(s);

                    ESignConfig config = file.GetConfiguratorConfig();
                    Mc55TouchConfig mc55TouchConfig = file.GetConfiguratorMC55TouchProConfig();

                    // If a file yields both configurations, the ESign one is used because it is
                    // checked first.
                    if (config != null)
                    {
                        // The section's content is cast to the ESign configurator, so this section
                        // must host that control; the config is set before the section is
                        // activated.
                        var section = Section.GetInstance().SectionConfigurator;
                        ((ESignConfigurator) section.ContentControl).SetConfig(config);
                        
                        Section.GetInstance().Activate(section);
                        
                    } 
                    else if (mc55TouchConfig != null)
                    {
                        var section = Section.GetInstance().SectionConfiguratorMc55TouchPro;
                        ((Mc55TouchConfigurator) section.ContentControl).SetConfig(mc55TouchConfig);
                        
                        Section.GetInstance().Activate(section);
                    }
                    else
                    {
                        MessagePopup.CreateInformationMessagePopup(Resources.Device_Error_TheFoundConfigurationIsNotEditable).Show();
                    }
                });
            };
        }
    }
}
