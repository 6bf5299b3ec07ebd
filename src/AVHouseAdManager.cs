/*
 * Holds the scene's list of house adverts and hands out the one for a slot; Awake publishes the
 * instance as Manager for static access.
 */
using UnityEngine;

public class AVHouseAdManager : MonoBehaviour
{
    public static AVHouseAdManager Manager;

    public AVHouseAd[] Adverts;

    void Awake()
    {
        Manager = this;
    }

    public AVHouseAd GetAdvertAtSlot(string slot)
    {
        // The first active match in array order wins; a slot whose adverts are all inactive yields
        // null.
        foreach (AVHouseAd advert in Adverts)
        {
            if (advert.active && advert.slotId == slot)
            {
                return advert;
            }
        }
        return null;
    }

    public AVHouseAd GetAdFromSlot(string slot)
    {
        return GetAdvertAtSlot(slot);
    }
}
