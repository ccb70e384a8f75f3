/*
 * Shows six pin checkboxes whose ticks form a PinCombination and keeps two hints current as the
 * ticks change. The constructor copies the given combination into the boxes, runs Update once and
 * then attaches Update to every tick change through OnChange, which other code can also use to
 * watch the boxes. Update rebuilds the combination from the boxes each time it runs. It shows the
 * combination as a hex value and marks all six boxes when the Config lists more than one item for
 * that combination.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Markup;
using IxviDor.Products.ESign.Models.Configurator.Config;

namespace IxviDor.Products.ESign.Views.Items;

public partial class PinMultiSelector : UserControl
{
    /// <summary>
    /// Update reads this to count the items that share the current combination.
    /// </summary>
    private Config _config;

    private readonly bool _showHex;
    
    public PinMultiSelector(Config config, PinCombination pinCombination, bool showHex = false)
    {
        // Both fields are set before InitializeComponent and the first Update, because Update
        // reads them.
        _showHex = showHex;
        _config = config;
        InitializeComponent();
        // These assignments run before any change handler is attached, so they fire no Update; the
        // explicit call below covers the initial state.
        CheckboxPin1.IsChecked = pinCombination.IsActive(1);
        CheckboxPin2.IsChecked = pinCombination.IsActive(2);
        CheckboxPin3.IsChecked = pinCombination.IsActive(3);
        CheckboxPin4.IsChecked = pinCombination.IsActive(4);
        CheckboxPin5.IsChecked = pinCombination.IsActive(5);
        CheckboxPin6.IsChecked = pinCombination.IsActive(6);
        
        Update();
        OnChange((sender, args) => {
            Update();
        });
    }

    public PinCombination GetPinCombination()
    {
        // A box in the indeterminate state (IsChecked null) counts as unticked, so the result
        // always has six plain true or false values.
        return new PinCombination(
            CheckboxPin1.IsChecked ?? false,
            CheckboxPin2.IsChecked ?? false,
            CheckboxPin3.IsChecked ?? false,
            CheckboxPin4.IsChecked ?? false,
            CheckboxPin5.IsChecked ?? false,
            CheckboxPin6.IsChecked ?? false
        );
    }

    /// <summary>
    /// Each handler is attached to both Checked and Unchecked of all six boxes, so it runs on every
    /// tick change in either direction. Handlers are only added, so repeated calls stack up.
    /// </summary>
    public void OnChange(RoutedEventHandler onChangeHandler) {
        CheckboxPin1.Checked += onChangeHandler;
        CheckboxPin1.Unchecked += onChangeHandler;

        CheckboxPin2.Checked += onChangeHandler;
        CheckboxPin2.Unchecked += onChangeHandler;
        
        CheckboxPin3.Checked += onChangeHandler;
        CheckboxPin3.Unchecked += onChangeHandler;
        
        CheckboxPin4.Checked += onChangeHandler;
        CheckboxPin4.Unchecked += onChangeHandler;
        
        CheckboxPin5.Checked += onChangeHandler;
        CheckboxPin5.Unchecked += onChangeHandler;
        
        CheckboxPin6.Checked += onChangeHandler;
        CheckboxPin6.Unchecked += onChangeHandler;
    }

    void Update()
    {
        HexLabel.Visibility = _showHex ? Visibility.Visible : Visibility.Collapsed;
        // GetInteger is printed in uppercase hex with no padding. A value of 26 shows as "0x1A"
        // and 5 as "0x5".
        HexLabel.Content = "0x" + GetPinCombination().GetInteger().ToString("X");
        // More than one item is needed to flag a clash, so a single item using the combination is
        // not marked.
        var takenByOthers = _config.GetItemsFromPinCombination(GetPinCombination()).Count > 1;
        var toolTip = Properties.Resources.SectionConfigurator_PinMultiSelector_WarningPinCombinationisAlreadyUsed;
        // When free, the box is plain white with no tooltip. When taken, it gets a tint with alpha
        // 63 of 255 and the warning tooltip. The same pair is applied to all six boxes.
        CheckboxPin1.Background = takenByOthers == false ? new System.Windows.Media.SolidColorBrush(System.Windows.Media.Color.FromRgb(255, 255, 255)) : new System.Windows.Media.SolidColorBrush(System.Windows.Media.Color.FromArgb(63, 179, 120, 0));
        CheckboxPin1.ToolTip = takenByOthers == false ? null : toolTip;
        CheckboxPin2.Background = takenByOthers == false ? new System.Windows.Media.SolidColorBrush(System.Windows.Media.Color.FromRgb(255, 255, 255)) : new System.Windows.Media.SolidColorBrush(System.Windows.Media.Color.FromArgb(63, 179, 120, 0));
        CheckboxPin2.ToolTip = takenByOthers == false ? null : toolTip;
        CheckboxPin3.Background = takenByOthers == false ? new System.Windows.Media.SolidColorBrush(System.Windows.Media.Color.FromRgb(255, 255, 255)) : new System.Windows.Media.SolidColorBrush(System.Windows.Media.Color.FromArgb(63, 179, 120, 0));
        CheckboxPin3.ToolTip = takenByOthers == false ? null : toolTip;
        CheckboxPin4.Background = takenByOthers == false ? new System.Windows.Media.SolidColorBrush(System.Windows.Media.Color.FromRgb(255, 255, 255)) : new System.Windows.Media.SolidColorBrush(System.Windows.Media.Color.FromArgb(63, 179, 120, 0));
        CheckboxPin4.ToolTip = takenByOthers == false ? null : toolTip;
        CheckboxPin5.Background = takenByOthers == false ? new System.Windows.Media.SolidColorBrush(System.Windows.Media.Color.FromRgb(255, 255, 255)) : new System.Windows.Media.SolidColorBrush(System.Windows.Media.Color.FromArgb(63, 179, 120, 0));
        CheckboxPin5.ToolTip = takenByOthers == false ? null : toolTip;
        CheckboxPin6.Background = takenByOthers == false ? new System.Windows.Media.SolidColorBrush(System.Windows.Media.Color.FromRgb(255, 255, 255)) : new System.Windows.Media.SolidColorBrush(System.Windows.Media.Color.FromArgb(63, 179, 120, 0));
        CheckboxPin6.ToolTip = takenByOthers == false ? null : toolTip;
    }

    /// <summary>
    /// Applies one uniform border width to all six boxes.
    /// </summary>
    public void SetBorderThickness(int thickness)
    {
        CheckboxPin1.BorderThickness = new Thickness(thickness);
        CheckboxPin2.BorderThickness = new Thickness(thickness);
        CheckboxPin3.BorderThickness = new Thickness(thickness);
        CheckboxPin4.BorderThickness = new Thickness(thickness);
        CheckboxPin5.BorderThickness = new Thickness(thickness);
        CheckboxPin6.BorderThickness = new Thickness(thickness);
    }
}
