/*
 * Builds a small button that shows the current sound of a sound-holding object and, when clicked,
 * opens a popup to choose a sound. The button text comes from GetLabel. The popup is seeded with
 * the object's length, loudness and current sound. On save it overwrites the identifier, length,
 * loudness and custom sound, runs the change callback, refreshes the label and closes. The popup
 * is shown by assigning it to the view context's PopupContent.
 */
using System;
using System.Windows;
using IxviDor.Main.Models.Views;
using IxviDor.Main.Views.Items;
using IxviDor.Main.Views.Items.Popup;
using IxviDor.Products.ESign.Models.Configurator.Config;
using IxviDor.Products.ESign.Views.Sections.Configurator;
using IxviDor.Properties;
using PopupBase = IxviDor.Main.Views.Items.Popup.Base;

namespace IxviDor.Products.ESign.ViewModels.Sections.Configurator;

public class SelectSoundButton
{
    private readonly ViewContext _viewContext;
    private readonly Action _onChangeAction;

    public SelectSoundButton(ViewContext viewContext, Action onChangeAction)
    {
        _onChangeAction = onChangeAction;
        _viewContext = viewContext;
    }

    public ButtonSmall Build(SoundParentInterface reference, bool allowCustomSound = false)
    {
        ButtonSmall soundButton = new ButtonSmall();
        soundButton.SetContent(GetLabel(reference));
        soundButton.VerticalAlignment = VerticalAlignment.Center;
        soundButton.HorizontalAlignment = HorizontalAlignment.Center;

        // The popup and its view are created fresh on each click, so every opening starts from the
        // reference's current values.
        soundButton.OnClick((o, args) =>
        {
            PopupBase popup = new PopupBase(410, 430, Resources.SectionConfigurator_SelectSoundPopup_Title, _viewContext);
            SelectSoundPopup selectSoundPopupView = new SelectSoundPopup(reference.SoundLengthEnum,
                reference.SoundLoudnessEnum, GetSound(reference), allowCustomSound);

            selectSoundPopupView.TypeSelect.OnChange((o2, eventArgs) =>
            {
                // Type index 0 keeps the width at 410, and any other selected type widens the
                // popup to 760.
                popup.SetWidth(selectSoundPopupView.TypeSelect.GetSelectedIndex() == 0 ? 410 : 760);
            });
            // Fired once immediately so the initial width matches the preselected type.
            selectSoundPopupView.TypeSelect.TriggerOnChange();

            popup.OnClose(() =>
            {
                selectSoundPopupView.OnClose();
            });

            selectSoundPopupView.OnSave((o, eventArgs) =>
            {
                reference.SoundIdent = selectSoundPopupView.GetSoundIdent();
                reference.SoundLengthEnum = selectSoundPopupView.GetSoundLength();
                reference.SoundLoudnessEnum = selectSoundPopupView.GetSoundLoudness();
                // The custom sound is cleared first and recreated only when type index 1 is
                // selected, so saving with any other type drops an earlier custom sound.
                reference.CustomSound = null;
                if (selectSoundPopupView.TypeSelect.GetSelectedIndex() == 1)
                {
                    reference.CustomSound = selectSoundPopupView.CreateSound();
                }

                InvokeOnChange();
                soundButton.SetContent(GetLabel(reference));
                popup.Close();
            });

            popup.AddContent(selectSoundPopupView);
            _viewContext.PopupContent = popup;
        });

        return soundButton;
    }

    public static string GetLabel(SoundParentInterface reference)
    {
        // Precedence is as follows: no identifier and no custom sound gives the no-sound text, and
        // a custom sound wins over an identifier. Otherwise the label is the 1-based position of
        // the default sound plus its description, so index 2 gives "3: " followed by the
        // description.
        if (reference.SoundIdent == null && reference.CustomSound == null)
        {
            return Resources.SectionConfigurator_Sound_NoSound;
        }

        if (reference.CustomSound != null)
        {
            return Resources.SectionConfigurator_SelectSoundPopup_Type_CustomSound;
        }

        Sound sound = Sound.GetDefaultFromIdent(reference.SoundIdent);
        return $"{Sound.GetIndexFromDefault(sound) + 1}: {sound.GetDescription()}";
    }

    private static Sound GetSound(SoundParentInterface reference)
    {
        // With no identifier this returns null even when a custom sound is set. Otherwise the
        // custom sound is preferred over the default looked up by identifier.
        if (reference.SoundIdent == null)
        {
            return null;
        }

        return reference.CustomSound ?? Sound.GetDefaultFromIdent(reference.SoundIdent);
    }

    private void InvokeOnChange()
    {
        _onChangeAction.Invoke();
    }
}
