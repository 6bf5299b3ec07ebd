/*
 * Persistent player state kept in PlayerPrefs. Currency, upgrade levels and consumables go through
 * GetIntSecure and SetIntSecure, which store them under keys passed through
 * AVUtility.ScrambleString, while skin, play count, social flags and options use plain keys. The
 * price, length and distance tables are indexed by upgrade level, 0 to 5. Setters only write to
 * PlayerPrefs; SaveAll writes to disk, and NMenuManager and MenuMysteryBox call it after changing
 * coins or consumables.
 */
using UnityEngine;

public static class PlayerData
{
    // One price ladder for every upgrade: the price of the next level, 0 once fully upgraded (level 5).
    private static readonly int[] UPGRADE_PRICES = { 500, 1000, 2000, 4000, 8000, 0 };

    #region Figures (one entry per upgrade level 0..5)
    /// <summary>
    /// All six upgrades share one array instance, so changing an entry through any of these changes
    /// the price of every upgrade; e.g. at level 2 the next level costs 2000, and level 5 reads 0.
    /// </summary>
    public static int[] TimeSlowPrices = UPGRADE_PRICES;
    public static int[] SprintPrices = UPGRADE_PRICES;
    public static int[] InvincibilityPrices = UPGRADE_PRICES;
    public static int[] CoinMultiplierPrices = UPGRADE_PRICES;
    public static int[] MagnetPrices = UPGRADE_PRICES;
    public static int[] TripleValuePrices = UPGRADE_PRICES;

    /// <summary>
    /// Index 0 is 0 for an upgrade not yet bought; e.g. TimeSlow at level 3 gives 7.
    /// </summary>
    public static float[] TimeSlowLengths = { 0f, 5f, 6f, 7f, 8f, 10f };
    public static float[] MagnetLengths = { 0f, 10f, 12f, 14f, 16f, 20f };
    public static int[] SprintDistances = { 0, 250, 300, 350, 400, 500 };
    public static int[] InvincibilityDistances = { 0, 250, 300, 350, 400, 500 };
    /// <summary>
    /// E.g. CoinMultiplier at level 2 gives 1.4.
    /// </summary>
    public static float[] CoinMultiplierAmounts = { 0f, 1.2f, 1.4f, 1.6f, 1.8f, 2f };

    public const int DoubleJumpPrice = 250;
    public const int BoostPrice = 1000;
    public const int SuperBoostPrice = 2500;
    public const int ResurrectionPrice = 1000;
    public const int SuperResurrectionPrice = 2500;
    public const int PermaDoubleJumpPrice = 50000;
    public const int PermaBoostPrice = 100000;
    public const int PermaSuperBoostPrice = 200000;
    public const int MysteryBoxPrice = 1000;
    public const int MysteryBoxMorePrice = 9000;
    #endregion

    #region Secure storage
    public static int GetIntSecure(string key)
    {
        // A missing key reads as 0, so a new player starts with no coins, levels or items.
        return PlayerPrefs.GetInt(AVUtility.ScrambleString(key), 0);
    }

    public static void SetIntSecure(string key, int value)
    {
        // Reads and writes both scramble the same name, so renaming a key here leaves its stored
        // value unreachable.
        PlayerPrefs.SetInt(AVUtility.ScrambleString(key), value);
    }

    public static void SaveAll()
    {
        // Flushes every pending PlayerPrefs change, not only those written through the secure
        // setters.
        PlayerPrefs.Save();
    }
    #endregion

    #region Currency
    public static int Coins
    {
        get { return GetIntSecure("Coins"); }
        set { SetIntSecure("Coins", value); }
    }

    public static int Gems
    {
        get { return GetIntSecure("Gems"); }
        set { SetIntSecure("Gems", value); }
    }
    #endregion

    #region Upgrade levels
    public static int TimeSlow
    {
        get { return GetIntSecure("TimeSlow"); }
        set { SetIntSecure("TimeSlow", value); }
    }

    public static int Sprint
    {
        get { return GetIntSecure("Sprint"); }
        set { SetIntSecure("Sprint", value); }
    }

    public static int Invincibility
    {
        get { return GetIntSecure("Invincibility"); }
        set { SetIntSecure("Invincibility", value); }
    }

    public static int CoinMultiplier
    {
        get { return GetIntSecure("CoinMultiplier"); }
        set { SetIntSecure("CoinMultiplier", value); }
    }

    public static int Magnet
    {
        get { return GetIntSecure("Magnet"); }
        set { SetIntSecure("Magnet", value); }
    }

