/*
 * Builds a popup for choosing a sound: either a built-in default sound with a loudness and a
 * maximum length, or a custom tone described by a tone mode, up to three frequencies, a hold time,
 * a repeat count and pauses. The constructor stores the starting values. InitView then creates
 * every control in code, inserts the controls into panels declared in the markup, and fires the
 * type selector's change handler so the visible controls match the starting tab. Previews of
 * default sounds play through one NAudio WaveOutEvent kept for the popup's lifetime, and they stop
 * on a click, on a length timer, or on any change of selection. The host attaches a save callback
 * through OnSave, which runs only after Validate passes, then reads the result through
 * GetSoundIdent, GetSoundLength, GetSoundLoudness and CreateSound; OnClose stops a running preview
 * and Dispose releases the player.
 */
using NAudio.Wave;
using System;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using IxviDor.Main.Models.Device.Config;
using IxviDor.Main.Models.Views;
using IxviDor.Main.ViewModels;
using IxviDor.Main.Views;
using IxviDor.Main.Views.Items;
using IxviDor.Main.Views.Items.Form;
using IxviDor.Products.Base.Models.Utilities;
using IxviDor.Products.ESign.Models.Configurator.Config;
using IxviDor.Products.ESign.Models.Views;
using IxviDor.Products.ESign.Views.Items;
using Button = IxviDor.Main.Views.Items.Button;
using Slider = IxviDor.Main.Views.Items.Form.Slider;
using PopupBase = IxviDor.Main.Views.Items.Popup.Base;
using Section = IxviDor.Main.ViewModels.Section;

namespace IxviDor.Products.ESign.Views.Sections.Configurator
{
    /// <summary>
    ///     Interaction logic for SelectSoundPopup.xaml
    /// </summary>
    public partial class SelectSoundPopup : UserControl, IDisposable
    {
        /// <summary>
        /// Created at the end of InitView; OnSave attaches its click handler to this button, so
        /// OnSave only works after construction.
        /// </summary>
        private Button _saveButton;
        /// <summary>
        /// One player serves every preview; each StartPlayer call re-initialises it with a fresh
        /// stream.
        /// </summary>
        private readonly WaveOutEvent _soundPlayer = new();
        private Button _playButton;
        /// <summary>
        /// Set true just before Play and cleared only inside the PlaybackStopped handler on the UI
        /// thread, so it stays true for a short moment after Stop is called.
        /// </summary>
        private bool _isSoundPlayerPlaying;
        /// <summary>
        /// Null means no starting sound; otherwise it picks the starting tab, the default list
        /// entry, the tone mode and the prefilled field texts.
        /// </summary>
        private readonly Sound? _initialSound;
        /// <summary>
        /// Start from the constructor arguments and follow the sliders; the getters return them
        /// unchanged.
        /// </summary>
        private SoundLengthEnum _length;
        private SoundLoudnessEnum _loudness;
        private Image _playImage;
        private Image _stopImage;
        private Select _customTypeSelect;
        private LabeledTextBox _frequency1TextBox;
        private LabeledTextBox _frequency2TextBox;
        private LabeledTextBox _frequency3TextBox;
        private LabeledTextBox _holdtimeTextBox;
        private LabeledTextBox _repeatCountTextBox;
        private LabeledTextBox _pauseAfterRepeatTextBox;
        private LabeledTextBox _pauseBetweenCyclesTextBox;
        /// <summary>
        /// Read only to hide the type selector; it does not change which tab is initially selected.
        /// </summary>
        private readonly bool _allowCustomSound;
        /// <summary>
        /// Item 0 is the "no sound" entry, and item i + 1 is Sound.GetDefaults()[i]; every lookup
        /// in this class subtracts or adds that one.
        /// </summary>
        private SoundSelect _defaultSoundSelect;
        private Slider _maxLengthSlider;
        public Select TypeSelect { get; private set; }
        /// <summary>
        /// Lets Dispose run its body only once.
        /// </summary>
        private bool _isDisposed = false;

