/*
 * Produces a small button showing a sound's number and description; a click opens a popup in the
 * view context where a sound is picked. Saving reports the new SoundEnum to the change action,
 * relabels the button and closes the popup.
 */
using System;
using System.Windows;
using IxviDor.Main.Models.Views;
using IxviDor.Main.Views.Items;
using IxviDor.Products.Mc55Touch.Models.Configurator.Config;
using IxviDor.Products.Mc55Touch.Models.Device.Config;
using IxviDor.Products.Mc55Touch.Views.Sections.Configurator;
using IxviDor.Properties;
using Popup = IxviDor.Main.Views.Items.Popup.Base;

namespace IxviDor.Products.Mc55Touch.ViewModels.Sections.Configurator;

/// <summary>
/// Builds a button labelled with a sound. The button opens a popup whose choice is handed to the
/// change action.
/// </summary>
public class SelectSoundButton
{
    private readonly ViewContext _viewContext;
    private readonly Action<SoundEnum> _onChangeAction;

    public SelectSoundButton(ViewContext viewContext, Action<SoundEnum> onChangeAction)
    {
        _onChangeAction = onChangeAction;
        _viewContext = viewContext;
    }

    public ButtonSmall Build(SoundEnum soundEnum)
    {
        ButtonSmall soundButton = new ButtonSmall();
        soundButton.SetContent(GetLabel(soundEnum));
        soundButton.VerticalAlignment = VerticalAlignment.Center;
        soundButton.HorizontalAlignment = HorizontalAlignment.Center;

        // Each click creates a new popup and a new view, preselected with the sound the button
        // currently shows.
        soundButton.OnClick((o, args) =>
        {
            Popup popup = new Popup(410, 430, Resources.SectionConfigurator_SelectSoundPopup_Title, _viewContext);
            SelectSoundPopup selectSoundPopupView = new SelectSoundPopup(Sound.GetDefaultFromEnum(soundEnum));

            // Closing the popup also runs the sound view's own close handling.
            popup.OnClose(() =>
            {
                selectSoundPopupView.OnClose();
            });

            selectSoundPopupView.OnSave((o, eventArgs) =>
            {
                // The captured soundEnum is overwritten, so the next click preselects the saved
                // sound rather than the one passed to Build.
                soundEnum = selectSoundPopupView.GetSoundEnum();
                _onChangeAction.Invoke(soundEnum);
                soundButton.SetContent(GetLabel(soundEnum));
                popup.Close();
            });

            popup.AddContent(selectSoundPopupView);
            _viewContext.PopupContent = popup;
        });

        return soundButton;
    }

    /// <summary>
    /// OFF and sounds without a default entry read "no sound"; the others are numbered from 1.
    /// </summary>
    private static string GetLabel(SoundEnum soundEnum)
    {
        Sound? sound = Sound.GetDefaultFromEnum(soundEnum);
        if (sound == null)
        {
            return Resources.SectionConfigurator_Sound_NoSound;
        }

        // Index 0 in the default list gives the label "1: " followed by the sound's description.
        return $"{Sound.GetIndexFromDefault(sound) + 1}: {sound.Description}";
    }
}
