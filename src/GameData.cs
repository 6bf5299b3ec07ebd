/// <summary>
/// Holds the current run's figures and flags as static state shared by menus and gameplay, plus the
/// game state that IsPaused reads. ResetRun zeroes every run field but leaves IsInTutorial and
/// GameState as they are, and NMenuManager.RestartGame calls it before switching to Playing. The
/// score multiplier and its fill bar both derive from coins collected on the run. The lower half
/// forwards coins, upgrade levels, consumables and volume options to PlayerData, so reads and
/// writes go straight to its stored values.
/// </summary>
public static class GameData
{
    // The score multiplier rises by one for every this many coins collected on the run.
    private const int COINS_PER_MULTIPLIER = 100;

    /// <summary>
    /// Starts in MainMenu; RestartGame sets Playing, while EndGame and GamePlayer.KillPlayer set
    /// MainMenu again.
    /// </summary>
    public static GameState GameState = GameState.MainMenu;

    #region Run figures and flags (ResetRun)
    public static float ScoreThisRun;
    public static int DistanceThisRun;
    public static int CoinsCollectedOnRun;
    public static int ChavsHit;
    public static float ResurrectionTimeLeft;
    public static float ResurrectionCooldownLeft;
    public static stCell PlayerCurrentCell;
    /// <summary>
    /// Run distance up to which the player counts as powered; GamePlayer sets it to DistanceThisRun
    /// plus 250, or 500 for a super boost or super resurrection.
    /// </summary>
    public static int PoweredUntilDistance;

    public static bool IsPlayerDead;
    public static bool IsBoosting;
    public static bool IsSuperBoosting;
    public static bool IsCutscenePlaying;
    public static bool IsCameraInCutscene;
    public static bool HasPostedToTwitter;
    public static bool HasSeenDeathScreenThisRun;
    public static bool hasGotMysteryBoxTokenThisRun;
    #endregion

    public static bool IsInTutorial;

    public static bool IsPaused
    {
        get { return GameState == GameState.Pause; }
    }

    public static void ResetRun()
    {
        ScoreThisRun = 0f;
        DistanceThisRun = 0;
        CoinsCollectedOnRun = 0;
        ChavsHit = 0;
        ResurrectionTimeLeft = 0f;
        ResurrectionCooldownLeft = 0f;
        PlayerCurrentCell = null;
        PoweredUntilDistance = 0;

        IsPlayerDead = false;
        IsBoosting = false;
        IsSuperBoosting = false;
        IsCutscenePlaying = false;
        IsCameraInCutscene = false;
        HasPostedToTwitter = false;
        HasSeenDeathScreenThisRun = false;
        hasGotMysteryBoxTokenThisRun = false;
    }

    public static int GetCurrentInGameMultiplier()
    {
        // Integer division: 0 to 99 coins give 1, 100 to 199 give 2, and 250 coins give 3.
        return 1 + CoinsCollectedOnRun / COINS_PER_MULTIPLIER;
    }

    // How far the bar has filled towards the next multiplier, 0..1.
    public static float MultiplierHeight
    {
        // E.g. 250 coins: 250 % 100 = 50, giving 0.5; the bar falls back to 0 each time the
        // multiplier steps up.
        get { return (CoinsCollectedOnRun % COINS_PER_MULTIPLIER) / (float)COINS_PER_MULTIPLIER; }
    }

    #region Values kept in PlayerData
    /// <summary>
    /// Read-only here; spending changes PlayerData.Coins directly, as
    /// NMenuManager.CanSpendAmountAndPurchase does.
    /// </summary>
    public static int CoinsToSpend
    {
        get { return PlayerData.Coins; }
    }

    public static int BoostQuantity
    {
        get { return PlayerData.Boost; }
        set { PlayerData.Boost = value; }
    }

    public static int SuperBoostQuantity
    {
        get { return PlayerData.SuperBoost; }
        set { PlayerData.SuperBoost = value; }
    }

    public static int ResurrectionQuantity
    {
        get { return PlayerData.Resurrection; }
    }

    public static int TimeSlowLevel
    {
        get { return PlayerData.TimeSlow; }
    }

    public static int SprintLevel
    {
        get { return PlayerData.Sprint; }
    }

    public static int InvincibilityLevel
    {
        get { return PlayerData.Invincibility; }
    }

    public static int CoinMultiplierLevel
    {
        get { return PlayerData.CoinMultiplier; }
    }

    public static int MagnetLevel
    {
        get { return PlayerData.Magnet; }
    }

    public static int TripleValueLevel
    {
        get { return PlayerData.TripleValue; }
        set { PlayerData.TripleValue = value; }
    }

    /// <summary>
    /// Write-only; the value goes to PlayerPrefs through PlayerData and nothing here calls Save.
    /// </summary>
    public static float OptionSoundVolume
    {
        set { PlayerData.Sound = value; }
    }

    public static float OptionMusicVolume
    {
        set { PlayerData.Music = value; }
    }
    #endregion
}
