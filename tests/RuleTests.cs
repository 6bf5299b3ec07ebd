/*
 * The rules, branches and error paths that those tests rest on, grouped by part.
 */
using System;
using System.Linq;
using AVAndroidInterface;
using TorriRo;
using UnityEngine;
using Xunit;
using static TestScene;
using Object = UnityEngine.Object;

public class RuleTests
{
    /// <summary>
    /// Replaces all touches with one touch on finger 0 at the given screen position and phase, then
    /// advances the session one step so the input code sees it. tapCount defaults to a single tap.
    /// </summary>
    private static void Touch(TouchPhase phase, float x, float y, int tapCount = 1)
    {
        Input.SetTouches(new Touch { fingerId = 0, position = new Vector2(x, y), phase = phase, tapCount = tapCount });
        Session.Step(1);
    }

    /// <summary>
    /// Plays one run that ends at the given score and goes home from the death menu. It then
    /// answers no to each dialog until none is left, so the next run starts with nothing open.
    /// </summary>
    private static void Die(TestScene scene, int score)
    {
        scene.Run("open MenuPlay", "set GameData.ScoreThisRun " + score, "send GamePlayer KillPlayer false", "wait 2",
            "tap MenuDeath/HomeButton", "wait 1");
        while (Dialogs.IsShowingDialog())
        {
            scene.Run("answer no");
        }
    }

    [Fact]
    public void StoreUpgradePricesRisePerLevelAndStopAtTheTop()
    {
        TestScene scene = new TestScene();
        PlayerData.Coins = 20000;
        scene.Run("open MenuStore", "wait 1");
        // Six taps are at least as many as the levels, because the level must reach
        // UpgradeMaxLevel. Any tap past the top must therefore charge nothing.
        for (int i = 0; i < 6; i++)
        {
            scene.Run("tap MenuStore/MagnetProduct");
        }
        Assert.Equal(GameConstants.UpgradeMaxLevel, PlayerData.Magnet);
        // The coins spent must equal exactly the sum of MagnetPrices, one price per level bought.
        Assert.Equal(20000 - PlayerData.MagnetPrices.Sum(), PlayerData.Coins);
        Assert.Equal("Fully\nUpgraded", Text("MenuStore/MagnetProduct/UpgradeTextSprite"));
        Assert.False(Showing("MenuStore/MagnetProduct/PriceLabel"));
        scene.Run("tap MenuStore/BackButton", "wait 1");
        // The fully-upgraded achievement flag is only checked after the store has been left.
        Assert.Equal(1, PlayerPrefs.GetInt("Achievement" + AchievementData.FULLY_UPGRADED_ONE));
    }

    [Fact]
    public void StoreWithTooFewCoinsShowsDialogAndKeepsLevel()
    {
        TestScene scene = new TestScene();
        PlayerData.Coins = 499;
        // With 499 coins the first Sprint level cannot be bought. Level and coins stay unchanged,
        // and a dialog explains why.
        scene.Run("open MenuStore", "wait 1", "tap MenuStore/SprintProduct");
        Assert.Equal(0, PlayerData.Sprint);
        Assert.Equal(499, PlayerData.Coins);
        Assert.Equal("Not Enough Coins", Dialogs.CurrentTitle);
    }

    [Fact]
    public void StoreConsumablesCountAndPermanentItemsStopThem()
    {
        TestScene scene = new TestScene();
        // The coins cover exactly one boost and one permanent boost, so ending at 0 proves the
        // later boost tap cost nothing.
        PlayerData.Coins = PlayerData.BoostPrice + PlayerData.PermaBoostPrice;
        scene.Run("open MenuStore", "wait 1", "tap MenuStore/BoostProduct");
        Assert.Equal("QUANTITY: 1", Text("MenuStore/BoostProduct/QuantityLabel"));
        // Once the permanent boost is owned, another boost tap adds no boost: the count stays 1
        // and the label reads UNLIMITED.
        scene.Run("tap MenuStore/PermaBoostProduct", "tap MenuStore/BoostProduct");
        Assert.Equal("QUANTITY: UNLIMITED", Text("MenuStore/BoostProduct/QuantityLabel"));
        Assert.Equal(1, PlayerData.Boost);
        Assert.Equal(0, PlayerData.Coins);
    }