        /// <summary>
        /// Fields are stored before InitializeComponent and InitView because InitView reads them,
        /// and InitializeComponent must come first because InitView fills panels created by the
        /// markup.
        /// </summary>
        public SelectSoundPopup(SoundLengthEnum length, SoundLoudnessEnum loudness, Sound? initialSound = null, bool allowCustomSound = false)
        {
            _allowCustomSound = allowCustomSound;
            _initialSound = initialSound;
            _length = length;
            _loudness = loudness;
            InitializeComponent();
            InitView();
        }

        private void InitView()
        {
            // TypeSelect
            List<SelectItem> typeSelectItems = new()
            {
                new SelectItem(Properties.Resources.SectionConfigurator_SelectSoundPopup_Type_DefaultSound, true),
                new SelectItem(Properties.Resources.SectionConfigurator_SelectSoundPopup_Type_CustomSound, true)
            };
            // Tab 1 is chosen only when a starting sound exists and GetIndexFromDefault returns -1
            // for it. When _allowCustomSound is false, such a sound still opens on the custom tab,
            // and only the selector itself is hidden.
            TypeSelect = new Select(typeSelectItems, _initialSound == null || Sound.GetIndexFromDefault(_initialSound) != -1 ? 0 : 1)
            {
                Margin = new Thickness(0, 0, 0, 20)
            };
            // Every tab change stops a running preview, then swaps which group of controls is
            // shown. The loudness slider is not toggled here, so it stays visible on both tabs.
            TypeSelect.OnChange((_, _) =>
            {
                StopPlayer();

                if (TypeSelect.GetSelectedIndex() == 0)
                {
                    CustomContentStackPanel.Visibility = Visibility.Collapsed;
                    _defaultSoundSelect.Visibility = Visibility.Visible;
                    MaxLengthLabel.Visibility = Visibility.Visible;
                    _maxLengthSlider.Visibility = Visibility.Visible;
                    _playButton.Visibility = Visibility.Visible;
                    SoundLabel.Visibility = Visibility.Visible;
                    // Re-running the default list's handler recomputes whether the play button is
                    // enabled for the current entry.
                    _defaultSoundSelect.TriggerOnChange();
                    return;
                }

                CustomContentStackPanel.Visibility = Visibility.Visible;
                _defaultSoundSelect.Visibility = Visibility.Collapsed;
                MaxLengthLabel.Visibility = Visibility.Collapsed;
                _maxLengthSlider.Visibility = Visibility.Collapsed;
                _playButton.Visibility = Visibility.Collapsed;
                SoundLabel.Visibility = Visibility.Collapsed;
            });
            // TypeSelect takes position 0, so the fixed insert positions 2, 4 and 6 used later
            // count it together with the children from the markup.
            ContentStackPanel.Children.Insert(0, TypeSelect);
            if (!_allowCustomSound)
            {
                TypeSelect.Visibility = Visibility.Collapsed;
            }

            // Must run before TriggerOnChange below, because the tab handler touches
            // _defaultSoundSelect, _maxLengthSlider and _playButton, which are null until these
            // methods have run.
            InitDefaultControls();
            InitIndividualControls();

            TypeSelect.TriggerOnChange();

            // _saveButton
            _saveButton = new Button();
            ControlStackPanel.Children.Add(_saveButton);
            _saveButton.SetContent(Properties.Resources.SectionConfigurator_SelectSoundPopup_saveButton);
        }

