/*
 * Builds a modal message with a title, text, optional icon and a row of buttons, and shows it
 * inside a Base popup placed on the shared view context. Show may run only once until the popup
 * closes, because the close hook clears the shown flag. Callers register OnClose actions before or
 * after Show, and these run on every close. The static factories build the popup on the UI thread
 * and differ only in the icon resource they load.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Media;
using IxviDor.Main.ViewModels;
using IxviDor.Main.Views.Items;
using IxviDor.Main.Views.Items.Popup;
using IxviDor.Properties;
using IxviDor.Main.Models.Views;
using Button = System.Windows.Controls.Button;
using Section = IxviDor.Main.ViewModels.Section;

namespace IxviDor.Main.Views;

public partial class MessagePopup
{
    /// <summary>
    /// Set by Show, so Close and the default OK button need Show to have run first.
    /// </summary>
    private Base? _popup;
    /// <summary>
    /// Guards against a second Show while the popup is open. Only InvokeOnClose resets it.
    /// </summary>
    private bool _shown;
    /// <summary>
    /// Kept across closes, so a popup shown twice runs each action again on every close.
    /// </summary>
    private readonly List<Action> _onCloseActions = [];

    public MessagePopup(string title, string text, ImageSource? iconImageSource = null)
    {
        InitializeComponent();
        if (iconImageSource != null)
        {
            IconImage.Source = iconImageSource;
        }

        TitleLabel.Text = title;
        TextBox.Text = text;
    }

    /// <summary>
    /// Replaces any existing buttons. A null argument gives one OK button that closes the popup,
    /// while an empty list gives no buttons at all.
    /// </summary>
    public void SetButtons(IEnumerable<MessagePopupButtonItem>? buttonItems)
    {
        ButtonStackPanel.Children.Clear();
        var items = new List<MessagePopupButtonItem>();
        if (buttonItems == null)
        {
            items.Add(new MessagePopupButtonItem(Properties.Resources.MessagePopup_Button_OK, () => { _popup!.Close(); }));
        }
        else
        {
            items.AddRange(buttonItems);
        }

        // Buttons are added in the order given, each with a 10-unit left margin that spaces it
        // from the one before.
        foreach (var item in items)
        {
            var component = new ButtonSmall
            {
                Margin = new Thickness(10, 0, 0, 0),
                MinWidth = 85,
            };
            component.SetContent(item.Text);
            // Each handler captures its own item, so every button runs its own action.
            component.OnClick((_, _) => { item.Action(); });
            ButtonStackPanel.Children.Add(component);
        }
    }

    public void Show()
    {
        // Runs on the UI thread, so the exception for a second Show is thrown on the dispatcher
        // and reaches the caller through Invoke.
        Application.Current.Dispatcher.Invoke(() =>
        {
            if (_shown)
            {
                throw new Exception("Message Popup is already shown");
            }

            _shown = true;

            var viewContext = Section.GetInstance().Context;
            _popup = new Base(780, 0, null, viewContext);
            _popup.AddContent(this);
            // Closing the Base popup resets the shown flag and runs the registered actions.
            _popup.OnClose(InvokeOnClose);

            // Assigning the popup to the context is what puts it on screen.
            viewContext.PopupContent = _popup;
        });
    }

    public void OnClose(Action action)
    {
        _onCloseActions.Add(action);
    }

    private void InvokeOnClose()
    {
        _shown = false;
        foreach (var action in _onCloseActions)
        {
            action();
        }
    }

    public void Close()
    {
        // The popup is closed on the UI thread; its close hook resets _shown and runs the actions once.
        Application.Current.Dispatcher.Invoke(_popup!.Close);
    }

    /// <summary>
    /// Shared by the factories. A null buttons argument falls through to SetButtons' default OK
    /// button.
    /// </summary>
    private static MessagePopup CreateMessagePopup(string title, string text, ImageSource? image,
        IEnumerable<MessagePopupButtonItem>? buttons = null)
    {
        var popup = new MessagePopup(title, text, image);
        popup.SetButtons(buttons);
        return popup;
    }

    public static MessagePopup CreateSuccessMessagePopup(string title, string text = "",
        List<MessagePopupButtonItem>? buttonItems = null)
    {
        // Creating the controls and loading the icon resource need the UI thread, so the whole
        // build is dispatched.
        return Application.Current.Dispatcher.Invoke(() =>
        {
            return CreateMessagePopup(title, text,
                (ImageSource)Application.Current.FindResource("IconMessageSuccess"), buttonItems);
        });
    }

    public static MessagePopup CreateErrorMessagePopup(string title, string text = "",
        List<MessagePopupButtonItem>? buttonItems = null)
    {
        return Application.Current.Dispatcher.Invoke(() =>
        {
            return CreateMessagePopup(title, text, (ImageSource)Application.Current.FindResource("IconMessageError"),
                buttonItems);
        });
    }

    public static MessagePopup CreateInformationMessagePopup(string title, string text = "",
        List<MessagePopupButtonItem>? buttonItems = null)
    {
        return Application.Current.Dispatcher.Invoke(() =>
        {
            return CreateMessagePopup(title, text,
                (ImageSource)Application.Current.FindResource("IconMessageInformation"), buttonItems);
        });
    }

    public static MessagePopup CreateAttentionMessagePopup(string title, string text = "",
        List<MessagePopupButtonItem>? buttonItems = null)
    {
        return Application.Current.Dispatcher.Invoke(() =>
        {
            return CreateMessagePopup(title, text,
                (ImageSource)Application.Current.FindResource("IconMessageAttention"), buttonItems);
        });
    }
}
