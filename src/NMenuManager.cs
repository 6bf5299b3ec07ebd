/*
 * Central menu controller, published as the static Manager in Awake. Menus live on a stack:
 * DisplayMenu hides the top and shows the new one, PopMenu hides the top and by default re-shows
 * the one below, and the Display helpers push one given panel each. Start hides every panel,
 * counts app opens, starts analytics, ads, purchases and notifications, and binds each purchase ID
 * to what it awards. It also handles coin spending, run restart and end, and house-ad prompts.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Globalization;

public class NMenuManager : MonoBehaviour
{
    public enum PurchaseResult
    {
        PASSED = 0,
        FAILED
    }

    public static NMenuManager Manager;

    public static float TabXOffscreenOffset = 768f;

    public MenuPlay PlayMenu;
    public MenuPause PauseMenu;
    public MenuStore StoreMenu;
    public MenuCostume CostumeMenu;
    public MenuDeath DeathMenu;
    public MenuOptions OptionsMenu;
    public MenuDailyTask DailyTaskMenu;
    public MenuOfferWall OfferWallMenu;
    public MenuMysteryBox MysteryBoxMenu;
    public MenuPromotion PromotionMenu;
    public MenuResourcePackPromo ResourcePackPromoMenu;
    public MenuCollectables CollectablesMenu;

    // Set by the missions display, which is not part of this code.
    public bool MissionsAnimating;

    /// <summary>
    /// The top is the menu on screen; menus below stay hidden until a pop re-shows them.
    /// </summary>
    private Stack<IMenu> m_MenuStack = new Stack<IMenu>();

    void Awake()
    {
        Manager = this;
    }

    void Start()
    {
        IMenu[] menus = { PlayMenu, PauseMenu, StoreMenu, CostumeMenu, DeathMenu, OptionsMenu, DailyTaskMenu, OfferWallMenu, MysteryBoxMenu, PromotionMenu, ResourcePackPromoMenu, CollectablesMenu };
        foreach (IMenu menu in menus)
        {
            // Every panel starts hidden, so a menu appears only once something pushes it.
            menu.Panel.SetActive(false);
        }

        PlayerPrefs.SetInt("NumTimesOpenedApp", PlayerPrefs.GetInt("NumTimesOpenedApp", 0) + 1);
        GA.Init();
        AVAdwhirlManager.Instance.OnStart();
        // SetUpPurchases runs before Initialize, so every OnBought handler is in place before the
        // in-app service starts.
        SetUpPurchases();
        AVInAppUnity.Instance.Initialize();
        AdMobRewardVideInterface.Instance().SetUpRewardAds(AdMobRewardVideInterface.RewardAdMobCode);
        TorriRo.AVNotificationManager.RegisterPushNotifications();
        MenuOfferWall.CheckForUncollectedRewards();
    }

    private void SetUpPurchases()
    {
        // Coin and gem packs give the amount their name starts with.
        AVInAppID[] coinPacks = { AVInAppUnity.BronzePurchase, AVInAppUnity.SilverPurchase, AVInAppUnity.GoldPurchase, AVInAppUnity.GoldLargePurchase, AVInAppUnity.GoldSuperLargePurchase,
            AVInAppUnity.BronzePurchasePromo, AVInAppUnity.SilverPurchasePromo, AVInAppUnity.GoldSuperLargePurchasePromo };
        foreach (AVInAppID id in coinPacks)
        {
            // The amount is the first word of the product name, e.g. "1,000 Coins" gives 1000
            // thanks to AllowThousands; a name not starting with a number makes int.Parse throw
            // FormatException in Start.
            int amount = int.Parse(id.Name.Split(' ')[0], NumberStyles.AllowThousands);
            // amount is declared inside the loop body, so each lambda keeps its own pack's value.
            id.OnBought = () => AGRewards.AwardCoins(amount);
        }

        AVInAppID[] gemPacks = { AVInAppUnity.GemPurchase1, AVInAppUnity.GemPurchase2, AVInAppUnity.GemPurchase3, AVInAppUnity.GemPurchase4, AVInAppUnity.GemPurchase1Promo };
        foreach (AVInAppID id in gemPacks)
        {
            int amount = int.Parse(id.Name.Split(' ')[0], NumberStyles.AllowThousands);
            id.OnBought = () => AGRewards.AwardGems(amount);
        }

        // Stored under a scrambled key through PlayerData, unlike the two pack flags below, which
        // use plain PlayerPrefs keys and save at once.
        AVInAppUnity.DoubleCoinsPurchase.OnBought = () => PlayerData.SetIntSecure("dblCoins", 1);
        AVInAppUnity.DiamondPurchase.OnBought = () =>
        {
            // MenuResourcePackPromo.HasCompleted reads this key.
            PlayerPrefs.SetInt("somegreatkey", 1);
            PlayerPrefs.Save();
        };
        AVInAppUnity.ResourceProPurchase.OnBought = () =>
        {
            PlayerPrefs.SetInt("somegreatkey_pro", 1);
            PlayerPrefs.Save();
        };

        // Runs last, so it replaces any OnBought set above for the same ID; the character data is
        // looked up now, when the delegate is created, not at purchase time.
        foreach (AVInAppID id in AVInAppUnity.PurchaseList)
        {
            if (id.isPlayableChracter)
            {
                id.OnBought = AGCharacterData.GetDataForName(id.Name).UnlockAndSelect;
            }
        }
    }

    public void DisplayMenu(IMenu menu)
    {
        // Skips the hide for the first menu, when the stack is empty.
        if (m_MenuStack.Count > 0)
        {
            m_MenuStack.Peek().Hide();
        }
        m_MenuStack.Push(menu);
        menu.Show();
    }

    public void PopMenu()
    {
        PopMenu(true);
    }

    /// <summary>
    /// With showPrevious false the screen stays empty until the caller pushes something, as
    /// GamePlayer.KillPlayer does right before DisplayDeathMenu.
    /// </summary>
    public void PopMenu(bool showPrevious)
    {
        // Stack.Pop on an empty stack throws InvalidOperationException, so every pop must match an
        // earlier push.
        m_MenuStack.Pop().Hide();
        if (showPrevious && m_MenuStack.Count > 0)
        {
            m_MenuStack.Peek().Show();
        }
    }

    public void DisplayPlayMenu()
    {
        DisplayMenu(PlayMenu);
    }

    public void DisplayPauseMenu()
    {
        DisplayMenu(PauseMenu);
    }

    public void DisplayStoreMenu()
    {
        DisplayMenu(StoreMenu);
    }

    public void DisplayCostumePanel()
    {
        DisplayMenu(CostumeMenu);
    }

    public void DisplayMysteryBox()
    {
        DisplayMenu(MysteryBoxMenu);
    }

    public void DisplayPromotionMenu()
    {
        DisplayMenu(PromotionMenu);
    }

    public void DisplayResourcePackPromoMenu()
    {
        DisplayMenu(ResourcePackPromoMenu);
    }

    public void DisplayDeathMenu()
    {
        DisplayMenu(DeathMenu);
    }

    public void DisplayMoreCoinsMenu()
    {
        DisplayMenu(OfferWallMenu);
    }

    /// <summary>
    /// Not a stacked menu: it opens the platform's achievements view directly.
    /// </summary>
    public void DisplayAchievementsMenu()
    {
        AVGameCenterUnity.ShowAchievements();
    }

    public MenuCostume GetCostumeMenu()
    {
        return CostumeMenu;
    }

    public MenuPromotion GetPromoMenu()
    {
        return PromotionMenu;
    }

    public MenuMysteryBox GetMysteryMenu()
    {
        return MysteryBoxMenu;
    }

    public MenuCollectables GetCollectablesMenu()
    {
        return CollectablesMenu;
    }

    public MenuResourcePackPromo GetResourcePackPromoMenu()
    {
        return ResourcePackPromoMenu;
    }

    /// <summary>
    /// Deducts and saves only when the balance covers the price: 1,200 coins and a price of 1,000
    /// leave 200, while 800 coins shows a box asking for 200 more and changes nothing.
    /// </summary>
    public PurchaseResult CanSpendAmountAndPurchase(int amount)
    {
        if (PlayerData.Coins >= amount)
        {
            PlayerData.Coins -= amount;
            PlayerData.SaveAll();
            UpdateMenuCoinDisplay();
            return PurchaseResult.PASSED;
        }

        AVMsgBox.Show("Not Enough Coins", "You need " + (amount - PlayerData.Coins).ToString("N0") + " more coins to buy this.");
        return PurchaseResult.FAILED;
    }

    public void RestartGame()
    {
        // Clears every run figure and flag first, so nothing carries over from the last run.
        GameData.ResetRun();
        GameData.GameState = GameState.Playing;
    }

    public void EndGame()
    {
        GameData.GameState = GameState.MainMenu;
    }

    public void SetPlayResumeCountdown()
    {
        // The coroutine runs on PlayMenu, so it stops if that object is deactivated.
        PlayMenu.StartCoroutine(PlayMenu.WaitForPauseResume());
    }

    public void UpdateMenuCoinDisplay()
    {
        if (PlayMenu.IsPanelShowing())
        {
            PlayMenu.UpdateCoinDisplay();
        }
    }

    // No particle system is held here: the burst is marked by its sound.
    public void FireMenuParticles(Vector3 position)
    {
        AudioManager.PlayShopUpgrade();
    }

    /// <summary>
    /// Returns false without prompting for a null or inactive ad; true means only that the prompt
    /// was shown, not that the player chose to open the ad.
    /// </summary>
    public bool ShowAdvert(AVHouseAd advert)
    {
        if (advert == null || !advert.active)
        {
            return false;
        }

        AVMsgBox.Show("Check This Out!", "Would you like to see " + advert.adURL + "?", AVMsgBoxType.YES_NO, response =>
        {
            if (response == AVMsgBoxResponse.YES)
            {
                advert.AdvertPressed();
            }
        });
        return true;
    }
}
