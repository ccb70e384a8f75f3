/*
 * Fills a templated button with one pin combination. It shows an image for each pin that is set,
 * the combination's label, and one of two background images depending on whether the combination
 * is active. The template parts are looked up by name after the template is applied, and callers
 * attach click handlers through OnClick.
 */
using System.Linq;
using IxviDor.Products.Mc55Touch.Models.Configurator.Config;

namespace IxviDor.Products.Mc55Touch.Views.Sections.Configurator;

public partial class StateConfigSelectorButton
{
    public StateConfigSelectorButton()
    {
        InitializeComponent();
    }

    public void SetContentFrom(PinCombinationDescription pinCombinationDescription, bool isActive)
    {
        // The template is applied first so that FindName can return its named parts.
        Button.ApplyTemplate();
        var template = Button.Template;
        // Each element of the combination becomes a string, and the list must have at least three
        // entries. The order is reversed: element 0 controls Pin3 and element 2 controls Pin1, so
        // "011" shows Pin1 and Pin2 but not Pin3. Pin images are collapsed when off, while the two
        // background images swap between Hidden and Visible.
        var combinationList = pinCombinationDescription.Combination.Select(c => c.ToString()).ToArray();
        ((System.Windows.Controls.Image)template.FindName("Pin1Active", Button)).Visibility = combinationList[2].Equals("1") ? System.Windows.Visibility.Visible : System.Windows.Visibility.Collapsed;
        ((System.Windows.Controls.Image)template.FindName("Pin2Active", Button)).Visibility = combinationList[1].Equals("1") ? System.Windows.Visibility.Visible : System.Windows.Visibility.Collapsed;
        ((System.Windows.Controls.Image)template.FindName("Pin3Active", Button)).Visibility = combinationList[0].Equals("1") ? System.Windows.Visibility.Visible : System.Windows.Visibility.Collapsed;
        ((System.Windows.Controls.Image)template.FindName("Image", Button)).Visibility = isActive ? System.Windows.Visibility.Hidden : System.Windows.Visibility.Visible;
        ((System.Windows.Controls.Image)template.FindName("ImageActive", Button)).Visibility = isActive ? System.Windows.Visibility.Visible : System.Windows.Visibility.Hidden;
        ((System.Windows.Controls.TextBlock)template.FindName("Label", Button)).Text = pinCombinationDescription.GetLabel();
    }

    public void OnClick(System.Windows.RoutedEventHandler handler)
    {
        Button.Click += handler;
    }
}
