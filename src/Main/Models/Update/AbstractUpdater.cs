/*
 * Fetches a JSON document over HTTP, deserialises it into a Response, and checks that its
 * latestVersion can be compared before returning it. A download, parse or version-format failure
 * becomes a Response whose error field holds a localised message instead of an exception.
 * IsNewVersionAvailable then compares that version with an installed one. Both versions take the
 * form "v" followed by three dot-separated integers.
 */
using System;
using System.Net.Http;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Json;
using System.Threading.Tasks;
using IxviDor.Main.Models.Utilities;

namespace IxviDor.Main.Models.Update;

public class AbstractUpdater
{
    protected async Task<Response> GetResponse(string url)
    {
        using var client = new HttpClient();
        string json;
        try
        {
            var response = await client.GetAsync(url);
            response.EnsureSuccessStatusCode();
            json = await response.Content.ReadAsStringAsync();
            // Renames the key so it matches the latestVersion data member. The replace applies to
            // the whole text, values included.
            json = json.Replace("latest_version", "latestVersion");
            Console.WriteLine(json);
        }
        catch (Exception)
        {
            return new Response { error = Properties.Resources.FirmwareUpdate_Error_FailedToDownload };
        }

        Response responseObject;
        try
        {
            responseObject = (Response)JSON.Parse(new DataContractJsonSerializer(typeof(Response)), json);
        }
        catch (Exception)
        {
            return new Response { error = Properties.Resources.FirmwareUpdate_Error_FailedToParse };
        }

        try
        {
            // Comparing the version with itself gives no useful result. It runs only so that a
            // malformed version string throws here and is reported as an error.
            CompareVersionString(responseObject.latestVersion, responseObject.latestVersion);
        }
        catch (Exception)
        {
            return new Response
                { error = Properties.Resources.FirmwareUpdate_Error_FailedToParseVersionNumber };
        }

        return responseObject;
    }

    public bool IsNewVersionAvailable(Response response, string existingVersion)
    {
        return CompareVersionString(response.latestVersion, existingVersion);
    }

    /// <summary>
    /// Returns true only when the first version is strictly newer, judged by major, then minor,
    /// then the third number. For "v1.4.2" against "v1.3.9", no early return fires and the result
    /// is true. For "v1.4.2" against itself, the last check (2 &lt;= 2) returns false.
    /// </summary>
    private static bool CompareVersionString(string versionString1, string versionString2)
    {
        var versionNumbers1 = GetNumbersFromVersionString(versionString1);
        var versionNumbers2 = GetNumbersFromVersionString(versionString2);

        if (int.Parse(versionNumbers1[0]) < int.Parse(versionNumbers2[0]))
        {
            return false;
        }

        if (int.Parse(versionNumbers1[0]) == int.Parse(versionNumbers2[0]) &&
            int.Parse(versionNumbers1[1]) < int.Parse(versionNumbers2[1]))
        {
            return false;
        }

        if (int.Parse(versionNumbers1[0]) == int.Parse(versionNumbers2[0]) &&
            int.Parse(versionNumbers1[1]) == int.Parse(versionNumbers2[1]) &&
            int.Parse(versionNumbers1[2]) <= int.Parse(versionNumbers2[2]))
        {
            return false;
        }

        return true;
    }

    /// <summary>
    /// Drops the first character, expected to be "v", and splits on dots. With fewer than three
    /// parts the comparer throws on indexing, and with a non-numeric part int.Parse throws.
    /// </summary>
    private static string[] GetNumbersFromVersionString(string versionString)
    {
        versionString = versionString.Substring(1);
        return versionString.Split(".");
    }
}

[DataContract]
public class Response
{
    [DataMember(Name = "latestVersion")] public string latestVersion;

    [DataMember(Name = "sha256")] public string sha256;

    [DataMember(Name = "url")] public string url;

    [DataMember(Name = "error")] public string error;
}