    [Fact]
    public void StoreMysteryBoxTimesTenGivesTenPrizes()
    {
        TestScene scene = new TestScene();
        // The coins cover exactly one ten-box purchase.
        PlayerData.Coins = PlayerData.MysteryBoxMorePrice;
        scene.Run("open MenuStore", "wait 1", "tap MenuStore/MysteryBoxProductMore");
        Assert.True(NMenuManager.Manager.MysteryBoxMenu.IsPanelShowing());
        // The ten prizes can fall into any of the five item counts, so only their total is
        // checked.
        Assert.Equal(10, PlayerData.Boost + PlayerData.SuperBoost + PlayerData.Resurrection + PlayerData.SuperResurrection + PlayerData.DoubleJump);
        // The mystery menu must record one purchase, not ten.
        Assert.Equal(1, NMenuManager.Manager.GetMysteryMenu().boughtAmount);
    }

    [Fact]
    public void StoreOffersVideoOnEveryFifthOpeningAndProPackToResourcePackOwners()
    {
        TestScene scene = new TestScene();
        // Four open-and-close rounds must pass without any dialog.
        for (int i = 0; i < 4; i++)
        {
            scene.Run("open MenuStore", "wait 1", "tap MenuStore/BackButton", "wait 1");
        }
        Assert.False(Dialogs.IsShowingDialog());
        // The fifth opening is the one expected to offer free coins.
        scene.Run("open MenuStore", "wait 1");
        Assert.Equal("Free Coins?", Dialogs.CurrentTitle);
        scene.Run("answer yes");
        Assert.Equal(1, PlayerData.Gems);
        // Accepting pays one gem without a ShowRewardVideoAd log line.
        Assert.Empty(scene.Lines("AdmobRewardMediation.ShowRewardVideoAd"));

        // Setting this pref together with hasCompletedMeters makes the sixth opening offer the pro
        // pack, even though six is not a multiple of five.
        PlayerPrefs.SetInt("somegreatkey", 1);
        GameConstants.hasCompletedMeters = true;
        scene.Run("tap MenuStore/BackButton", "wait 1", "open MenuStore", "wait 1");
        Assert.Equal("Get Pro Pack!", Dialogs.CurrentTitle);
        scene.Run("answer yes");
        Assert.True(NMenuManager.Manager.OfferWallMenu.IsPanelShowing());
    }

    [Fact]
    public void ManagedPurchaseIsGrantedOnceAndConsumableEachTime()
    {
        TestScene scene = new TestScene();
        GameObject billing = GameObject.Find("AVInAppUnity");
        // The first Double Coins notice is answered through a dialog.
        billing.SendMessage("PurchaseNotification", AVInAppUnity.DoubleCoinsPurchase.AmazonID);
        scene.Run("answer yes");
        // A repeat notice must show no dialog and must leave the secure flag at 1.
        billing.SendMessage("PurchaseNotification", AVInAppUnity.DoubleCoinsPurchase.AmazonID);
        Assert.False(Dialogs.IsShowingDialog());
        Assert.Equal(1, PlayerData.GetIntSecure("dblCoins"));

        // The Bronze pack is bought twice and pays 4999 coins each time. A single GemPurchase2
        // gives 150 gems.
        billing.SendMessage("PurchaseNotification", AVInAppUnity.BronzePurchase.AmazonID);
        billing.SendMessage("PurchaseNotification", AVInAppUnity.GemPurchase2.AmazonID);
        billing.SendMessage("PurchaseNotification", AVInAppUnity.BronzePurchase.AmazonID);
        Assert.Equal(2 * 4999, PlayerData.Coins);
        Assert.Equal(150, PlayerData.Gems);

        // The Hero purchase must both unlock and equip the costume.
        billing.SendMessage("PurchaseNotification", AVInAppUnity.HeroCharacterPurchase.AmazonID);
        Assert.True(AGCharacterData.Hero.IsUnlocked);
        Assert.Equal(AGCharacterData.Hero.ID, PlayerData.SkinSelected);
    }

