// Stands in for the Android plugin's AdMob rewarded-video mediation. Its answers (loaded, opened,
// rewarded, closed...) reach "AdMobRewardVideoReceiver" through UnityPlayer.UnitySendMessage, as the
// device sends them; the host sends them here.
using UnityEngine;

namespace AVAndroidInterface
{
    public static class AdmobRewardMediation
    {
        public static void SetUpRewardAds(string adUnitId)
        {
            Debug.Log("AdmobRewardMediation.SetUpRewardAds(" + adUnitId + ")");
        }

        public static void ShowRewardVideoAd()
        {
            Debug.Log("AdmobRewardMediation.ShowRewardVideoAd()");
        }
    }
}
