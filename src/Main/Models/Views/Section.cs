/*
 * Pairs a menu entry with its content control and switches both between the active and restored
 * states. Activation handles the menu first; restoring handles the content first. UpdateLayout can
 * replace the content control with a duplicate. Dispose releases the current control only after
 * such a replacement, so a control passed to the constructor is not disposed here.
 */
using System;
using System.Windows.Controls;
using IxviDor.Main.Views;

namespace IxviDor.Main.Models.Views;

public class Section : IDisposable
{
    private bool _isLayoutUpdated = false;
    private bool _isDisposed = false;

    public Section(MenuItem menu, AbstractSection contentControl)
    {
        ContentControl = contentControl;
        Menu = menu;
    }

    public MenuItem Menu { get; }
    public AbstractSection ContentControl { get; private set; }

    public void Activate(ViewContext context)
    {
        // Menu may be null; ContentControl must be set.
        Menu?.Activate();
        ContentControl.Activate(context);
    }

    public void Restore(ViewContext context)
    {
        ContentControl.Restore(context);
        Menu?.Restore();
    }

    /// <summary>
    /// Swaps in a stateful duplicate and disposes the replaced control. When duplication throws,
    /// the section keeps its control, so it is not disposed.
    /// </summary>
    public void UpdateLayout()
    {
        var previousContentControl = ContentControl;
        try
        {
            Application.Current.Dispatcher.Invoke(() => ContentControl = ContentControl.DuplicateStateful());
            _isLayoutUpdated = true;
        }
        finally
        {
            Application.Current.Dispatcher.Invoke(() =>
            {
                if (ContentControl != previousContentControl)
                {
                    (previousContentControl as IDisposable)?.Dispose();
                }
            });
        }
    }

    public void Dispose()
    {
        if (_isDisposed)
        {
            return;
        }

        _isDisposed = true;

        if (_isLayoutUpdated)
        {
            (ContentControl as IDisposable)?.Dispose();
        }
        // After disposal, Activate or Restore throws a NullReferenceException on the cleared
        // control.
        ContentControl = null;
    }
}
