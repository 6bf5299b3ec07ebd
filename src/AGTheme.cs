/// <summary>
/// Reports the build's version string, read from CurrentBundleVersion.version.
/// </summary>
public static class AGTheme
{
    public static string GetVersion()
    {
        return CurrentBundleVersion.version;
    }
}