        /// <summary>
        /// Creates the two play-button icons, the default sound list, the play button and the
        /// loudness and length sliders, and inserts them at fixed positions in ContentStackPanel.
        /// </summary>
        private void InitDefaultControls()
        {
            // Images
            _playImage = new Image
            {
                Source = (System.Windows.Media.ImageSource)Application.Current.FindResource("IconPlayActive"),
                VerticalAlignment = VerticalAlignment.Center,
                HorizontalAlignment = HorizontalAlignment.Center,
                Width = 20,
                Height = 20
            };
            // Both icons are created once and swapped in and out as the play button's content,
            // rather than being rebuilt for each preview.
            _stopImage = new Image
            {
                Source = (System.Windows.Media.ImageSource)Application.Current.FindResource("IconStopActive"),
                VerticalAlignment = VerticalAlignment.Center,
                HorizontalAlignment = HorizontalAlignment.Center,
                Width = 20,
                Height = 20
            };

            // _defaultSoundSelect
            List<SoundSelectItem> items = new()
            {
                new SoundSelectItem(null, Properties.Resources.SectionConfigurator_Sound_NoSound, null)
            };
            // Entries are appended after the "no sound" item, which shifts each default's position
            // by one.
            foreach (Sound sound in Sound.GetDefaults())
            {
                items.Add(new SoundSelectItem(sound.GetPicture(), sound.GetDescription(), sound));
            }
            // With a starting sound at default index 2, the list starts at item 3. With no
            // starting sound, it starts at 0. With a sound that is not among the defaults, the
            // result is -1 + 1 = 0, so "no sound" is selected.
            _defaultSoundSelect = new SoundSelect(items, _initialSound == null ? 0 : Sound.GetIndexFromDefault(_initialSound) + 1)
            {
                Margin = new Thickness(0, 0, 0, 20)
            };
            ContentStackPanel.Children.Insert(2, _defaultSoundSelect);

            // Choosing another entry ends any preview, then updates the play button so that "no
            // sound" cannot be played.
            _defaultSoundSelect.OnChange((sender, args) =>
            {
                if (_isSoundPlayerPlaying)
                {
                    this.StopPlayer();
                }
                this.UpdatePlayButton();
            });

            // _playButton
            _isSoundPlayerPlaying = false;
            _playButton = new Button();
            _playButton.SetContent(_playImage);

            // SoundControl als ContentControl verwenden und den Button zuweisen
            SoundControl.Content = _playButton;

            // Called once here so the button starts disabled when "no sound" is preselected; the
            // tab handler later calls it again through TriggerOnChange.
            UpdatePlayButton();
            // One button both starts and stops, depending on the flag at the moment of the click.
            _playButton.OnClick((_, _) =>
            {
                if (!_isSoundPlayerPlaying)
                {
                    this.StartPlayer();
                    return;
                }
                this.StopPlayer();
            });

            // Slider
            Slider loudnessSlider = new(SoundLoudness.GetIds().IndexOf(_loudness), 0, SoundLoudness.GetIds().Count - 1, 1, true, SoundLoudness.GetStrings())
            {
                Margin = new Thickness(0, 0, 0, 20)
            };
            // Slider positions are indexes into SoundLoudness.GetIds(), running from 0 to Count -
            // 1 in steps of 1; moving to position 2, for example, stores GetIds()[2]. A running
            // preview is stopped because volume is applied only when a preview starts.
            loudnessSlider.OnChange((_, args) =>
            {
                if (_isSoundPlayerPlaying)
                {
                    StopPlayer();
                }
                _loudness = SoundLoudness.GetIds()[(int)args.NewValue];
            });
            ContentStackPanel.Children.Insert(4, loudnessSlider);

            // Kept in a field, unlike the loudness slider, so that the tab handler can hide it. A
            // new length only affects the next preview, since the timer is set when the preview
            // starts.
            _maxLengthSlider = new Slider(SoundLength.GetIds().IndexOf(_length), 0, SoundLength.GetIds().Count - 1, 1, true, SoundLength.GetStrings());
            _maxLengthSlider.OnChange((_, args) =>
            {
                if (_isSoundPlayerPlaying)
                {
                    StopPlayer();
                }
                _length = SoundLength.GetIds()[(int)args.NewValue];
            });
            ContentStackPanel.Children.Insert(6, _maxLengthSlider);
        }

