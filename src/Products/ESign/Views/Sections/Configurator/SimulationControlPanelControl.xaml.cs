/*
 * Control panel beside the simulator. A fixed button opens the pin configuration popup, the bottom
 * panel holds a pin selector rebuilt on Update, and callers can add buttons to the top panel. The
 * config is held in a field that SetConfig can replace, and the popup and pin selector read it
 * when they are opened or rebuilt.
 */
using System.Windows;
using System.Windows.Controls;
using IxviDor.Main.Views.Items;
using IxviDor.Main.Views.Items.Popup;
using IxviDor.Products.ESign.Models.Configurator.Config;
using IxviDor.Products.ESign.Views.Items;
using Button = IxviDor.Main.Views.Items.Button;
using PopupBase = IxviDor.Main.Views.Items.Popup.Base;

namespace IxviDor.Products.ESign.Views.Sections.Configurator;

public partial class SimulationControlPanelControl
{
    private Config _config;
    private readonly Simulator _simulator;
    
    public SimulationControlPanelControl(Config config, Simulator simulator)
    {
        _config = config;
        _simulator = simulator;
        
        InitializeComponent();
        
        var pinConfigButton = new Button();
        pinConfigButton.SetContent(Properties.Resources.SectionConfigurator_PinConfigurationButton);
        pinConfigButton.VerticalAlignment = VerticalAlignment.Center;
        pinConfigButton.HorizontalAlignment = HorizontalAlignment.Stretch;
        pinConfigButton.Margin = new Thickness(0, 0, 0, 0);
        // The handler reads _config when clicked, so after SetConfig the popup edits the new
        // config's pins.
        pinConfigButton.OnClick((_, _) =>
        {
            // Shown by assigning it to the shared section context's PopupContent. Saving inside
            // the pin editor closes it.
            var popup = new PopupBase(600, 430, Properties.Resources.SectionConfigurator_PinConfigurationPopup_Title, Main.ViewModels.Section.GetInstance().Context);

            var configurePinsPopup = new ConfigurePinsPopup(_config.Pins);
            configurePinsPopup.OnSave((_, _) =>
            {
                popup.Close();
            });

            popup.AddContent(configurePinsPopup);
            Main.ViewModels.Section.GetInstance().Context.PopupContent = popup;
        });
        PinPopupButton.Content = pinConfigButton;
    }

    public void Update()
    {
        // Clearing first keeps repeated updates from stacking pin selectors. PinSelector builds
        // into the panel it is given.
        SimulationBottomStackPanel.Children.Clear();
        var pinSelector = new PinSelector(SimulationBottomStackPanel, _simulator, _config);
        pinSelector.Build();

    }

    public void AddButtonToStackPanel(Button button)
    {
        SimulationTopStackPanel.Children.Add(button);
    }

    public void SetConfig(Config config)
    {
        // The bottom panel keeps its old pin selector until Update is called.
        _config = config;
    }
}
