/*
 * Reads WPF application resources addressed by pack URIs into byte arrays, and from there into
 * UTF-8 text or a data URI.
 */
using System;
using System.IO;
using System.Windows;

namespace IxviDor.Main.Models.Utilities;

public static class PackUri
{
    public static string ReadUnicodeFrom(Uri uri)
    {
        return Unicode.GetString(ReadFrom(uri));
    }

    /// <summary>
    /// Produces "data:&lt;type&gt;;base64,&lt;payload&gt;".
    /// </summary>
    public static string ReadBase64FileFrom(Uri uri, string type)
    {
        return "data:" + type + ";base64," + Convert.ToBase64String(ReadFrom(uri));
    }

    /// <summary>
    /// A missing resource raises FileNotFoundException instead of yielding null. The whole stream
    /// is copied into memory before returning.
    /// </summary>
    public static byte[] ReadFrom(Uri uri)
    {
        var streamResourceInfo = Application.GetResourceStream(uri)
                                 ?? throw new FileNotFoundException("Resource not found: " + uri);
        using var memoryStream = new MemoryStream();
        using var stream = streamResourceInfo.Stream;
        stream.CopyTo(memoryStream);

        return memoryStream.ToArray();
    }
}
