public static class AGRewards
{
    public static void AwardCoins(int amount)
    {
        PlayerData.Coins += amount;
        PlayerData.SaveAll();
        UpdateCoinDisplay();
    }

    public static void AwardGems(int amount)
    {
        PlayerData.Gems += amount;
        PlayerData.SaveAll();
        UpdateCoinDisplay();
    }

    static void UpdateCoinDisplay()
    {
        if (NMenuManager.Manager != null)
        {
            NMenuManager.Manager.UpdateMenuCoinDisplay();
        }
    }
}
