/*
 * Converts between strings and byte arrays using UTF-8 in both directions.
 */
using System.Text;

namespace IxviDor.Main.Models.Utilities;

public class Unicode
{
    public static string GetString(byte[] data)
    {
        return Encoding.UTF8.GetString(data);
    }

    public static byte[] GetByteArray(string data)
    {
        return Encoding.UTF8.GetBytes(data);
    }
}
