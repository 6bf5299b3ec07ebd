// Stands in for the Android plugin's full-screen interstitial adverts.
using UnityEngine;

namespace AVAndroidInterface
{
    public static class Interstitials
    {
        public static void ShowInterstitial(bool autoShow)
        {
            Debug.Log("Interstitials.ShowInterstitial(" + autoShow + ")");
        }

        public static void CancelAutoShowInterstitial(bool cancel)
        {
            Debug.Log("Interstitials.CancelAutoShowInterstitial(" + cancel + ")");
        }
    }
}
