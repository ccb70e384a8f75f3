/*
 * Lets the user pick which of six pins a Simulator should show, based on the pins the Config
 * reports as used. Build places a reset button and this control in the given panel, wires the six
 * pin clicks and draws the first state. Every change goes through Configure. Configure clears
 * unused assignable pins, hides the pins that are not in use and updates the reset button. It then
 * passes the combination to the simulator, or null while no custom choice has been made. The first
 * click switches from the used-pin default to a custom combination, and the reset button switches
 * back.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using IxviDor.Main.Views.Items;
using IxviDor.Products.ESign.Models.Configurator.Config;
using Button = IxviDor.Main.Views.Items.Button;

namespace IxviDor.Products.ESign.Views.Items;

public partial class PinSelector : UserControl
{
    /// <summary>
    /// Null until Build runs. Configure and the click handlers read it without a null check, so
    /// they rely on Build having run first.
    /// </summary>
    private PinCombination? _pinCombination;
    private readonly Config _config;
    private readonly ImageBrush _image;
    private readonly ImageBrush _activeImage;
    private readonly StackPanel _stackPanel;
    /// <summary>
    /// False while the combination is still the used-pin default. Configure hides the reset button
    /// and sends null to the simulator in that state.
    /// </summary>
    private bool _areCustomPinsSet = false;
    private readonly Button _resetButton;
    private readonly Simulator? _simulator;
    
    public PinSelector(StackPanel stackPanel, Simulator? simulator, Config config)
    {
        _simulator = simulator;
        _stackPanel = stackPanel;
        _config = config;
        _image = new ImageBrush();
        _image.ImageSource = (ImageSource)Application.Current.FindResource("SelectPin");
        _activeImage = new ImageBrush();
        _activeImage.ImageSource = (ImageSource)Application.Current.FindResource("SelectPinActive");
        InitializeComponent();
        _resetButton = new Button();
        _resetButton.SetContent(Properties.Resources.Simulator_ResetButton);
        _resetButton.Margin = new Thickness(0, 0, 0, 10);
        // Reset restores the used-pin default and clears the custom flag before Configure, so the
        // button hides itself and the simulator gets null again.
        _resetButton.OnClick((sender, args) =>
        {
            _areCustomPinsSet = false;
            _pinCombination = GetInitialPinCombination();
            Configure();
        });
    }

    public void Build(PinCombination? pinCombination = null)
    {
        // Starts from the used-pin default. A given combination replaces it through Duplicate, so
        // later toggles act on that result.
        _pinCombination = GetInitialPinCombination();
        if (pinCombination != null)
        {
            _pinCombination = pinCombination.Duplicate();
        }
            
        // Each call adds both controls to the panel and attaches another set of click handlers.
        _stackPanel.Children.Add(_resetButton);
        _stackPanel.Children.Add(this);
        Pin1.Click += (sender, args) =>
        {
            _pinCombination.Toggle(1);
            OnCustomPinsSet();
        };
        Pin2.Click += (sender, args) =>
        {
            _pinCombination.Toggle(2);
            OnCustomPinsSet();
        };
        Pin3.Click += (sender, args) =>
        {
            _pinCombination.Toggle(3);
            OnCustomPinsSet();
        };
        Pin4.Click += (sender, args) =>
        {
            _pinCombination.Toggle(4);
            OnCustomPinsSet();
        };
        Pin5.Click += (sender, args) =>
        {
            _pinCombination.Toggle(5);
            OnCustomPinsSet();
        };
        Pin6.Click += (sender, args) =>
        {
            _pinCombination.Toggle(6);
            OnCustomPinsSet();
        };
            
        Configure();
    }

    private void OnCustomPinsSet()
    {
        // On the first click only, every used pin is toggled once more. With pins 1 to 3 in use,
        // the default has 1 to 3 active. A click on pin 2 clears it, and this pass flips 1, 2 and
        // 3, leaving only pin 2 active. Later clicks toggle just the clicked pin.
        if (_areCustomPinsSet == false)
        {
            var usedPins = _config.GetUsedPins();
            foreach (var usedPin in usedPins)
            {
                _pinCombination.Toggle(usedPin.Number);
            }
        }
        _areCustomPinsSet = true;
        Configure();
    }

    private void Configure()
    {
        var usedPins = _config.GetUsedPins();
        // Any pin that is assignable but not in use is forced off at its 1-based position. This
        // keeps the combination from holding a pin that cannot be seen or clicked.
        foreach (var pin in _config.Pins)
        {
            if (usedPins.Contains(pin) == false)
            {
                if (pin.IsAssignable())
                {
                    _pinCombination.SetIsActive(_config.Pins.IndexOf(pin) + 1, false);
                }
            }
        }
        _resetButton.Visibility = _areCustomPinsSet ? Visibility.Visible : Visibility.Collapsed;
        Pin1.Background = _pinCombination.IsActive(1) == false ? _image : _activeImage;
        // Unused pins get opacity 0 and no hit testing, so they are invisible and cannot be
        // clicked, but they keep their place in the layout.
        Pin1.Opacity = usedPins.Contains(_config.Pins[0]) == true ? 1 : 0;
        Pin1.IsHitTestVisible = usedPins.Contains(_config.Pins[0]) == true;
        Pin2.Background = _pinCombination.IsActive(2) == false ? _image : _activeImage;
        Pin2.Opacity = usedPins.Contains(_config.Pins[1]) == true ? 1 : 0;
        Pin2.IsHitTestVisible = usedPins.Contains(_config.Pins[1]) == true;
        Pin3.Background = _pinCombination.IsActive(3) == false ? _image : _activeImage;
        Pin3.Opacity = usedPins.Contains(_config.Pins[2]) == true ? 1 : 0;
        Pin3.IsHitTestVisible = usedPins.Contains(_config.Pins[2]) == true;
        Pin4.Background = _pinCombination.IsActive(4) == false ? _image : _activeImage;
        Pin4.Opacity = usedPins.Contains(_config.Pins[3]) == true ? 1 : 0;
        Pin4.IsHitTestVisible = usedPins.Contains(_config.Pins[3]) == true;
        Pin5.Background = _pinCombination.IsActive(5) == false ? _image : _activeImage;
        Pin5.Opacity = usedPins.Contains(_config.Pins[4]) == true ? 1 : 0;
        Pin5.IsHitTestVisible = usedPins.Contains(_config.Pins[4]) == true;
        Pin6.Background = _pinCombination.IsActive(6) == false ? _image : _activeImage;
        Pin6.Opacity = usedPins.Contains(_config.Pins[5]) == true ? 1 : 0;
        Pin6.IsHitTestVisible = usedPins.Contains(_config.Pins[5]) == true;
        _simulator?.SetConfig(_config, _areCustomPinsSet ? _pinCombination : null);
    }

    /// <summary>
    /// Activates exactly the pins that appear in GetUsedPins. Indexing Pins[0] to Pins[5] needs at
    /// least six entries, or it throws.
    /// </summary>
    private PinCombination GetInitialPinCombination()
    {
        var usedPins = _config.GetUsedPins();
        return new PinCombination(
            usedPins.Contains(_config.Pins[0]),
            usedPins.Contains(_config.Pins[1]),
            usedPins.Contains(_config.Pins[2]),
            usedPins.Contains(_config.Pins[3]),
            usedPins.Contains(_config.Pins[4]),
            usedPins.Contains(_config.Pins[5])
        );
    }
}
