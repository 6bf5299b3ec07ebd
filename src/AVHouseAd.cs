/*
 * Opens in-house promotion links, either by passing a link and slot id with a fixed referral tag
 * to the Android bridge or by opening a store page.
 */
using UnityEngine;
using TorriRo;

class AVHouseAdInterface
{
	public static void OpenHouseAdUrl(string urlLink, string fromSlotId)
	{
		AVAndroidInterface.HouseAds.ShowAppLinkInMarketPlaceWithReferral(urlLink, "angrygranrun", fromSlotId);
	}
}

[System.Serializable]
public class AVHouseAd
{
	//house ads
	public bool HD;
	public bool active;
	public bool defaultAd;
	public int updateTime;
	public float x,y;
	public string slotId;
	public string adURL;
	public string imageURL;
	public Texture2D image;
	
	public void AdvertPressed ()
	{
		TorriRo.Debug.Trace (adURL);
		// adURL is appended as the store id, so it has to hold a package name rather than a full
		// web address.
		Application.OpenURL ("market://details?id="+adURL);
	}
}
