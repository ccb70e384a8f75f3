/*
 * Throws ObjectDisposedException, naming the caller's runtime type, when the disposed flag is set.
 */
using System;
using System.Diagnostics.CodeAnalysis;

namespace IxviDor.Main.Helper;

public static class Throw
{
    public static void ObjectDisposed(bool isDisposed, [NotNull] object? callerObject)
    {
        ObjectDisposedException.ThrowIf(isDisposed, callerObject.GetType());
    }
}
