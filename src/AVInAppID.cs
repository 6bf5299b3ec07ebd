/*
 * Describes one purchasable product with per-store identifiers, display text and a purchase
 * callback. Every constructed instance adds itself to the shared static IDs list, which the
 * catalogue checks compare against.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

public class AVInAppID
{
    public static List<AVInAppID> IDs;

    public string Name;
    public string iOSID;
    public string MacID;
    public string AndroidID;
    public string AmazonID;
    public string WindowsPhoneID;
    public bool Managed = false;
    /// <summary>
    /// Stays empty until a store price reply for this product arrives.
    /// </summary>
    public string Price = string.Empty;


    public Action OnBought;

    public string Display;

    public bool isPlayableChracter = false;

    public AVInAppID()
    {
        if(IDs == null){
            IDs = new List<AVInAppID>();
        }
        IDs.Add( this );
    }
}
