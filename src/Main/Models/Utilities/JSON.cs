/*
 * Runs a DataContractJsonSerializer over UTF-8 bytes held in memory, turning a string into an
 * object and back. The caller's serializer fixes the type, and Parse returns an object the caller
 * must cast.
 */
using System.IO;
using System.Runtime.Serialization.Json;
using System.Text;

namespace IxviDor.Main.Models.Utilities;

public class JSON
{
    public static object Parse(DataContractJsonSerializer serializer, string json)
    {
        using var memoryStream = new MemoryStream(Encoding.UTF8.GetBytes(json));

        return serializer.ReadObject(memoryStream);
    }

    public static string Stringify(DataContractJsonSerializer serializer, object data)
    {
        using var memoryStream = new MemoryStream();

        serializer.WriteObject(memoryStream, data);
        var jsonBytes = memoryStream.ToArray();

        return Encoding.UTF8.GetString(jsonBytes, 0, jsonBytes.Length);
    }
}
