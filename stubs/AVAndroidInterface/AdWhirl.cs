// Stands in for the Android plugin's AdWhirl banner mediation (Amazon ads with an AdMob fallback).
// A loaded banner is on screen until hidden; its height is a fixed 100 pixels (a 50-point banner
// on a two-times screen such as the default 640 x 1136) while shown, 0 otherwise.
using UnityEngine;

namespace AVAndroidInterface
{
    public static class AdWhirl
    {
        private const int BannerHeight = 100;

        private static bool s_Showing;

        public static void SetupAmazonAdsWithWith(string appKey)
        {
            Debug.Log("AdWhirl.SetupAmazonAdsWithWith(" + appKey + ")");
        }

        public static void SetKey(string key)
        {
            Debug.Log("AdWhirl.SetKey(" + key + ")");
        }

        public static void LoadNewAdvert()
        {
            Debug.Log("AdWhirl.LoadNewAdvert()");
            s_Showing = true;
        }

        public static void MoveAdvertToScreenBottom()
        {
            Debug.Log("AdWhirl.MoveAdvertToScreenBottom()");
        }

        public static void MoveAdvertToScreenTop()
        {
            Debug.Log("AdWhirl.MoveAdvertToScreenTop()");
        }

        public static void HideAdvert()
        {
            Debug.Log("AdWhirl.HideAdvert()");
            s_Showing = false;
        }

        public static int GetAdHeight()
        {
            int height = s_Showing ? BannerHeight : 0;
            Debug.Log("AdWhirl.GetAdHeight() = " + height);
            return height;
        }
    }
}
