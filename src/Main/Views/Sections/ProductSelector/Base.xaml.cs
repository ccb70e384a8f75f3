/*
 * Product selection screen with one image button per product. Clicking a button tells the shared
 * Section view model which product becomes active. Activating this section clears any active
 * product first. DuplicateStateful returns a new instance, which builds its buttons again.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using IxviDor.Main.ViewModels;
using IxviDor.Main.Models.Views;
using Section = IxviDor.Main.ViewModels.Section;

namespace IxviDor.Main.Views.Sections.ProductSelector;

public partial class Base : AbstractSection
{
    public Base()
    {
        InitializeComponent();

        var eSignButton = new Items.Button();
        eSignButton.SetContent(new Image
        {
            Source = (ImageSource)Application.Current.FindResource("ProductSelectorESign"),
        });
        // The right and bottom margins space the product buttons apart inside the stack panel.
        eSignButton.Margin = new Thickness(0, 0, 30, 50);
        eSignButton.OnClick((_, _) =>
        {
            // The shared Section singleton holds the active product, so the selection reaches the
            // rest of the app through it.
            Section.GetInstance().SetActiveProduct(Section.PRODUCT_ESIGN);
        });

        ProductLinkStackPanel.Children.Add(eSignButton);

        var mc55TouchProButton = new Items.Button();
        mc55TouchProButton.SetContent(new Image
        {
            Source = (ImageSource)Application.Current.FindResource("ProductSelectorMc55TouchS"),
        });
        mc55TouchProButton.Margin = new Thickness(0, 0, 30, 50);
        mc55TouchProButton.OnClick((_, _) =>
        {
            // The mc55TouchPro button selects PRODUCT_MC55_TOUCH_S and shows the
            // ProductSelectorMc55TouchS image.
            Section.GetInstance().SetActiveProduct(Section.PRODUCT_MC55_TOUCH_S);
        });

        ProductLinkStackPanel.Children.Add(mc55TouchProButton);
    }

    public override void Activate(ViewContext context)
    {
        base.Activate(context);
        // Runs after the base activation has placed the view, and resets the choice so no product
        // stays selected while the selector is visible.
        Section.GetInstance().SetActiveProduct(null);
    }

    public override AbstractSection DuplicateStateful()
    {
        return new Base();
    }
}
