/*
 * Static pass-throughs that write a trace line and then open the platform game-services
 * leaderboard or achievement screen.
 */
using UnityEngine;
using AVAndroidInterface;

public class AVGameCenterUnity
{
    public static void ShowLeaderboards()
    {
        TorriRo.Debug.Trace("AVGameCenterUnity", "Trying to open GameCircle");
        GameServices.ShowLeaderboards();
    }

    public static void ShowAchievements()
    {
        TorriRo.Debug.Trace("AVGameCenterUnity", "Trying to open GameCircle");
        GameServices.ShowAchievements();
    }

    //THESE ARE DEPRECIATED
    public static void SendAchievement(float progress, string achievement)
    {
        
    }

    public static void SendScore(int score, string leaderboard)
    { 

    }

}
