// Stands in for the Android plugin's in-app billing. Nothing is ever paid here: a purchase request
// answers at once as failed, through UnityPlayer.UnitySendMessage("AVInAppUnity", "PurchaseFailed", sku).
using UnityEngine;

namespace AVAndroidInterface
{
    public static class InAppBilling
    {
        public static void AddSkuKey(string sku, bool consumable)
        {
            Debug.Log("InAppBilling.AddSkuKey(" + sku + ", " + consumable + ")");
        }

        public static void RequestPurchasePrices()
        {
            Debug.Log("InAppBilling.RequestPurchasePrices()");
        }

        public static void RestorePurchases()
        {
            Debug.Log("InAppBilling.RestorePurchases()");
        }

        public static void RequestPurchase(string sku)
        {
            Debug.Log("InAppBilling.RequestPurchase(" + sku + ")");
            UnityPlayer.UnitySendMessage("AVInAppUnity", "PurchaseFailed", sku);
        }
    }
}
