// Stands in for the Android plugin's AdMob banners. A banner shown stays until hidden; its height
// is a fixed 100 pixels (a 50-point banner on a two-times screen such as the default 640 x 1136)
// while shown, 0 otherwise.
using UnityEngine;

namespace AVAndroidInterface
{
    public static class GoogleAdMob
    {
        private const int BannerHeight = 100;

        private static bool s_Showing;

        public static void ShowAdvertAtBase(string adUnitId)
        {
            Debug.Log("GoogleAdMob.ShowAdvertAtBase(" + adUnitId + ")");
            s_Showing = true;
        }

        public static void ShowAdvertAtTop(string adUnitId)
        {
            Debug.Log("GoogleAdMob.ShowAdvertAtTop(" + adUnitId + ")");
            s_Showing = true;
        }

        public static void HideCurrentAdvert()
        {
            Debug.Log("GoogleAdMob.HideCurrentAdvert()");
            s_Showing = false;
        }

        public static int GetAdHeight()
        {
            int height = s_Showing ? BannerHeight : 0;
            Debug.Log("GoogleAdMob.GetAdHeight() = " + height);
            return height;
        }
    }
}
