// Stands in for the Android plugin's house adverts: opening another app's store page.
using UnityEngine;

namespace AVAndroidInterface
{
    public static class HouseAds
    {
        public static void ShowAppLinkInMarketPlaceWithReferral(string appLink, string referrer, string slotId)
        {
            Debug.Log("HouseAds.ShowAppLinkInMarketPlaceWithReferral(" + appLink + ", " + referrer + ", " + slotId + ")");
        }
    }
}
