/*
 * Menu showing how many collectables are found, read from the CollectablesFound PlayerPrefs key
 * against the 100 needed; back pops it off the menu stack.
 */
using UnityEngine;

public class MenuCollectables : IMenu
{
    // Collectables needed for the collectable costume.
    public static int characterAmount = 100;

    public static int GetCollectablesFound()
    {
        return PlayerPrefs.GetInt("CollectablesFound", 0);
    }

    public string GetAmountString()
    {
        // E.g. 37 found gives "37 / 100".
        return GetCollectablesFound() + " / " + characterAmount;
    }

    public override void OnBackButtonPressed()
    {
        NMenuManager.Manager.PopMenu();
    }

    public override string ToString()
    {
        return "Collectables";
    }
}