    public static int TripleValue
    {
        get { return GetIntSecure("TripleValue"); }
        set { SetIntSecure("TripleValue", value); }
    }
    #endregion

    #region Consumables and perma items
    public static int DoubleJump
    {
        get { return GetIntSecure("DoubleJump"); }
        set { SetIntSecure("DoubleJump", value); }
    }

    public static int Boost
    {
        get { return GetIntSecure("Boost"); }
        set { SetIntSecure("Boost", value); }
    }

    public static int SuperBoost
    {
        get { return GetIntSecure("SuperBoost"); }
        set { SetIntSecure("SuperBoost", value); }
    }

    public static int Resurrection
    {
        get { return GetIntSecure("Resurrection"); }
        set { SetIntSecure("Resurrection", value); }
    }

    public static int SuperResurrection
    {
        get { return GetIntSecure("SuperResurrection"); }
        set { SetIntSecure("SuperResurrection", value); }
    }

    public static int PermaDoubleJump
    {
        get { return GetIntSecure("PermaDoubleJump"); }
        set { SetIntSecure("PermaDoubleJump", value); }
    }

    public static int PermaBoost
    {
        get { return GetIntSecure("PermaBoost"); }
        set { SetIntSecure("PermaBoost", value); }
    }

    public static int PermaSuperBoost
    {
        get { return GetIntSecure("PermaSuperBoost"); }
        set { SetIntSecure("PermaSuperBoost", value); }
    }

    /// <summary>
    /// Read-only here; GamePlayer.ActivateSuperResurrection spends no SuperResurrection while this
    /// is nonzero.
    /// </summary>
    public static int PermaResurrection
    {
        get { return GetIntSecure("PermaResurrection"); }
    }
    #endregion

    #region Player state
    public static int SkinSelected
    {
        // Holds a costume ID, which GranRunCharacters turns into an enum through AGCharacterData.
        get { return PlayerPrefs.GetInt("SkinSelected", 0); }
        set { PlayerPrefs.SetInt("SkinSelected", value); }
    }

    public static int NumTimesPlayed
    {
        get { return PlayerPrefs.GetInt("NumTimesPlayed", 0); }
        set { PlayerPrefs.SetInt("NumTimesPlayed", value); }
    }

    // Brackets of five runs: 0-4, 5-9, 10-14, ...
    public static string NumTimesPlayedBracketed
    {
        get
        {
            // Integer division floors to the bracket start: 12 plays give 10, so "10-14".
            int low = NumTimesPlayed / 5 * 5;
            return low + "-" + (low + 4);
        }
    }

    public static int GetCharacterTokenUnlocked(string key)
    {
        return PlayerPrefs.GetInt(key, 0);
    }

    public static bool ShowingNewDailyMissionTag
    {
        // Write-only, stored as 1 or 0; DailyTaskManager sets it to true whenever a new daily word
        // begins.
        set { PlayerPrefs.SetInt("ShowingNewDailyMissionTag", value ? 1 : 0); }
    }

    public static int AskedToRate
    {
        get { return PlayerPrefs.GetInt("AskedToRate", 0); }
        set { PlayerPrefs.SetInt("AskedToRate", value); }
    }

    public static int FacebookLiked
    {
        get { return PlayerPrefs.GetInt("FacebookLiked", 0); }
        set { PlayerPrefs.SetInt("FacebookLiked", value); }
    }

    public static int TwitterFollowed
    {
        get { return PlayerPrefs.GetInt("TwitterFollowed", 0); }
        set { PlayerPrefs.SetInt("TwitterFollowed", value); }
    }

    public static int TwitterLiked
    {
        get { return PlayerPrefs.GetInt("TwitterLiked", 0); }
        set { PlayerPrefs.SetInt("TwitterLiked", value); }
    }
    #endregion

    #region Options
    public static float Sensitivity
    {
        // Defaults apply until a value is stored: sensitivity 0.5, sound and music 1.
        get { return PlayerPrefs.GetFloat("Sensitivity", 0.5f); }
        set { PlayerPrefs.SetFloat("Sensitivity", value); }
    }

    public static float Sound
    {
        get { return PlayerPrefs.GetFloat("Sound", 1f); }
        set { PlayerPrefs.SetFloat("Sound", value); }
    }

    public static float Music
    {
        get { return PlayerPrefs.GetFloat("Music", 1f); }
        set { PlayerPrefs.SetFloat("Music", value); }
    }
    #endregion
}