        /// <summary>
        /// Builds the tone-mode selector, the three frequency boxes, the help button and the four
        /// timing boxes. It then syncs the visibility of the frequency boxes with the starting tone
        /// mode.
        /// </summary>
        private void InitIndividualControls()
        {
            // _customTypeSelect
            List<SelectItem> items = new();
            foreach (string text in Sound.GetToneModeStrings())
            {
                items.Add(new SelectItem(text, true));
            }
            // The starting mode comes from the initial sound's ToneModeEnum; with no initial
            // sound, the first mode is used.
            _customTypeSelect = new Select(items, _initialSound == null ? 0 : Sound.GetToneModeEnums().IndexOf(_initialSound.ToneModeEnum))
            {
                Margin = new Thickness(0, 0, 0, 20 + 11)
            };
            // The visibility of frequency boxes 2 and 3 is not only cosmetic. Hidden frequency
            // boxes read as 0 and skip their lower-bound check in Validate.
            _customTypeSelect.OnChange((_, _) =>
            {
                ToneModeEnum current = Sound.GetToneModeEnums()[_customTypeSelect.GetSelectedIndex()];
                _frequency2TextBox.Visibility = Sound.IsToneModeUsingFrequency2(current) ? Visibility.Visible : Visibility.Collapsed;
                _frequency3TextBox.Visibility = Sound.IsToneModeUsingFrequency3(current) ? Visibility.Visible : Visibility.Collapsed;
            });
            CustomContentStackPanel1.Children.Add(_customTypeSelect);

            // _frequency1TextBox
            _frequency1TextBox = new LabeledTextBox(Properties.Resources.SectionConfigurator_SelectSoundPopup_LabelFrequency1, _initialSound == null ? "1000" : _initialSound.Frequency1.ToString());
            // With no starting sound, the frequency boxes prefill "1000" and the timing boxes
            // below prefill "0".
            _frequency1TextBox.SetHelpText(Properties.Resources.SectionConfigurator_SelectSoundPopup_HelpTextFrequency1);
            CustomContentStackPanel1.Children.Add(_frequency1TextBox);

            // _frequency2TextBox
            _frequency2TextBox = new LabeledTextBox(Properties.Resources.SectionConfigurator_SelectSoundPopup_LabelFrequency2, _initialSound == null ? "1000" : _initialSound.Frequency2.ToString());
            _frequency2TextBox.SetHelpText(Properties.Resources.SectionConfigurator_SelectSoundPopup_HelpTextFrequency2);
            CustomContentStackPanel1.Children.Add(_frequency2TextBox);

            // _frequency3TextBox
            _frequency3TextBox = new LabeledTextBox(Properties.Resources.SectionConfigurator_SelectSoundPopup_LabelFrequency3, _initialSound == null ? "1000" : _initialSound.Frequency3.ToString());
            _frequency3TextBox.SetHelpText(Properties.Resources.SectionConfigurator_SelectSoundPopup_HelpTextFrequency3);
            CustomContentStackPanel1.Children.Add(_frequency3TextBox);

            // Button
            ButtonSmall button = new()
            {
                HorizontalAlignment = HorizontalAlignment.Left
            };
            button.SetContent(Properties.Resources.SectionConfigurator_SelectSoundPopup_Individual_HelpPopupButtonOpen);
            // Each click builds a new 835 by 430 help popup and hands it to the shared view
            // context through PopupContent.
            button.OnClick((_, _) =>
            {
                ViewContext context = Section.GetInstance().Context;
                PopupBase popup = new(835, 430, Properties.Resources.SectionConfigurator_IndividualSoundHelpPopup_Title, context);
                CustomSoundHelpPopup content = new();
                popup.AddContent(content);
                context.PopupContent = popup;
            });
            button.Margin = new Thickness(0, -6, 0, 5);
            // Inserted at the top of CustomContentStackPanel, above the two sub-panels that hold
            // the fields.
            CustomContentStackPanel.Children.Insert(0, button);

            // _holdtimeTextBox
            _holdtimeTextBox = new LabeledTextBox(Properties.Resources.SectionConfigurator_SelectSoundPopup_LabelHoldtime, _initialSound == null ? "0" : _initialSound.HoldTime.ToString());
            _holdtimeTextBox.SetHelpText(Properties.Resources.SectionConfigurator_SelectSoundPopup_HelpTextHoldtime);
            CustomContentStackPanel2.Children.Add(_holdtimeTextBox);

            // _repeatCountTextBox
            _repeatCountTextBox = new LabeledTextBox(Properties.Resources.SectionConfigurator_SelectSoundPopup_LabelRepeatCount, _initialSound == null ? "0" : _initialSound.RepeatCount.ToString());
            _repeatCountTextBox.SetHelpText(Properties.Resources.SectionConfigurator_SelectSoundPopup_HelpTextRepeatCount);
            CustomContentStackPanel2.Children.Add(_repeatCountTextBox);

            // _pauseAfterRepeatTextBox
            _pauseAfterRepeatTextBox = new LabeledTextBox(Properties.Resources.SectionConfigurator_SelectSoundPopup_LabelPauseAfterRepeat, _initialSound == null ? "0" : _initialSound.AfterRepeatPause.ToString());
            _pauseAfterRepeatTextBox.SetHelpText(Properties.Resources.SectionConfigurator_SelectSoundPopup_HelpTextPauseAfterRepeat);
            CustomContentStackPanel2.Children.Add(_pauseAfterRepeatTextBox);

            // _pauseBetweenCyclesTextBox
            _pauseBetweenCyclesTextBox = new LabeledTextBox(Properties.Resources.SectionConfigurator_SelectSoundPopup_LabelPauseBetweenCycles, _initialSound == null ? "0" : _initialSound.CyclePause.ToString());
            _pauseBetweenCyclesTextBox.SetHelpText(Properties.Resources.SectionConfigurator_SelectSoundPopup_HelpTextPauseBetweenCycles);
            CustomContentStackPanel2.Children.Add(_pauseBetweenCyclesTextBox);

            // Runs only after all three frequency boxes exist, so the handler can set their
            // visibility for the starting mode.
            _customTypeSelect.TriggerOnChange();
        }