    [Fact]
    public void PurchaseListIsWiredAndPricesAndFailuresArrive()
    {
        TestScene scene = new TestScene();
        // Neither check may log any line starting with "Error:".
        AVInAppUnity.CheckIAPEventHandlers();
        AVInAppUnity.CheckPurchaseList();
        Assert.Empty(scene.Lines("Error:"));

        AVInAppID failed = null;
        AVInAppUnity.Instance.PurchaseFailedHandle += id => failed = id;
        // In this scene a purchase request fails at once, passing the very same AVInAppID object
        // to the handler and adding no coins.
        AVInAppUnity.Instance.RequestPurchase(AVInAppUnity.GoldPurchase);
        Assert.Same(AVInAppUnity.GoldPurchase, failed);
        Assert.Equal(0, PlayerData.Coins);

        // The price message takes the form product id, '#', display price. That price must then
        // replace the Double Coins price label.
        scene.Run("send AVInAppUnity OnPurchaseDataReceived zombiedoublecoins#$1.99", "open MenuStore");
        Assert.Equal("$1.99", Text("MenuStore/DoubleCoinsProduct/PriceLabel"));
    }

    [Fact]
    public void SwipeNeedsItsThresholdAndTakesTheLargerAxis()
    {
        TestScene scene = new TestScene();
        InputManager.Swipe swiped = InputManager.Swipe.None;
        InputManager.Instance.TouchSwipe += (sender, swipe) => swiped = swipe;
        foreach (string direction in new[] { "left", "right", "down" })
        {
            scene.Run("swipe " + direction);
            Assert.Equal(direction, swiped.ToString().ToLower());
        }

        // Up is used as a marker: a raised event overwrites it, an unraised one leaves it.
        swiped = InputManager.Swipe.Up;
        Touch(TouchPhase.Began, 100, 100);
        // The drag moves 14 px right and 10 px up per step, reaching 142,130, and must raise no
        // swipe while the finger is still moving.
        for (int i = 1; i <= 3; i++)
        {
            Touch(TouchPhase.Moved, 100 + 14 * i, 100 + 10 * i);
        }
        Assert.Equal(InputManager.Swipe.Up, swiped);
        // Releasing after a 42 by 30 px drag is expected to raise TouchSwipe with None, not Right.
        Touch(TouchPhase.Ended, 142, 130);
        Assert.Equal(InputManager.Swipe.None, swiped);
    }

    [Fact]
    public void TapsCountOnlyWhilePlayingAndDoubleTapOnce()
    {
        new TestScene();
        // Taps made outside the Playing state must not count.
        Touch(TouchPhase.Began, 50, 50);
        Touch(TouchPhase.Ended, 50, 50);
        Assert.False(InputManager.Instance.HasTapped());

        GameData.GameState = GameState.Playing;
        Touch(TouchPhase.Began, 50, 50);
        // A touch ending with tapCount 2 counts both as a tap and as a double tap.
        Touch(TouchPhase.Ended, 50, 50, 2);
        Assert.True(InputManager.Instance.HasTapped());
        // Each query returns true once and false on the next call, so reading it uses it up.
        Assert.False(InputManager.Instance.HasTapped());
        Assert.True(InputManager.Instance.HasDoubleTapped());
        Assert.False(InputManager.Instance.HasDoubleTapped());
    }

    [Fact]
    public void HudShowsDistancePanelBashPanelAndNotifications()
    {
        TestScene scene = new TestScene();
        scene.Run("open MenuPlay", "set GameData.DistanceThisRun 250", "wait 1");
        Assert.Equal("250m", Text("MenuPlay/DistancePanelLabel"));
        // The distance panel is also expected at a fixed local position of 100, -270.
        Assert.Equal(new Vector3(100f, -270f, 0f), Session.Find("MenuPlay/DistancePanelObject").transform.localPosition);

        GameData.PlayerCurrentCell = new stCell { CellType = enCellType.ChavBash };
        // In a ChavBash cell, a ChavsHit of 4 is expected to show as 3, one less than the counter.
        scene.Run("set GameData.ChavsHit 4", "wait 0.5");
        Assert.Equal("Zombies Bashed:" + Environment.NewLine + "3", Text("MenuPlay/PunkPanelLabel"));

        NMenuManager.Manager.PlayMenu.DisplayNotification("Title", "Message", "achievement-icon2");
        scene.Run("wait 0.1");
        Assert.Equal("achievement-icon2", Find<UISprite>("MenuPlay/AchievementIcon").spriteName);
        Assert.Equal("Message", Text("MenuPlay/AchievementSubTitleLabel"));
        // Five seconds pass before the letter notification is shown.
        scene.Run("wait 5");
        // With one letter collected, the first letter of the word gets the "[FFBA00]" prefix and
        // the rest of the word gets "[888888]".
        PlayerPrefs.SetInt("DailyTaskLetters", 1);
        NMenuManager.Manager.PlayMenu.DisplayLetterNotification();
        scene.Run("wait 0.1");
        string word = DailyTaskManager.Manager.GetCurrentWord().ToUpper();
        Assert.Equal("[FFBA00]" + word[0] + "[888888]" + word.Substring(1), Text("MenuPlay/LettersLabel"));
    }

