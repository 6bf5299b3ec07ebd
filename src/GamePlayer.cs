using UnityEngine;

public class GamePlayer : MonoBehaviour
{
    // Run distance (meters) that a boost, a super boost or a super resurrection keeps the player powered.
    private const int POWERED_DISTANCE = 250;
    private const int SUPER_POWERED_DISTANCE = 500;

    public bool IsDead
    {
        get { return GameData.IsPlayerDead; }
    }

    /// <summary>
    /// ends the run: quit (pause menu, long app pause) shows no death screen, otherwise the HUD
    /// goes and the death screen comes up
    /// </summary>
    public void KillPlayer(bool quit)
    {
        GameData.IsPlayerDead = true;
        GameData.GameState = GameState.MainMenu;

        if (!quit)
        {
            NMenuManager.Manager.PopMenu(false);
            NMenuManager.Manager.DisplayDeathMenu();
        }
    }

    public void SetPlayerAsPowered()
    {
        GameData.PoweredUntilDistance = GameData.DistanceThisRun + (GameData.IsSuperBoosting ? SUPER_POWERED_DISTANCE : POWERED_DISTANCE);
    }

    public void ActivateSuperResurrection()
    {
        if (PlayerData.PermaResurrection == 0)
        {
            PlayerData.SuperResurrection--;
            PlayerData.SaveAll();
        }

        GameData.PoweredUntilDistance = GameData.DistanceThisRun + SUPER_POWERED_DISTANCE;
    }
}