        /// <summary>
        /// Lets the host end a preview when the popup closes, so audio does not keep playing after
        /// the popup is gone.
        /// </summary>
        public void OnClose()
        {
            if (_isSoundPlayerPlaying)
            {
                this.StopPlayer();
            }
        }

        /// <summary>
        /// The host's handler runs only after Validate returns true; on failure, Validate has
        /// already shown its error popup.
        /// </summary>
        public void OnSave(RoutedEventHandler handler)
        {
            _saveButton.OnClick((sender, args) =>
            {
                if (!this.Validate())
                {
                    return;
                }
                handler(sender, args);
            });
        }

        /// <summary>
        /// Plays the selected default sound at the chosen loudness. Unless the length is ENDLESS,
        /// it also arms a timer that stops playback after the chosen number of seconds.
        /// </summary>
        private void StartPlayer()
        {
            Stream soundStream;
            WaveStream waveStream;
            // On the custom tab it returns without touching the player or the flag; the play
            // button is hidden on that tab in any case.
            if (TypeSelect.GetSelectedIndex() == 0)
            {
                // The minus one undoes the "no sound" offset. UpdatePlayButton disables the button
                // at item 0, so the index here is at least 0.
                Uri soundUri = Sound.GetDefaults()[_defaultSoundSelect.GetSelectedIndex() - 1].GetUri();
                soundStream = Application.GetResourceStream(soundUri).Stream;
                waveStream = new LoopedWaveStream(new WaveFileReader(soundStream));
                _soundPlayer.Init(waveStream);
            }
            else return;

            // The loudness percentage is scaled to the player's 0 to 1 range; for example, 50
            // becomes 0.5.
            _soundPlayer.Volume = (float)(SoundLoudness.GetPercentage(_loudness) / 100.0);
            _isSoundPlayerPlaying = true;
            _soundPlayer.Play();

            // A new source for each preview ties the timer to this preview only.
            CancellationTokenSource cancellationTokenSource = new CancellationTokenSource();

            // For a 5-second length the delay is 5000 ms. When onStopped cancels the token first,
            // the delay ends as canceled, and OnlyOnRanToCompletion skips the continuation, so an
            // old timer cannot stop a later preview.
            if (_length != SoundLengthEnum.ENDLESS)
                Task.Delay(SoundLength.GetSeconds(_length) * 1000, cancellationTokenSource.Token).ContinueWith(task =>
                {
                    // The continuation runs on a pool thread. Stop is sent to the UI thread and
                    // raises PlaybackStopped, which runs the cleanup in onStopped.
                    Application.Current.Dispatcher.Invoke(() =>
                    {
                        _soundPlayer.Stop();
                    });
                }, TaskContinuationOptions.OnlyOnRanToCompletion);


            // Raised both by StopPlayer and by the length timer. It cancels the pending timer,
            // restores the play icon and clears the flag on the UI thread, then detaches itself
            // and releases this preview's streams, so neither piles up across previews.
            EventHandler<StoppedEventArgs>? onStopped = null;
            onStopped = (sender, args) =>
            {
                Application.Current.Dispatcher.Invoke(() =>
                {
                    cancellationTokenSource.Cancel();
                    _playButton.SetContent(_playImage);
                    _isSoundPlayerPlaying = false;
                });
                _soundPlayer.PlaybackStopped -= onStopped;
                waveStream.Dispose();
                soundStream.Dispose();
            };
            // Subscribed once per preview; the handler removes itself, so handlers from earlier
            // previews do not remain attached.
            _soundPlayer.PlaybackStopped += onStopped;

            // The icon shows stop while playing; onStopped switches it back to play.
            _playButton.SetContent(_stopImage);
        }

