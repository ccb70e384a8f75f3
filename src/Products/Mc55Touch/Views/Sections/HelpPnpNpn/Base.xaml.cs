/*
 * Shows a help section with a resource-string title and one link that switches the app back to the
 * configurator section. The link is built once in the constructor. Each activation rewrites the
 * shared section title. Duplicating returns a fresh instance, because the section keeps no state.
 */
using System.Windows;
using System.Windows.Controls;
using IxviDor.Main.Models.Views;
using IxviDor.Main.ViewModels;
using IxviDor.Main.Views;
using IxviDor.Main.Views.Items;
using IxviDor.Properties;
using Section = IxviDor.Main.ViewModels.Section;

namespace IxviDor.Products.Mc55Touch.Views.Sections.HelpPnpNpn;

public partial class Base : AbstractSection
{
    public Base()
    {
        InitializeComponent();
        LinkBackToConfiguration.Content = new LeftIconLink(
            Properties.Resources.LinkBackToConfiguration,
            (System.Windows.Media.ImageSource)Application.Current.FindResource("IconConfigurationActive"),
            BackToConfigurationButton_OnClick
        );
    }

    public override void Activate(ViewContext context)
    {
        base.Activate(context);
        context.SectionContext.GetTitle().Content = Properties.Resources.Resources_SectionHelpPnpNpn_title;
    }

    private void BackToConfigurationButton_OnClick(object sender, RoutedEventArgs args)
    {
        // Looks up the configurator section on the shared Section instance and makes it the active
        // section.
        Section.GetInstance().Activate(Section.GetInstance().SectionConfiguratorMc55TouchPro);
    }

    public override AbstractSection DuplicateStateful()
    {
        return new Base();
    }
}