    [Fact]
    public void HudTutorialPromptsFollowDistance()
    {
        TestScene scene = new TestScene();
        GameData.IsInTutorial = true;
        // Reaching DISTANCE_JUMPING during the tutorial must show the jump prompt and the arrow-up
        // sprite.
        scene.Run("open MenuPlay", "set GameData.DistanceThisRun " + TutorialData.DISTANCE_JUMPING, "wait 0.2");
        Assert.Equal("swipe up to jump", Text("MenuPlay/PrimaryTutorialLable"));
        Assert.Equal("arrow-up", Find<UISprite>("MenuPlay/SecondaryTutorialSprite").spriteName);
    }

    [Fact]
    public void HudSuperButtonsSpendTheirItems()
    {
        TestScene scene = new TestScene();
        PlayerData.SuperBoost = 1;
        PlayerData.SuperResurrection = 1;
        // Each super button must use up its one item, and the resurrection button must hide
        // afterwards.
        scene.Run("open MenuPlay", "tap MenuPlay/SuperResurrectionButton", "tap MenuPlay/SuperBoostButton");
        Assert.Equal(0, PlayerData.SuperResurrection);
        Assert.Equal(0, PlayerData.SuperBoost);
        Assert.True(GameData.IsSuperBoosting);
        Assert.False(Showing("MenuPlay/SuperResurrectionButton"));
    }

    [Fact]
    public void BriefAppPausePausesAndLongPauseEndsRunWithoutDeathScreen()
    {
        TestScene scene = new TestScene();
        // A short app pause must bring up the pause menu.
        scene.Run("open MenuPlay", "pause", "resume");
        Assert.True(NMenuManager.Manager.PauseMenu.IsPanelShowing());
        // The 3.5-second wait covers the resume countdown. Setting resetTimeInMin to 0 then makes
        // any app pause long enough to end the run without the death menu.
        scene.Run("tap MenuPause/ResumeButton", "wait 3.5", "set MenuPlay.resetTimeInMin 0", "pause", "resume");
        Assert.True(Object.FindObjectOfType<GamePlayer>().IsDead);
        Assert.Equal(GameState.MainMenu, GameData.GameState);
        Assert.False(NMenuManager.Manager.PlayMenu.IsPanelShowing());
        Assert.False(NMenuManager.Manager.DeathMenu.IsPanelShowing());
    }

    [Fact]
    public void DeathKeepsTheTopThreeScores()
    {
        TestScene scene = new TestScene();
        // Scores 100, 300, 200, 50 and 300 are expected to give slots 300, 200 and 100. If the
        // repeated 300 were kept it would push 200 down and 100 out, so a repeated score takes no
        // second slot.
        foreach (int score in new[] { 100, 300, 200, 50, 300 })
        {
            Die(scene, score);
        }
        Assert.Equal(new[] { 300, 200, 100 }, new[] { 1, 2, 3 }.Select(i => PlayerPrefs.GetInt("OfflineScore" + i)));
    }

    [Fact]
    public void DeathBadgeTweetAndVideo()
    {
        TestScene scene = new TestScene();
        // Starting from 500 coins makes the death-menu badge read 6.
        PlayerData.Coins = 500;
        scene.Run("open MenuPlay", "set GameData.ScoreThisRun 4321", "send GamePlayer KillPlayer false", "wait 2");
        Assert.Equal("6", Text("MenuDeath/StoreItemsAvailableLabel"));
        // Together the taps add 250 coins and one gem, and the second Twitter tap must post
        // nothing more.
        scene.Run("tap MenuDeath/TwitterButton", "tap MenuDeath/TwitterButton", "tap MenuDeath/MoreCoinsButton");
        Assert.Equal(750, PlayerData.Coins);
        Assert.Equal(1, PlayerData.Gems);
        Assert.Single(scene.Lines("Twitter.PostMessage(I just got a score of 4,321"));
    }