        /// <summary>
        /// All stop paths go through Stop alone. Resetting the flag and the icon happens in
        /// onStopped, not here.
        /// </summary>
        private void StopPlayer()
        {
            _soundPlayer.Stop();
        }

        /// <summary>
        /// Item 0 means "no sound", so the button is disabled, dimmed to 0.4 opacity, and any
        /// preview is stopped. Every other item enables the button at full opacity.
        /// </summary>
        private void UpdatePlayButton()
        {
            if (_defaultSoundSelect.GetSelectedIndex() == 0)
            {
                if (_isSoundPlayerPlaying)
                {
                    this.StopPlayer();
                }
                _playButton.IsEnabled = false;
                _playButton.Opacity = 0.4;
                return;
            }
            _playButton.IsEnabled = true;
            _playButton.Opacity = 1.0;
        }

        /// <summary>
        /// Returns "CUSTOM" on the custom tab, null for "no sound", and otherwise the Ident of the
        /// default at the selected index minus one.
        /// </summary>
        public string? GetSoundIdent()
        {
            if (TypeSelect.GetSelectedIndex() == 1)
            {
                return "CUSTOM";
            }
            return _defaultSoundSelect.GetSelectedIndex() == 0
                ? null
                : Sound.GetDefaults()[_defaultSoundSelect.GetSelectedIndex() - 1].Ident;
        }

        /// <summary>
        /// Reflects the slider even when the custom tab is selected.
        /// </summary>
        public SoundLengthEnum GetSoundLength()
        {
            return _length;
        }
        public SoundLoudnessEnum GetSoundLoudness()
        {
            return _loudness;
        }

