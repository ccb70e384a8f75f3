/*
 * Immutable pair of a button label and the action a message popup runs for it.
 */
using System;

namespace IxviDor.Main.Models.Views;

public class MessagePopupButtonItem
{
    public MessagePopupButtonItem(string text, Action action)
    {
        Action = action;
        Text = text;
    }

    public string Text { get; }

    public Action Action { get; }
}
