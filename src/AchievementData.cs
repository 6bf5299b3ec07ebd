/*
 * Counts how many of six power-ups sit at GameConstants.UpgradeMaxLevel and unlocks the matching
 * achievements, each kept as a PlayerPrefs flag under "Achievement" plus its id. A first unlock
 * saves the flag, shows a notification on the play menu and sends the achievement with 100f.
 * SendAchievementsToGameCenter sends every stored one again.
 */
using UnityEngine;

/// <summary>
/// the store's achievements: one power-up fully upgraded, and every upgrade level bought
/// </summary>
public static class AchievementData
{
    public const string FULLY_UPGRADED_ONE = "FullyUpgradedOne";
    public const string FULLY_UPGRADED_ALL = "FullyUpgradedAll";

    private static readonly string[] ALL = { FULLY_UPGRADED_ONE, FULLY_UPGRADED_ALL };

    public static void CheckAchievements()
    {
        int fullyUpgraded = 0;
        // With three of the six levels at the top, the count is 3, which unlocks
        // FULLY_UPGRADED_ONE only.
        foreach (int level in new int[] { PlayerData.TimeSlow, PlayerData.Sprint, PlayerData.Invincibility, PlayerData.CoinMultiplier, PlayerData.Magnet, PlayerData.TripleValue })
        {
            if (level == GameConstants.UpgradeMaxLevel)
            {
                fullyUpgraded++;
            }
        }

        if (fullyUpgraded >= 1)
        {
            Unlock(FULLY_UPGRADED_ONE, "Fully Upgraded", "Upgraded a power-up to the top level");
        }
        // 6 is the number of levels checked above, so this needs every power-up at the top level.
        if (fullyUpgraded == 6)
        {
            Unlock(FULLY_UPGRADED_ALL, "Maxed Out", "Bought every upgrade level");
        }
    }

    public static bool IsUnlocked(string id)
    {
        return PlayerPrefs.GetInt("Achievement" + id, 0) == 1;
    }

    public static void SendAchievementsToGameCenter()
    {
        foreach (string id in ALL)
        {
            if (IsUnlocked(id))
            {
                AVGameCenterUnity.SendAchievement(100f, id);
            }
        }
    }

    static void Unlock(string id, string title, string message)
    {
        // An id that is already flagged returns early, so repeated checks neither notify nor send
        // again.
        if (IsUnlocked(id))
        {
            return;
        }

        PlayerPrefs.SetInt("Achievement" + id, 1);
        PlayerPrefs.Save();
        NMenuManager.Manager.PlayMenu.DisplayNotification(title, message, "achievement-icon2");
        AVGameCenterUnity.SendAchievement(100f, id);
    }
}