        /// <summary>
        /// Turns a field's text into the number used by both Validate and CreateSound, so the two
        /// always read the same value.
        /// </summary>
        private int GetIntegerFromCustomSoundParameterSoundBox(LabeledTextBox textbox)
        {
            // Only the three frequency boxes can be skipped. A hidden one reads as 0 whatever its
            // text, and the check uses the box's own Visibility property, which a collapsed parent
            // panel does not change.
            if ((textbox == _frequency1TextBox && textbox.Visibility != Visibility.Visible) ||
                (textbox == _frequency2TextBox && textbox.Visibility != Visibility.Visible) ||
                (textbox == _frequency3TextBox && textbox.Visibility != Visibility.Visible)
            )
            {
                return 0;
            }

            // Empty text becomes 0, so an empty hold time saves as 0. Non-numeric or out-of-range
            // text becomes -1 instead of throwing, which every range check in Validate rejects.
            try
            {
                return int.Parse(textbox.GetValue());
            }
            catch (Exception)
            {
                return textbox.GetValue() == "" ? 0 : -1;
            }
        }

        /// <summary>
        /// The default tab always passes. On the custom tab, the fields are checked in a fixed
        /// order, and the first failure shows one error popup and returns false.
        /// </summary>
        private bool Validate()
        {
            if (TypeSelect.GetSelectedIndex() == 0) return true;

            int value = this.GetIntegerFromCustomSoundParameterSoundBox(_frequency1TextBox);
            // Frequency 1 is never hidden by this class, so it must lie between 245 and 6000. For
            // example, "200" fails, "abc" reads as -1 and fails, and "6000" passes.
            if ((_frequency1TextBox.Visibility == Visibility.Visible && value < 245) || value > 6000)
            {
                MessagePopup.CreateErrorMessagePopup(
                    Properties.Resources.SectionConfigurator_SelectSoundPopup_ValidationErrorMessagePopup_Title,
                    Properties.Resources.Properties_Resources_SectionConfigurator_SelectSoundPopup_ValidationErrorMessagePopup_ErrorFrequency1,
                    null
                ).Show();
                return false;
            }

            value = this.GetIntegerFromCustomSoundParameterSoundBox(_frequency2TextBox);
            // When frequency 2 is hidden it reads as 0, which skips the lower bound and passes the
            // upper one.
            if ((_frequency2TextBox.Visibility == Visibility.Visible && value < 245) || value > 6000)
            {
                MessagePopup.CreateErrorMessagePopup(
                    Properties.Resources.SectionConfigurator_SelectSoundPopup_ValidationErrorMessagePopup_Title,
                    Properties.Resources.Properties_Resources_SectionConfigurator_SelectSoundPopup_ValidationErrorMessagePopup_ErrorFrequency2,
                    null
                ).Show();
                return false;
            }

            value = this.GetIntegerFromCustomSoundParameterSoundBox(_frequency3TextBox);
            // Frequency 3 has a lower bound of 0 and an upper bound of 10000, unlike the 245 to
            // 6000 range of the first two.
            if ((_frequency3TextBox.Visibility == Visibility.Visible && value < 0) || value > 10000)
            {
                MessagePopup.CreateErrorMessagePopup(
                    Properties.Resources.SectionConfigurator_SelectSoundPopup_ValidationErrorMessagePopup_Title,
                    Properties.Resources.Properties_Resources_SectionConfigurator_SelectSoundPopup_ValidationErrorMessagePopup_ErrorFrequency3,
                    null
                ).Show();
                return false;
            }

            value = this.GetIntegerFromCustomSoundParameterSoundBox(_holdtimeTextBox);
            // The timing fields accept 0 to 65535; "70000" fails the upper bound, and unparsable
            // text read as -1 fails the lower bound.
            if ((_holdtimeTextBox.Visibility == Visibility.Visible && value < 0) || value > UInt16.MaxValue)
            {
                MessagePopup.CreateErrorMessagePopup(
                    Properties.Resources.SectionConfigurator_SelectSoundPopup_ValidationErrorMessagePopup_Title,
                    Properties.Resources.Properties_Resources_SectionConfigurator_SelectSoundPopup_ValidationErrorMessagePopup_Holdtime,
                    null
                ).Show();
                return false;
            }

            value = this.GetIntegerFromCustomSoundParameterSoundBox(_pauseAfterRepeatTextBox);
            if ((_pauseAfterRepeatTextBox.Visibility == Visibility.Visible && value < 0) || value > UInt16.MaxValue)
            {
                MessagePopup.CreateErrorMessagePopup(
                    Properties.Resources.SectionConfigurator_SelectSoundPopup_ValidationErrorMessagePopup_Title,
                    Properties.Resources.Properties_Resources_SectionConfigurator_SelectSoundPopup_ValidationErrorMessagePopup_ErrorPauseAfterRepeat,
                    null
                ).Show();
                return false;
            }

            value = this.GetIntegerFromCustomSoundParameterSoundBox(_pauseBetweenCyclesTextBox);
            if ((_pauseBetweenCyclesTextBox.Visibility == Visibility.Visible && value < 0) || value > UInt16.MaxValue)
            {
                MessagePopup.CreateErrorMessagePopup(
                    Properties.Resources.SectionConfigurator_SelectSoundPopup_ValidationErrorMessagePopup_Title,
                    Properties.Resources.Properties_Resources_SectionConfigurator_SelectSoundPopup_ValidationErrorMessagePopup_ErrorBetweenCyclesPause,
                    null
                ).Show();
                return false;
            }

            value = this.GetIntegerFromCustomSoundParameterSoundBox(_repeatCountTextBox);
            // Repeat count is checked last, after both pauses, even though its box sits second in
            // its panel.
            if ((_repeatCountTextBox.Visibility == Visibility.Visible && value < 0) || value > UInt16.MaxValue)
            {
                MessagePopup.CreateErrorMessagePopup(
                    Properties.Resources.SectionConfigurator_SelectSoundPopup_ValidationErrorMessagePopup_Title,
                    Properties.Resources.Properties_Resources_SectionConfigurator_SelectSoundPopup_ValidationErrorMessagePopup_ErrorRepeatCount,
                    null
                ).Show();
                return false;
            }

            return true;
        }

