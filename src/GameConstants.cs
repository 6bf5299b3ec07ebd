/// <summary>
/// Shared upgrade level cap, a completed-meters flag, and the bundle version read from
/// CurrentBundleVersion.
/// </summary>
public static class GameConstants
{
    public const int UpgradeMaxLevel = 5;

    public static bool hasCompletedMeters = false;

    public static string VersionNumber
    {
        get { return CurrentBundleVersion.version; }
    }
}
