// Stands in for the Android plugin's game services (achievements and leaderboards screens).
using UnityEngine;

namespace AVAndroidInterface
{
    public static class GameServices
    {
        public static void ShowAchievements()
        {
            Debug.Log("GameServices.ShowAchievements()");
        }

        public static void ShowLeaderboards()
        {
            Debug.Log("GameServices.ShowLeaderboards()");
        }
    }
}
