/*
 * Runs an action on the thread that owns a WPF object's dispatcher.
 */
using System;
using System.Windows.Threading;

namespace IxviDor.Main.Extensions;

public static class DispatcherObjectExtensions
{
    public static void InvokeOnMainThread(this DispatcherObject obj, Action callOnMainThread)
    {
        Dispatcher dispatcher = obj.Dispatcher;

        // CheckAccess is false off the owning thread, and then Dispatcher.Invoke blocks until the
        // action has run there.
        if (!dispatcher.CheckAccess())
        {
            dispatcher.Invoke(callOnMainThread);
        }
        else
        {
            callOnMainThread.Invoke();
        }
    }
}
