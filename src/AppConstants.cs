/*
 * Collects fixed service identifiers: the Android purchase key, AdColony and Unity Ads app and
 * zone ids for each platform, and the Android package name.
 */
using UnityEngine;

public class AppConstants {
	
	/// <summary>
	/// The nested classes only group names, so callers write paths such as
	/// AppConstants.UnityAds.AndroidAppID.
	/// </summary>
	public class IAP {
		public const string AndroidIapEncodedKey = "YOUR_ANDROID_IAP_PUBLIC_KEY";
	}
	
	public class AdColony {
		public const string iOSAppID = "YOUR_ADCOLONY_IOS_APP_ID";
		public const string iOSZoneID = "YOUR_ADCOLONY_IOS_ZONE_ID";
		public const string AndroidAppID = "YOUR_ADCOLONY_ANDROID_APP_ID";
		public const string AndroidZoneID = "YOUR_ADCOLONY_ANDROID_ZONE_ID";
		public const string AmazonAppID = "YOUR_ADCOLONY_AMAZON_APP_ID";
		public const string AmazonZoneID = "YOUR_ADCOLONY_AMAZON_ZONE_ID";
	}
	
	public class UnityAds {
		public const string iOSAppID = "YOUR_UNITYADS_IOS_GAME_ID";
		/// <summary>
		/// Both platforms use the same rewarded zone name, while each platform has its own
		/// quick-play zone name.
		/// </summary>
		public const string iOSOfferWallZoneID = "rewardedVideoZone";
		public const string iOSQuickPlayZoneID = "zombieRuniOsquickPlay";
		public const string AndroidAppID = "YOUR_UNITYADS_ANDROID_GAME_ID";
		public const string AndroidOfferWallZoneID = "rewardedVideoZone";
		public const string AndroidQuickPlayZoneID = "zombieRunAndroidQuickPlay";
	}
	
	public class Android {
		/// <summary>
		/// The value is a compile-time const, so any assembly that uses it keeps its own copy until
		/// rebuilt.
		/// </summary>
		public const string PackageName = "com.torriro.zombierun";
	}
}