    [Fact]
    public void CompletedDayWaitsForTomorrowAndAMissedDayResetsTheStreak()
    {
        string today = DateTime.Today.ToString("yyyy-MM-dd");
        int letters = DailyTaskManager.Manager.GetCurrentWord().Length;
        // These seeds describe a day already completed today, with day 4 done and all the letters
        // of the current word collected.
        TestScene scene = new TestScene("i\tDailyTaskDaysCompleted\t4", "s\tDailyTaskLastCompleted\t" + today, "s\tDailyTaskWordDate\t" + today, "i\tDailyTaskLetters\t" + letters);
        scene.Run("open MenuDailyTask", "wait 1");
        Assert.True(Showing("MenuDailyTask/ReturnTomorrowParentObject"));
        // The return-tomorrow amount is Rewards[4], formatted with separators.
        Assert.Equal(DailyTaskManager.Rewards[4].ToString("N0"), Text("MenuDailyTask/ReturnTomorrowAmountLabel"));
        // The fourth tab is today, and it shows the completed background.
        Assert.Equal("TODAY", Text("MenuDailyTask/TabD/TabDayLabel"));
        Assert.Equal("daypanel-completed", Find<UISprite>("MenuDailyTask/TabD/TabBackSprite").spriteName);

        string yesterday = DateTime.Today.AddDays(-1).ToString("yyyy-MM-dd");
        string twoDaysAgo = DateTime.Today.AddDays(-2).ToString("yyyy-MM-dd");
        // The last completion was two days ago, so a day was missed.
        new TestScene("i\tDailyTaskDaysCompleted\t3", "s\tDailyTaskLastCompleted\t" + twoDaysAgo, "s\tDailyTaskWordDate\t" + yesterday);
        // The reset check must bring the streak back to 0.
        DailyTaskManager.Manager.CheckForWordReset();
        Assert.Equal(0, DailyTaskManager.Manager.GetDaysCompleted());
    }

    [Fact]
    public void AmazonBannerFallsBackToAdMobOnce()
    {
        TestScene scene = new TestScene();
        AVAdwhirlManagerAmazon amazon = new GameObject("Amazon").AddComponent<AVAdwhirlManagerAmazon>();
        amazon.ShowAdvertAtBase(AVAdwhirlManager.BannerAdSlot.MainMenu);
        // The failure message is sent twice. The AdWhirl key must be set only once, but a new
        // advert must be loaded on each failure.
        amazon.gameObject.SendMessage("FailedToInitializeAmazonAdvert", "no fill");
        amazon.gameObject.SendMessage("FailedToInitializeAmazonAdvert", "no fill");
        Assert.Single(scene.Lines("AdWhirl.SetKey"));
        Assert.Equal(2, scene.Lines("AdWhirl.LoadNewAdvert").Length);
    }

    [Fact]
    public void EditorAndIosBannersShowOnceAndHide()
    {
        TestScene scene = new TestScene();
        AVAdwhirlManagerEditor editor = new GameObject("Editor").AddComponent<AVAdwhirlManagerEditor>();
        AVAdwhirlManagerIOS ios = new GameObject("IOS").AddComponent<AVAdwhirlManagerIOS>();
        editor.ShowAdvertAtTop(AVAdwhirlManager.BannerAdSlot.LevelEnd);
        ios.ShowAdvertAtBase(AVAdwhirlManager.BannerAdSlot.LevelEnd);
        scene.Run("wait 0.1");
        Assert.True(editor.IsAdvertShowing());
        // The editor banner is expected to report a height of 90.
        Assert.Equal(90, editor.GetAdvertHeight());
        // The iOS manager must log its show call exactly once.
        Assert.Single(scene.Lines("AVAdwhirlManagerIOS: ShowAdvert"));
        editor.HideAdvert();
        Assert.False(editor.IsAdvertShowing());
    }