        /// <summary>
        /// Always builds a custom sound from the form fields, whatever tab is selected. Values go
        /// through the same parsing as Validate, so empty text becomes 0 and unparsable text -1.
        /// </summary>
        public Sound? CreateSound()
        {
            // The identifier "CUSTOM" matches what GetSoundIdent returns on the custom tab, and
            // the tone mode comes from the same index mapping used in the mode selector's handler.
            return new Sound(
                "CUSTOM",
                null,
                null,
                "CUSTOM",
                "",
                Sound.GetToneModeEnums()[_customTypeSelect.GetSelectedIndex()],
                this.GetIntegerFromCustomSoundParameterSoundBox(_frequency1TextBox),
                this.GetIntegerFromCustomSoundParameterSoundBox(_frequency2TextBox),
                this.GetIntegerFromCustomSoundParameterSoundBox(_frequency3TextBox),
                this.GetIntegerFromCustomSoundParameterSoundBox(_pauseBetweenCyclesTextBox),
                this.GetIntegerFromCustomSoundParameterSoundBox(_holdtimeTextBox),
                this.GetIntegerFromCustomSoundParameterSoundBox(_pauseAfterRepeatTextBox),
                this.GetIntegerFromCustomSoundParameterSoundBox(_repeatCountTextBox)
            );
        }

        // Public implementation of Dispose pattern callable by consumers.
        public void Dispose()
        {
            // A second call returns here, so the player is disposed at most once.
            if (_isDisposed) return;

            _isDisposed = true;

            // Releases the shared player; any preview still running is not stopped first by this
            // method, which is why OnClose exists.
            _soundPlayer?.Dispose();
        }
    }
}
