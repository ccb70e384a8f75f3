/*
 * Owns the simulator's mute button. The constructor loads the volume icons from application
 * resources. Build creates the button, which starts with the muted icon, and hands it to the
 * supplied callback for placement. Each click flips the mute flag, swaps the icon and sets the
 * simulator's IsMuted. Toggle shows or collapses the button and depends on Build having run first.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using IxviDor.Main.Views.Items;
using IxviDor.Products.ESign.Views.Items;
using Button = IxviDor.Main.Views.Items.Button;

namespace IxviDor.Products.ESign.ViewModels.Sections.Configurator;

public class SimulatorSoundControl
{
    private readonly Image _volumeMuteImage;
    private readonly Image _volumeImage;
    private readonly Action<Button> _onBuildSimulationMuteButton;
    private readonly Simulator _simulator;

    private Button _simulationMuteButton;
    /// <summary>
    /// Starts true, so the button first shows the muted icon and the first click sets IsMuted to
    /// false.
    /// </summary>
    private bool _shouldMuteSimulator = true;

    public SimulatorSoundControl(Action<Button> onBuildSimulationMuteButton, Simulator simulator)
    {
        _simulator = simulator;
        _onBuildSimulationMuteButton = onBuildSimulationMuteButton;

        _volumeImage = new Image();
        // Icons are looked up by key through Application.Current.FindResource, which throws when a
        // key is missing, so construction needs a running application with these resources.
        _volumeImage.Source = (ImageSource) Application.Current.FindResource("IconVolume");
        _volumeImage.HorizontalAlignment = HorizontalAlignment.Center;
        _volumeImage.Width = 20;
        _volumeImage.Height = 20;

        Image volumeActiveImage = new Image()
        {
            Source = (ImageSource) Application.Current.FindResource("IconVolumeActive"),
        };
        volumeActiveImage.HorizontalAlignment = HorizontalAlignment.Center;
        volumeActiveImage.Width = 20;
        volumeActiveImage.Height = 20;

        _volumeMuteImage = new Image();
        _volumeMuteImage.Source = (ImageSource) Application.Current.FindResource("IconVolumeMute");
        _volumeMuteImage.HorizontalAlignment = HorizontalAlignment.Center;
        _volumeMuteImage.Width = 20;
        _volumeMuteImage.Height = 20;

        Image volumeMuteActiveImage = new Image()
        {
            Source = (ImageSource) Application.Current.FindResource("IconVolumeMuteActive"),
        };
        volumeMuteActiveImage.HorizontalAlignment = HorizontalAlignment.Center;
        volumeMuteActiveImage.Width = 20;
        volumeMuteActiveImage.Height = 20;
    }

    public void Build()
    {
        // Each Build call replaces the stored button, so Toggle and the click handler act only on
        // the most recently built one.
        _simulationMuteButton = new Button();
        _simulationMuteButton.SetContent(_volumeMuteImage);
        _simulationMuteButton.HorizontalAlignment = HorizontalAlignment.Stretch;
        _simulationMuteButton.OnClick((o, args) =>
        {
            _shouldMuteSimulator = !_shouldMuteSimulator;
            _simulationMuteButton.SetContent(_shouldMuteSimulator ? _volumeMuteImage : _volumeImage);
            _simulator.IsMuted = _shouldMuteSimulator;
        });
        _simulationMuteButton.Margin = new Thickness(0, 0, 0, 10);

        _onBuildSimulationMuteButton.Invoke(_simulationMuteButton);
    }

    public void Toggle(bool visible)
    {
        // Uses Collapsed rather than Hidden, so the hidden button takes no layout space.
        _simulationMuteButton.Visibility = visible ? Visibility.Visible : Visibility.Collapsed;
    }
}