    [Fact]
    public void PushRegistrationIsKeptPerVersionAndOpenedNotificationsAreLogged()
    {
        TestScene scene = new TestScene();
        scene.Run("send TorriRo.AVNotificationManager GcmidRegistered token1");
        // The registration holds only for the version it was stored under, so changing that
        // version must make IsRegistered false.
        AVPrefs.SetString("avnotifications.registeredversion", "0.9");
        Assert.False(AVNotificationManager.IsRegistered());

        // The JSON payload of the opened notification is expected to appear unchanged as the event
        // label.
        scene.Run("send TorriRo.AVNotificationManager OnOpenFromRemoteNotification {\"id\":7}");
        Assert.Single(scene.Lines("GoogleAnalytics.SendEvent(Notifications, RemoteNotification, {\"id\":7}, 0)"));
    }

    [Fact]
    public void OfferWallPaysUncollectedRewardsAtStartAndOffersOnReturn()
    {
        // The rewards waiting to be collected are paid when the scene is built: 1500 coins, with
        // TwitterFollowed set to 1.
        TestScene scene = new TestScene("i\ttwt_follow_reward_to_collect\t1", "i\ttwt_twt_to_reward_to_collect\t1");
        Assert.Equal(1500, PlayerData.Coins);
        Assert.Equal(1, PlayerData.TwitterFollowed);

        // Tapping the first coin offer and then pausing and resuming the app adds 1000 coins and
        // ticks that offer.
        scene.Run("open MenuOfferWall", "wait 1", "tap MenuOfferWall/0 Offer_btn_Coins 1", "pause", "resume");
        Assert.Equal(2500, PlayerData.Coins);
        Assert.True(Showing("MenuOfferWall/0 Offer_btn_Coins 1/Tick"));

        // The fourth coin offer only opens a store link with a referral. Coins stay at 2500.
        scene.Run("tap MenuOfferWall/0 Offer_btn_Coins 4");
        Assert.Single(scene.Lines("HouseAds.ShowAppLinkInMarketPlaceWithReferral(com.example.gameone, angrygranrun, OfferWallAd1)"));
        Assert.Equal(2500, PlayerData.Coins);
    }

    [Fact]
    public void OptionsSaveSoundAndSensitivityAndOpenPrivacy()
    {
        TestScene scene = new TestScene();
        // The sound and sensitivity slider values must be saved by the time Back is tapped. The
        // privacy button must open its URL once.
        scene.Run("open MenuOptions", "wait 1", "set MenuOptions/SoundSlider.sliderValue 0.5", "set MenuOptions/SensitivitySlider.sliderValue 0.75",
            "tap MenuOptions/PrivacyPolicyButton", "tap MenuOptions/BackButton", "wait 1");
        Assert.Equal(0.5f, PlayerData.Sound);
        Assert.Equal(0.75f, PlayerData.Sensitivity);
        Assert.False(NMenuManager.Manager.OptionsMenu.IsPanelShowing());
        Assert.Single(scene.Lines("OpenURL: http://www.torriro.com/privacy.php"));
    }

    [Fact]
    public void CostumeOwnedOneIsEquippedWithoutSpending()
    {
        TestScene scene = new TestScene();
        // Mafia is already owned, so the button must read EQUIP, not BUY.
        AGCharacterData.Mafia.Unlock();
        // Two steps left from the starting costume are expected to reach Mafia.
        scene.Run("open MenuCostume", "wait 1", "tap MenuCostume/LeftArrowHandler", "wait 1", "tap MenuCostume/LeftArrowHandler", "wait 1");
        Assert.Equal("Mafia", Text("MenuCostume/NameLabel"));
        Assert.Equal("EQUIP", Text("MenuCostume/ButtonLabel"));
        scene.Run("tap MenuCostume/BuyButtonHandler");
        Assert.Equal(AGCharacterData.Mafia.ID, PlayerData.SkinSelected);
        Assert.Equal("EQUIPPED", Text("MenuCostume/ButtonLabel"));
        // The fifth indicator dot, "04Dot", must be the full one while Mafia is shown.
        Assert.Equal("dot-full", Find<UISprite>("MenuCostume/04Dot").spriteName);
    }
}
