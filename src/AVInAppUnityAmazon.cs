/*
 * Amazon store implementation. On wake it renames its object, registers every catalogue SKU with
 * the native billing bridge, and requests prices and restored purchases. Replies come back as
 * strings carrying an Amazon ID: PurchaseNotification grants the product, PurchaseFailed reports
 * failure, and OnPurchaseDataReceived stores a price. An ID matching no entry is ignored.
 */
using System;
using AVAndroidInterface;
using UnityEngine;

public class AVInAppUnityAmazon : AVInAppUnity
{
    public void Awake ()
    {
        // Renames the object, which the Instance getter creates without a name.
        gameObject.name = "AVInAppUnity";

        foreach (AVInAppID iapID in PurchaseList)
        {
            PostProcessPurchaseInformation(iapID);
        }
        
        RequestPurchasePrices();
        RestorePurchases();
    }

    public override void RequestPurchase ( AVInAppID id )
    {
        InAppBilling.RequestPurchase (id.AmazonID);
    }

    public override void RestorePurchases ()
    {
        InAppBilling.RestorePurchases();
    }

    public override void PostProcessPurchaseInformation(AVInAppID id)
    {
        // The second argument is true for consumables, the inverse of Managed.
        InAppBilling.AddSkuKey(id.AmazonID, !id.Managed);
    }

    public void PurchaseNotification(string message)
    {
        foreach (AVInAppID iapID in PurchaseList)
        {
            if (iapID.AmazonID == message)
            {
                if( iapID.Managed )
                {
                    // The PlayerPrefs key is the ID after AVUtility.ScrambleString. A stored 1
                    // means this managed product was already granted, so a later notification for
                    // the same ID does nothing.
                    string strName = AVUtility.ScrambleString(message);
                    if ( PlayerPrefs.GetInt( strName, 0 ) == 0 )
                    {
                        AVDialogBox.showConfirmBox("In App Purchases", "Congratulations! Your purchase of " + iapID.Name
                        + " was successful!");
                        FireOnBought( iapID );
                        // The flag is written only after the callback runs.
                        PlayerPrefs.SetInt( strName, 1 );
                    }
                }
                else
                {
                    // Consumables are granted and announced on every notification.
                    AVDialogBox.showConfirmBox("In App Purchases", "Congratulations! Your purchase of " + iapID.Name
                    + " was successful!");
                    FireOnBought( iapID );
                }

                // Stops at the first entry with this Amazon ID.
                break;
            }
        }
    }

    public override void PurchaseFailed(string message)
    {
        foreach (AVInAppID iapID in PurchaseList)
        {
            if (iapID.AmazonID == message)
            {
                OnPurchaseFailed(iapID);
                return;
            }
        }
    }
    
    public override void OnPurchaseDataReceived(string data)
    {
        // Expects "id#price". For example, "zombiegems1#$0.99" sets zombiegems1's Price to
        // "$0.99". Input without '#' makes the [1] index throw.
        string iapID = data.Split('#')[0];
        string price = data.Split('#')[1];

        foreach (AVInAppID a in PurchaseList)
        {
            if (iapID == a.AmazonID)
            {
                a.Price = price;
                // The update event fires only when the ID matches a catalogue entry.
                SendOnPurchaseDataUpdatedEvent();
                break;
            }
        }
    }

    public override void RequestPurchasePrices()
    {
        InAppBilling.RequestPurchasePrices();
    }
}
