/*
 * Store-independent purchase layer with a lazily created singleton component (always the Amazon
 * subclass) and a fixed product catalogue gathered into PurchaseList. It also provides events that
 * subclasses raise on success, failure and price updates. Initialize runs once per process: it
 * passes every catalogue entry to PostProcessPurchaseInformation, then calls the OnStart hook.
 * Subclasses turn store replies into FireOnBought, OnPurchaseFailed and the Send helpers. Two
 * static checks report catalogue entries missing from PurchaseList or lacking an OnBought
 * callback.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public abstract class AVInAppUnity : MonoBehaviour
{	
    private static AVInAppUnity m_Instance;
	//
	// Get the singleton in app
	public static AVInAppUnity Instance
	{
		// Adding the component runs AVInAppUnityAmazon.Awake at once, which registers SKUs and
		// requests prices and restores. The warning only flags use before Initialize; it does not
		// stop creation.
		get {
            if (!m_HasInitialised)
            {
                Debug.LogWarning("AVInAppUnity.m_HasInitialised == false");
            }
			// Unity's overloaded null check also treats a destroyed component as null, so a
			// destroyed instance is replaced by a fresh object.
			if( m_Instance == null )
            {
                m_Instance = new GameObject().AddComponent<AVInAppUnityAmazon>();
			}
			return m_Instance;
		}
	}

    //PURCHASE ENTRIES
    public static AVInAppID BronzePurchase = new AVInAppID(){ Name = "4,999 Coins", AndroidID = "zombiecoins1", iOSID = "zombiecoins1", AmazonID = "zombiecoins1", 
        MacID = "zombiecoins1", WindowsPhoneID = "zombiecoins1", Display = "4,999"  };
    /// <summary>
    /// Coin and gem packs leave Managed false, so the Amazon subclass registers them as consumables
    /// and grants them on every purchase notification.
    /// </summary>
    public static AVInAppID SilverPurchase = new AVInAppID() { Name = "50,000 Coins", AndroidID = "zombiecoins2", iOSID = "zombiecoins2", AmazonID="zombiecoins2",
        MacID = "zombiecoins2", WindowsPhoneID = "zombiecoins2", Display = "50,000"  };
    public static AVInAppID GoldPurchase = new AVInAppID() { Name = "300,000 Coins", AndroidID = "zombiecoins3", iOSID = "zombiecoins3", AmazonID="zombiecoins3",
        MacID = "zombiecoins3", WindowsPhoneID = "zombiecoins3", Display = "300,000"  };
    public static AVInAppID GoldLargePurchase = new AVInAppID() { Name = "1,000,000 Coins", AndroidID = "zombiecoins4", iOSID = "zombiecoins4", AmazonID="zombiecoins4",
        MacID = "zombiecoins4", WindowsPhoneID = "zombiecoins4", Display = "1,000,000" };
    public static AVInAppID GoldSuperLargePurchase = new AVInAppID() { Name = "2,200,000 Coins", AndroidID = "zombiecoins5", iOSID = "zombiecoins5", AmazonID="zombiecoins5",
        MacID = "zombiecoins5", WindowsPhoneID = "zombiecoins5", Display = "2,200,000"  };

    /// <summary>
    /// The N0 format adds group separators for the current culture, so with a comma culture 1500
    /// gives "1,500 Gems". Display is a literal and does not follow the culture.
    /// </summary>
    public static AVInAppID GemPurchase1 = new AVInAppID() { Name = 30.ToString( "N0" ) + " Gems", AndroidID = "zombiegems1", iOSID = "zombiegems1",  AmazonID="zombiegems1" ,
        MacID = "zombiegems1", WindowsPhoneID = "zombiegems1", Display = "30"  };
    public static AVInAppID GemPurchase2 = new AVInAppID() { Name = 150.ToString( "N0" ) + " Gems", AndroidID = "zombiegems2", iOSID = "zombiegems2", AmazonID="zombiegems2",
        MacID = "zombiegems2", WindowsPhoneID = "zombiegems2", Display = "150" };
    public static AVInAppID GemPurchase3 = new AVInAppID() { Name = 450.ToString( "N0" ) + " Gems", AndroidID = "zombiegems3", iOSID = "zombiegems3", AmazonID="zombiegems3",
        MacID = "zombiegems3", WindowsPhoneID = "zombiegems3", Display = "450" };
    public static AVInAppID GemPurchase4 = new AVInAppID() { Name = 1500.ToString( "N0" ) + " Gems", AndroidID = "zombiegems4", iOSID = "zombiegems4", AmazonID="zombiegems4",
        MacID = "zombiegems4", WindowsPhoneID = "zombiegems4", Display = "1,500"  };

    /// <summary>
    /// Managed entries are one-time products. The Amazon subclass registers them as non-consumable
    /// and grants each only once per device, tracked by a PlayerPrefs flag. No Display is set here,
    /// so it stays null.
    /// </summary>
    public static AVInAppID DiamondPurchase = new AVInAppID() { Name = "Resource Pack", AndroidID = "angry_gran_run_resource_pack", iOSID = "com.torriro.angrygranrun.store.resourcepack", AmazonID = "angrygranrun06122012resourceNew",
        MacID = "com.torriro.macangrygranrun.store.resourcepack", WindowsPhoneID = "angry_gran_run_resource_pack", Managed = true };

    /// <summary>
    /// An empty MacID means this product has no Mac store identifier in the catalogue.
    /// </summary>
    public static AVInAppID ResourceProPurchase = new AVInAppID() { Name = "Resource Pro Pack", AndroidID = "angry_gran_run_pro_resource_pack", iOSID = "com.torriro.angrygranrun.store.resourcepackpro", 
        AmazonID = "angry_gran_run_pro_resource_pack_new", MacID = string.Empty, WindowsPhoneID = "angry_gran_run_pro_resource_pack", Managed = true };

    /// <summary>
    /// Character outfits are managed products flagged with isPlayableChracter.
    /// </summary>
    public static AVInAppID AstroCharacterPurchase = new AVInAppID() { Name = "Astro", AndroidID = "angry_zombie_run_Astro_outfit", iOSID = "com.torriro.angryzombierun.store.astro",
        AmazonID = "angryzombierunastrooutfit", MacID = string.Empty, WindowsPhoneID = "angry_zombie_run_Astro_outfit", Managed = true,  isPlayableChracter= true };
    public static AVInAppID RaverCharacterPurchase = new AVInAppID() { Name = "Raver", AndroidID = "angry_zombie_run_Raver_outfit", iOSID = "com.torriro.angryzombierun.store.raver",
        AmazonID = "angryzombierunraveroutfit", MacID = string.Empty, WindowsPhoneID = "angry_zombie_run_Raver_outfit",  Managed = true, isPlayableChracter= true };
    public static AVInAppID ConeCharacterPurchase = new AVInAppID() { Name = "Cone", AndroidID = "angry_zombie_run_Cone_outfit", iOSID = "com.torriro.angryzombierun.store.cone",
        AmazonID = "angryzombierunconeoutfit", MacID = string.Empty, WindowsPhoneID = "angry_zombie_run_cone_outfit",  Managed = true, isPlayableChracter= true };
    public static AVInAppID MafiaCharacterPurchase = new AVInAppID() { Name = "Mafia", AndroidID = "angry_zombie_run_mafia_outfit", iOSID = "com.torriro.angryzombierun.store.mafia",
        AmazonID = "angryzombierunmafiaoutfit", MacID = string.Empty, WindowsPhoneID = "angry_zombie_run_mafia_outfit", Managed = true, isPlayableChracter= true };
    public static AVInAppID RapperCharacterPurchase = new AVInAppID() { Name = "Rapper", AndroidID = "angry_zombie_run_rapper_outfit", iOSID = "com.torriro.angryzombierun.store.rapper",
        AmazonID = "angryzombierunrapperoutfit", MacID = string.Empty, WindowsPhoneID = "angry_zombie_run_rapper_outfit", Managed = true, isPlayableChracter= true };
    public static AVInAppID HeroCharacterPurchase = new AVInAppID() { Name = "Hero", AndroidID = "angry_zombie_run_hero_outfit", iOSID = "com.torriro.angryzombierun.store.hero",
        AmazonID = "angryzombierunherooutfit", MacID = string.Empty, WindowsPhoneID = "angry_zombie_run_hero_outfit", Managed = true, isPlayableChracter= true };

	public static AVInAppID DoubleCoinsPurchase = new AVInAppID() { Name = "Double Coins", AndroidID = "zombiedoublecoins", iOSID = "zombiedoublecoins", AmazonID="zombiedoublecoins",
        MacID = "zombiedoublecoins", WindowsPhoneID = "zombiedoublecoins", Managed=true};

    /// <summary>
    /// Promo packs use their own store IDs, so each is a separate product from its regular pack.
    /// </summary>
    public static AVInAppID BronzePurchasePromo = new AVInAppID() { Name = "9,999 Coins Promo", AndroidID = "angry_gran_run_9999coinspromo", iOSID = "com.torriro.angrygranrun.store.coinpack1promo", AmazonID="angrygranrun190920139999promo",
        MacID = string.Empty, WindowsPhoneID = "angry_gran_run_9999coinspromo", Display = "9,999"  };
    public static AVInAppID SilverPurchasePromo = new AVInAppID() { Name = "75,000 Coins Promo", AndroidID = "angry_gran_run_75000coinspromo", iOSID = "com.torriro.angrygranrun.store.coinpack2promo", AmazonID="angrygranrun1909201375000promo",
        MacID = string.Empty, WindowsPhoneID = "angry_gran_run_75000coinspromo", Display = "75,000"  };
    public static AVInAppID GoldSuperLargePurchasePromo = new AVInAppID() { Name = "2,200,000 Coins Promo", AndroidID = "angry_gran_run_2200000coinspromo", iOSID = "com.torriro.angrygranrun.store.coinpack5promo", AmazonID="angrygranrun190920132200000promo",
        MacID = string.Empty, WindowsPhoneID = "angry_gran_run_2200000coinspromo", Display = "2,200,000"  };

    /// <summary>
    /// Static fields initialize in textual order, so every entry must be declared above
    /// PurchaseList; an entry declared below it would appear in the array as null.
    /// </summary>
    public static AVInAppID GemPurchase1Promo = new AVInAppID() { Name = "50 Gems Promo", AndroidID = "angry_gran_run_50gemspromo", iOSID = "com.torriro.angrygranrun.store.gempack1promo",  AmazonID="angrygranrun1909201350gemspromo",
        MacID = string.Empty, WindowsPhoneID = "angry_gran_run_50gemspromo", Display = "50"  };
    //END PURCHASE ENTRIES

    //PURCHASE LIST
    public static AVInAppID[] PurchaseList = new AVInAppID[] { BronzePurchase, SilverPurchase, GoldPurchase, GoldLargePurchase, GoldSuperLargePurchase, GemPurchase1, GemPurchase2, GemPurchase3, GemPurchase4, DiamondPurchase,
        DoubleCoinsPurchase, 
		BronzePurchasePromo, SilverPurchasePromo, GoldSuperLargePurchasePromo ,
		GemPurchase1Promo, ResourceProPurchase, AstroCharacterPurchase, RaverCharacterPurchase, ConeCharacterPurchase, MafiaCharacterPurchase, RapperCharacterPurchase, HeroCharacterPurchase };
    //END PURCHASE LIST
    public event PurchaseFailedHandler PurchaseFailedHandle;
    /// <summary>
    /// Receives the purchased product ID string. It is raised only through
    /// SendOnPurchaseSuccessEvent, which skips the call when nothing is subscribed.
    /// </summary>
    public Action<string> OnPurchaseSuccess;
    /// <summary>
    /// Raised with no argument after a price changes, so listeners must reread Price from the
    /// entries.
    /// </summary>
    public Action OnPurchaseDataUpdated;

    /// <summary>
    /// Static, so it is shared by every instance and set at most once per process.
    /// </summary>
    static bool m_HasInitialised = false;
    protected virtual void OnStart()
    {
    }

    public void Initialize()
    {
        if (!m_HasInitialised)
        {
            // Set before the loop, so any second call returns at once, even one made from a
            // handler during the loop.
            m_HasInitialised = true;
            foreach (AVInAppID iapID in PurchaseList)
            {
                PostProcessPurchaseInformation(iapID);
            }
            // The subclass hook runs only after every catalogue entry has been post-processed.
            OnStart();
        }
    }

	/// <summary>
	/// Does nothing when the entry has no callback; CheckIAPEventHandlers exists to report such
	/// entries.
	/// </summary>
	protected static void FireOnBought( AVInAppID id )
	{
		if( id.OnBought != null )
			id.OnBought();
	}

    /// <summary>
    /// The base version does nothing; the Amazon override registers the SKU with the billing
    /// bridge.
    /// </summary>
    public virtual void PostProcessPurchaseInformation(AVInAppID id)
    {
    }

    /// <summary>
    /// Starts a store purchase. The outcome arrives later through the subclass's reply handlers,
    /// not as a return value.
    /// </summary>
    public abstract void RequestPurchase ( AVInAppID id );
    public abstract void RestorePurchases ();
    /// <summary>
    /// Takes a store reply and maps it to a catalogue entry before calling OnPurchaseFailed.
    /// </summary>
    public abstract void PurchaseFailed ( string message );

    /// <summary>
    /// Always shows the failure box, then raises the event only if something is subscribed.
    /// </summary>
    public virtual void OnPurchaseFailed (AVInAppID id)
    {
        AVMsgBox.Show("In-App Purchases", "Purchase failed for: " + id.Name);

        if (PurchaseFailedHandle != null)
            PurchaseFailedHandle(id);
    }

    /// <summary>
    /// Subclasses call this with the purchased ID; it is a no-op without subscribers.
    /// </summary>
    protected void SendOnPurchaseSuccessEvent(string iapID)
    {
        if (OnPurchaseSuccess != null)
        {
            OnPurchaseSuccess(iapID);
        }
    }

    protected void SendOnPurchaseDataUpdatedEvent()
    {
        if (OnPurchaseDataUpdated != null)
        {
            OnPurchaseDataUpdated();            
        }        
    }

    /// <summary>
    /// Checks only PurchaseList entries, not every registered ID, and logs one error per entry with
    /// no OnBought callback.
    /// </summary>
    public static void CheckIAPEventHandlers()
    {
        foreach( AVInAppID id in PurchaseList )
        {
            if( id.OnBought == null )
            {
                Debug.LogError( "ID doesn't have event set up for purchase: " + id.Name );
            }
        }
    }

    public static void CheckPurchaseList()
    {
        // Works on a copy so that removing entries leaves the shared registry intact.
        List<AVInAppID> buf = new List<AVInAppID>( AVInAppID.IDs );

        foreach( AVInAppID id in PurchaseList )
        {
            // Removing each listed entry leaves buf holding only registered products absent from
            // PurchaseList. A second removal of a duplicated entry just returns false.
            if( !buf.Remove( id ) )
            {
            }
        }

        foreach( AVInAppID id in buf )
        {
            // Example: an entry constructed but left out of PurchaseList stays in buf and is
            // logged here by name.
            Debug.LogError( string.Format( "ID Not added to purchase list: {0}", id.Name ) );
        }

        // Debug.Break pauses the editor when any stray entry is found, so the error cannot be
        // missed.
        if( buf.Count > 0 )
            Debug.Break();
    }

    //each platform will unwrap the message and send back the correct information (success/failure)
    public abstract void OnPurchaseDataReceived(string data);
    /// <summary>
    /// Prices arrive later, one product per reply, through OnPurchaseDataReceived.
    /// </summary>
    public abstract void RequestPurchasePrices();
}
