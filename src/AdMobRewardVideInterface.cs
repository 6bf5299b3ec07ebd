/*
 * Native rewarded-video callbacks arrive as string messages that Unity delivers to a GameObject by
 * name. The receiver renames its object so those messages find it, then forwards each one to an
 * optional delegate. The abstract interface lazily creates the Android implementation, and
 * SetUpRewardAds makes sure a receiver exists before the Android bridge gets the ad key.
 * ShowRewardVideoAd asks the bridge to play the loaded ad.
 */
using UnityEngine;
using TorriRo;

public class AdMobRewardVideoReceiver : MonoBehaviour
{
	public delegate void VoidDelegate();
	public VoidDelegate onRewardedVideoAdLoaded;
	public VoidDelegate onRewardedVideoAdOpened;
	public VoidDelegate onRewardedVideoStarted;
	public VoidDelegate onRewardedVideoAdClosed;
	
	public delegate void StringDelegate(string data);
	public StringDelegate onRewarded;
	
	public VoidDelegate onRewardedVideoAdLeftApplication;
	public VoidDelegate onRewardedVideoAdFailedToLoad;

	public void OnEnable ()
	{
		// Delivery goes by object name, so this name has to match what the native side sends to,
		// and renaming in OnEnable makes it hold however the object was created.
		gameObject.name = "AdMobRewardVideoReceiver";
	}

	/// <summary>
	/// The string payload is ignored here and in every handler except OnRewarded.
	/// </summary>
	void OnRewardedVideoAdLoaded(string data)
	{
		if (onRewardedVideoAdLoaded != null)
		{
			onRewardedVideoAdLoaded();
		}
	}

	void OnRewardedVideoAdOpened(string data)
	{
		if (onRewardedVideoAdOpened != null)
		{
			onRewardedVideoAdOpened();
		}
	}

	void OnRewardedVideoStarted(string data)
	{
		if (onRewardedVideoStarted != null)
		{
			onRewardedVideoStarted();
		}
	}

	void OnRewardedVideoAdClosed(string data)
	{
		if (onRewardedVideoAdClosed != null)
		{
			onRewardedVideoAdClosed();
		}
	}

	/// <summary>
	/// This is the only callback that forwards its payload to listeners.
	/// </summary>
	void OnRewarded(string data)
	{
		if (onRewarded != null)
		{
			onRewarded(data);
		}
	}

	void OnRewardedVideoAdLeftApplication(string data)
	{
		if (onRewardedVideoAdLeftApplication != null)
		{
			onRewardedVideoAdLeftApplication();
		}
	}

	void OnRewardedVideoAdFailedToLoad(string data)
	{
		if (onRewardedVideoAdFailedToLoad != null)
		{
			onRewardedVideoAdFailedToLoad();
		}
	}
}


public abstract class AdMobRewardVideInterface : MonoBehaviour
{
    public static string RewardAdMobCode = "YOUR_ADMOB_REWARDED_AD_UNIT_ID";
    private static AdMobRewardVideInterface instance = null;
    public static AdMobRewardVideInterface Instance()
    {
        if (instance == null)
        {
            // Always builds the Android implementation, whatever the platform, and keeps it in the
            // static field for later calls.
            instance = new GameObject().AddComponent<AdMobRewardVideInterfaceAndroid>();
        }
        return instance;
    }

    private static AdMobRewardVideoReceiver adMobRewardVideoReceiver;

    public virtual void SetUpRewardAds(string adKey)
    {
        GetRewardReciver();
    }

    public static AdMobRewardVideoReceiver GetRewardReciver()
    {
        // A destroyed receiver compares equal to null under Unity's object equality, so it is
        // searched for or rebuilt on the next call.
        if(adMobRewardVideoReceiver == null)
        {
            // A receiver already placed in the scene is reused before a new one is created.
            adMobRewardVideoReceiver = FindObjectOfType(typeof(AdMobRewardVideoReceiver)) as AdMobRewardVideoReceiver;
            if (adMobRewardVideoReceiver == null)
            {
                GameObject admobReward = new GameObject();
			     adMobRewardVideoReceiver = admobReward.AddComponent<AdMobRewardVideoReceiver>();
            }
        }

        return adMobRewardVideoReceiver;
    }

    public abstract void ShowRewardVideoAd();
}

public class AdMobRewardVideInterfaceAndroid : AdMobRewardVideInterface
{
    public override void SetUpRewardAds(string adKey)
    {
        // The base call runs first, so a receiver exists before the bridge starts loading and can
        // send callbacks.
        base.SetUpRewardAds(adKey);
        AVAndroidInterface.AdmobRewardMediation.SetUpRewardAds(adKey);
    }
    public override void ShowRewardVideoAd()
    {
		AVAndroidInterface.AdmobRewardMediation.ShowRewardVideoAd();
    }
}

public class AdMobRewardVideInterfaceIOS : AdMobRewardVideInterface
{
    public override void SetUpRewardAds(string adKey)
    {
        base.SetUpRewardAds(adKey);
    }

    public override void ShowRewardVideoAd()
    {
    }
}

public class AdMobRewardVideInterfaceEditor : AdMobRewardVideInterface
{
    public override void SetUpRewardAds(string adKey)
    {
        base.SetUpRewardAds(adKey);
    }

    public override void ShowRewardVideoAd()
    {
    }
}
