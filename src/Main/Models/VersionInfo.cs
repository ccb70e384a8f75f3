using System.Reflection;

namespace IxviDor.Main.Models;

public static class VersionInfo
{
    private const int FIELD_COUNT_MAJOR_MINOR_BUILD = 3;
    private static string? _version;

    public static string GetVersion()
    {
        // Major, minor and build only, e.g. "v1.4.2", cached after the first call. Yields just "v"
        // if the assembly has no version.
        return _version ??= $"v{Assembly.GetExecutingAssembly().GetName().Version?.ToString(FIELD_COUNT_MAJOR_MINOR_BUILD)}";
    }
}
