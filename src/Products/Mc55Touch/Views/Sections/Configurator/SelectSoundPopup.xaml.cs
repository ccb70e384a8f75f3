/*
 * Builds a popup for picking a built-in sound, with a play/stop button to preview it on loop.
 * Dropdown index 0 means "no sound". Index i maps to Sound.GetDefaults()[i - 1], and StartPlayer,
 * GetSoundEnum and the initial selection all depend on this offset. Playback state is kept in
 * isSoundPlayerPlaying, which StartPlayer sets. It is cleared only by the PlaybackStopped handler,
 * which also frees that preview's streams. Dispose stops any preview and releases the player, and
 * after that the start and stop calls do nothing.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using NAudio.Wave;
using IxviDor.Main.Extensions;
using IxviDor.Main.Views.Items;
using IxviDor.Products.Base.Models.Utilities;
using IxviDor.Products.Mc55Touch.Models.Configurator.Config;
using IxviDor.Products.Mc55Touch.Models.Device.Config;
using IxviDor.Products.Mc55Touch.Models.Views;
using IxviDor.Products.Mc55Touch.Views.Items;
using Button = IxviDor.Main.Views.Items.Button;
using Image = System.Windows.Controls.Image;
using UserControl = System.Windows.Controls.UserControl;
using SoundSelectItem = IxviDor.Products.Mc55Touch.Models.Views.SoundSelectItem;

namespace IxviDor.Products.Mc55Touch.Views.Sections.Configurator;

public partial class SelectSoundPopup : IDisposable
{
    /// <summary>
    /// Built once on first use and then shared by every popup instance.
    /// </summary>
    private static readonly Lazy<List<SoundSelectItem>> defaultSoundItems = new(CreateDefaultSoundItems);
    private Button saveButton;
    private Image playImage;
    private Image stopImage;
    private Button playButton;
    private readonly WaveOutEvent soundPlayer = new();
    /// <summary>
    /// Replaced on every preview start and disposed in the PlaybackStopped handler.
    /// </summary>
    private Stream? soundStream;
    private WaveStream? waveStream;
    /// <summary>
    /// Cleared in the PlaybackStopped handler on the UI thread, not in StopPlayer, so it stays true
    /// until the player reports that it stopped.
    /// </summary>
    private bool isSoundPlayerPlaying;
    private readonly Sound initialSound;
    private IxviDor.Products.Mc55Touch.Views.Items.SoundSelectItem defaultSoundSelect;
    private bool isDisposed;

    public SelectSoundPopup(Sound initialSound = null)
    {
        this.initialSound = initialSound;
        InitializeComponent();
        InitView();
    }

    private void InitView()
    {
        playImage = new Image
        {
            Source = (System.Windows.Media.ImageSource)System.Windows.Application.Current.FindResource("IconPlayActive"),
            VerticalAlignment = VerticalAlignment.Center,
            HorizontalAlignment = System.Windows.HorizontalAlignment.Center,
            Width = 20,
            Height = 20
        };
        stopImage = new Image
        {
            Source = (System.Windows.Media.ImageSource)System.Windows.Application.Current.FindResource("IconStopActive"),
            VerticalAlignment = VerticalAlignment.Center,
            HorizontalAlignment = System.Windows.HorizontalAlignment.Center,
            Width = 20,
            Height = 20
        };


        // Shifts the default-list index by one for the "no sound" entry: a sound at default index
        // 2 is selected as item 3, and a null sound selects item 0.
        defaultSoundSelect = new IxviDor.Products.Mc55Touch.Views.Items.SoundSelectItem(defaultSoundItems.Value, initialSound == null ? 0 : Sound.GetIndexFromDefault(initialSound) + 1);
        defaultSoundSelect.Margin = new Thickness(0, 0, 0, 20);
        // Placed at position 1 of the stack panel, after the content declared in XAML at position
        // 0.
        ContentStackPanel.Children.Insert(1, defaultSoundSelect);
        defaultSoundSelect.OnChange(DefaultSoundSelect_Change);

        isSoundPlayerPlaying = false;
        playButton = new Button();
        playButton.SetContent(playImage);
        SoundControl.Content = playButton;
        UpdatePlayButton();
        playButton.OnClick(PlayButton_Click);

        saveButton = new Button();
        ControlStackPanel.Children.Add(saveButton);
        saveButton.SetContent(Properties.Resources.SectionConfigurator_SelectSoundPopup_saveButton);
    }

    private void PlayButton_Click(object sender, RoutedEventArgs routedEventArgs)
    {
        if (!isSoundPlayerPlaying)
        {
            StartPlayer();
            return;
        }

        StopPlayer();
    }

    private void DefaultSoundSelect_Change(object sender, System.Windows.Controls.SelectionChangedEventArgs e)
    {
        // Stops a running preview so the next play starts the newly selected sound, then updates
        // whether play is enabled.
        WhenSoundPlayingThenStopPlayer();
        UpdatePlayButton();
    }

    private static List<SoundSelectItem> CreateDefaultSoundItems()
    {
        // The "no sound" item comes first, with no picture or sound, which gives the offset-by-one
        // mapping.
        List<SoundSelectItem> items =
        [
            new(null, Properties.Resources.SectionConfigurator_Sound_NoSound)
        ];

        items.AddRange(Sound.GetDefaults().Select(sound => new SoundSelectItem(sound.Picture, sound.Description, sound)));

        return items;
    }

    public void OnClose()
    {
        WhenSoundPlayingThenStopPlayer();
    }

    public void OnSave(RoutedEventHandler handler)
    {
        saveButton.OnClick(handler);
    }

    private void StartPlayer()
    {
        if (isDisposed)
        {
            return;
        }

        // The selected index is 1 or more here because the play button is disabled at index 0;
        // index 3 plays the default at position 2.
        soundStream = System.Windows.Application.GetResourceStream(Sound.GetDefaults()[defaultSoundSelect.GetSelectedIndex() - 1].Uri).Stream;
        // The looping wrapper keeps the preview playing until StopPlayer or Dispose stops the
        // player.
        waveStream = new LoopedWaveStream(new WaveFileReader(soundStream));
        soundPlayer.Init(waveStream);
        soundPlayer.Volume = 1.0f; // Set volume to the maximum value
        // Set before Play so a click during startup goes to StopPlayer and does not start a second
        // preview.
        isSoundPlayerPlaying = true;
        soundPlayer.Play();
        // Subscribed for each preview; the handler removes itself, so there is only one
        // subscription at a time.
        soundPlayer.PlaybackStopped += SoundPlayer_PlaybackStopped;
        playButton.SetContent(stopImage);
    }

    private void SoundPlayer_PlaybackStopped(object sender, StoppedEventArgs e)
    {
        // PlaybackStopped may be raised off the UI thread, so the button and the flag are updated
        // through the dispatcher.
        playButton.InvokeOnMainThread(() =>
        {
            playButton.SetContent(playImage);
            isSoundPlayerPlaying = false;
        });
        // The handler detaches itself and releases this playback's streams, so neither piles up
        // across previews.
        soundPlayer.PlaybackStopped -= SoundPlayer_PlaybackStopped;
        waveStream?.Dispose();
        soundStream?.Dispose();
    }

    private void StopPlayer()
    {
        if (isDisposed)
        {
            return;
        }

        // Only requests a stop; the icon, the flag and the streams are reset when PlaybackStopped
        // fires.
        soundPlayer.Stop();
    }

    private void UpdatePlayButton()
    {
        // Item 0 ("no sound") has nothing to preview, so any preview is stopped and the button is
        // disabled and dimmed.
        if (defaultSoundSelect.GetSelectedIndex() == 0)
        {
            WhenSoundPlayingThenStopPlayer();
            playButton.IsEnabled = false;
            playButton.Opacity = 0.4;
        }
        else
        {
            playButton.IsEnabled = true;
            playButton.Opacity = 1.0;
        }
    }

    private void WhenSoundPlayingThenStopPlayer()
    {
        if (isSoundPlayerPlaying)
        {
            StopPlayer();
        }
    }

    /// <summary>
    /// Item 0 maps to SoundEnum.OFF, and any other item to its default sound's enum through the
    /// same minus-one offset.
    /// </summary>
    public SoundEnum GetSoundEnum()
    {
        return defaultSoundSelect.GetSelectedIndex() == 0
            ? SoundEnum.OFF
            : Sound.GetDefaults()[defaultSoundSelect.GetSelectedIndex() - 1].SoundEnum;
    }

    public void Dispose()
    {
        WhenSoundPlayingThenStopPlayer();
        soundPlayer?.Dispose();
        // Set after the player is disposed, so later StartPlayer or StopPlayer calls return
        // without touching it.
        isDisposed = true;
    }
}
