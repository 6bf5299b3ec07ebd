/// <summary>
/// Adds coins or gems to the player's totals, saves all player data at once and refreshes the
/// menus' coin display.
/// </summary>
public static class AGRewards
{
    public static void AwardCoins(int amount)
    {
        PlayerData.Coins += amount;
        PlayerData.SaveAll();
        NMenuManager.Manager.UpdateMenuCoinDisplay();
    }

    public static void AwardGems(int amount)
    {
        PlayerData.Gems += amount;
        PlayerData.SaveAll();
        NMenuManager.Manager.UpdateMenuCoinDisplay();
    }
}
