/*
 * One short test for each thing the game does for its player, each through the scene that example/ builds.
 */
using System;
using System.Linq;
using AVAndroidInterface;
using TorriRo;
using UnityEngine;
using Xunit;
using static TestScene;
using Object = UnityEngine.Object;

/// <summary>
/// Each test builds a fresh TestScene and drives it with string commands passed to Run (open, tap,
/// set, send, wait, answer, swipe, cell). It then checks menu label text, PlayerData and GameData
/// values, or the log lines that scene.Lines picks out by prefix.
/// </summary>
public class JobTests
{
    [Fact]
    public void StreetSpawnsPlayerAndFourTiles()
    {
        new TestScene();
        AGR2GameManager game = Object.FindObjectOfType<AGR2GameManager>();
        // Four tiles are expected, spaced 2 apart along z starting at 2, and listed in that order.
        Assert.Equal(new[] { 2f, 4f, 6f, 8f }, game.Tiles.Select(t => t.transform.position.z));
        // Each tile's ground object must be a direct child of the tile, not just somewhere below
        // it.
        Assert.All(game.Tiles, t => Assert.Equal(t.transform, t.GroundObject.transform.parent));
        // The follow camera's target must be the player's own transform, not a copy or a child of
        // it.
        Assert.Same(game.PlayerObject.transform, Object.FindObjectOfType<csSmoothFollow>().target);
    }

    [Fact]
    public void HudShowsScoreAndBoostPowersThePlayer()
    {
        TestScene scene = new TestScene();
        // The test starts with two boosts, so the tap below must take the count from 2 to 1 while
        // one boost is still left.
        PlayerData.Boost = 2;
        scene.Run("open MenuPlay", "set GameData.ScoreThisRun 1500");
        // A score of 1500 is expected to show with a thousands separator.
        Assert.Equal("1,500", Text("MenuPlay/ScoreLabel"));
        scene.Run("tap MenuPlay/BoostButton");
        Assert.Equal(1, PlayerData.Boost);
        Assert.True(GameData.IsBoosting);
        Assert.True(GameData.PoweredUntilDistance > 0);
        // The button is expected to hide after use even though one boost remains.
        Assert.False(Showing("MenuPlay/BoostButton"));
    }

    [Fact]
    public void PauseResumesAfterCountdownAndMainMenuEndsRunWithoutDeathScreen()
    {
        TestScene scene = new TestScene();
        scene.Run("open MenuPlay", "set GameData.ScoreThisRun 70", "tap MenuPlay/PauseButton");
        Assert.Equal("70", Text("MenuPause/ScoreLabel"));
        // After 1.5 seconds of the resume countdown the game must still be paused, with the label
        // reading "2".
        scene.Run("tap MenuPause/ResumeButton", "wait 1.5");
        Assert.Equal(GameState.Pause, GameData.GameState);
        Assert.Equal("2", Text("MenuPlay/ResumeCountdownLabel"));
        // Another 2 seconds (3.5 in all) must be enough for play to resume.
        scene.Run("wait 2");
        Assert.Equal(GameState.Playing, GameData.GameState);

        // Leaving for the main menu asks for confirmation first. A yes answer must kill the player
        // and return to MainMenu without passing through the death menu.
        scene.Run("tap MenuPlay/PauseButton", "tap MenuPause/MainMenuButton");
        Assert.Equal("Main Menu", Dialogs.CurrentTitle);
        scene.Run("answer yes");
        Assert.True(Object.FindObjectOfType<GamePlayer>().IsDead);
        Assert.Equal(GameState.MainMenu, GameData.GameState);
        Assert.False(NMenuManager.Manager.DeathMenu.IsPanelShowing());
        Assert.False(NMenuManager.Manager.PlayMenu.IsPanelShowing());
    }

    [Fact]
    public void DeathShowsTalliedRunAndTopScores()
    {
        TestScene scene = new TestScene();
        // The six-second wait comes before any death-menu label is read.
        scene.Run("open MenuPlay", "set GameData.ScoreThisRun 1234", "set GameData.DistanceThisRun 300",
            "set GameData.CoinsCollectedOnRun 56", "send GamePlayer KillPlayer false", "wait 6");
        Assert.False(NMenuManager.Manager.PlayMenu.IsPanelShowing());
        Assert.Equal("1,234", Text("MenuDeath/ScoreValueLabel"));
        Assert.Equal("300", Text("MenuDeath/DistanceValueLabel"));
        Assert.Equal("56", Text("MenuDeath/CoinValueLabel"));
        // The top-score slot shows the raw 1234, without the separator that ScoreValueLabel uses.
        Assert.Equal("1234", Text("MenuDeath/score1"));
    }

    [Fact]
    public void StoreBuysUpgradeLevelWithCoins()
    {
        TestScene scene = new TestScene();
        PlayerData.Coins = 600;
        // Starting from 600 coins and ending at 100 means the first SlowTime level costs 500. The
        // price label then shows 1,000, the cost of the next level.
        scene.Run("open MenuStore", "wait 1", "tap MenuStore/SlowTimeProduct");
        Assert.Equal(1, PlayerData.TimeSlow);
        Assert.Equal(100, PlayerData.Coins);
        Assert.Equal("1,000", Text("MenuStore/SlowTimeProduct/PriceLabel"));
        Assert.Equal("upgrade-tabs-1-5d", Find<UISprite>("MenuStore/SlowTimeProduct/UpgradeBarSprite").spriteName);
    }

    [Fact]
    public void CostumeBrowsedBoughtAndEquipped()
    {
        TestScene scene = new TestScene();
        PlayerData.Coins = 15000;
        // One step right from the starting costume is expected to land on Cone.
        scene.Run("open MenuCostume", "wait 1", "tap MenuCostume/RightArrowHandler", "wait 1");
        Assert.Equal("Cone", Text("MenuCostume/NameLabel"));
        Assert.Equal("BUY", Text("MenuCostume/ButtonLabel"));
        Assert.Equal("10,000", Text("MenuCostume/CoinLabel"));
        // Buying Cone takes 15000 down to 5000 (a cost of 10,000) and equips it straight away, so
        // the button changes from BUY to EQUIPPED.
        scene.Run("tap MenuCostume/BuyButtonHandler");
        Assert.Equal(5000, PlayerData.Coins);
        Assert.Equal(AGCharacterData.Cone.ID, PlayerData.SkinSelected);
        Assert.Equal("EQUIPPED", Text("MenuCostume/ButtonLabel"));
    }

    [Fact]
    public void DailyTaskShowsCountdownWordAndTabs()
    {
        TestScene scene = new TestScene();
        scene.Run("open MenuDailyTask", "wait 1");
        Assert.StartsWith("Time Remaining: ", Text("MenuDailyTask/TimeRemainingLabel"));
        Assert.Equal("[555555]" + DailyTaskManager.Manager.GetCurrentWord().ToUpper(), Text("MenuDailyTask/LettersLabel"));
        Assert.Equal("TODAY", Text("MenuDailyTask/TabA/TabDayLabel"));
        // The fifth tab is expected to be labelled "DAY 5" with a cost of 500.
        Assert.Equal("DAY 5", Text("MenuDailyTask/TabE/TabDayLabel"));
        Assert.Equal("500", Text("MenuDailyTask/TabE/TabCostLabel"));
    }

    [Fact]
    public void OfferWallVideoGivesGemOnceADayThenCoins()
    {
        TestScene scene = new TestScene();
        // The first video of the day pays one gem. A second tap leaves gems at 1 and pays 100
        // coins instead.
        scene.Run("open MenuOfferWall", "wait 1", "tap MenuOfferWall/9 Offer_btn_Random 0");
        Assert.Equal(1, PlayerData.Gems);
        scene.Run("tap MenuOfferWall/9 Offer_btn_Random 0");
        Assert.Equal(1, PlayerData.Gems);
        Assert.Equal(100, PlayerData.Coins);
    }

    [Fact]
    public void OptionsMusicFollowsSliderAndIsSavedOnBack()
    {
        TestScene scene = new TestScene();
        // The slider must change the main camera's AudioSource volume at once, but the saved
        // PlayerData.Music is only checked after Back is tapped.
        scene.Run("open MenuOptions", "set MenuOptions/MusicSlider.sliderValue 0.25");
        Assert.StartsWith("Version: " + CurrentBundleVersion.version, Text("MenuOptions/versionText"));
        Assert.Equal(0.25f, CameraManager.Instance.MainCamera.GetComponent<AudioSource>().volume);
        scene.Run("tap MenuOptions/BackButton");
        Assert.Equal(0.25f, PlayerData.Music);
    }

    [Fact]
    public void SwipeReachesListeners()
    {
        TestScene scene = new TestScene();
        InputManager.Swipe swiped = InputManager.Swipe.None;
        // The handler keeps the last swipe it was given, so the assert sees the most recent
        // TouchSwipe argument.
        InputManager.Instance.TouchSwipe += (sender, swipe) => swiped = swipe;
        scene.Run("swipe up");
        Assert.Equal(InputManager.Swipe.Up, swiped);
    }

    [Fact]
    public void CostumeUnlockIsSavedSecurelyAndFreeCostumeIsUnlocked()
    {
        new TestScene();
        // In a fresh scene Raver is expected to count as unlocked without any purchase.
        Assert.True(AGCharacterData.GetDataForName("Raver").IsUnlocked);
        // Astro is unlocked by character type but checked by ID 2, so both lookups must reach the
        // same data.
        AGCharacterData.GetDataForType(GranRunCharacters.CharacterNames.Astro).Unlock();
        Assert.True(AGCharacterData.GetDataForID(2).IsUnlocked);
        // The plain PlayerPrefs int under Astro's UnlockKey stays 0, so the unlock must not be
        // stored there as a plain int.
        Assert.Equal(0, PlayerPrefs.GetInt(AGCharacterData.Astro.UnlockKey));
    }

    [Fact]
    public void DoubleCoinsPurchaseAnswersUnpaidWithFailureDialog()
    {
        TestScene scene = new TestScene();
        // With no payment reply, tapping Double Coins must end in the failure message, and the
        // secure "dblCoins" value must stay 0.
        scene.Run("open MenuStore", "wait 1", "tap MenuStore/DoubleCoinsProduct");
        Assert.Equal("Purchase failed for: Double Coins", Dialogs.CurrentMessage);
        Assert.Equal(0, PlayerData.GetIntSecure("dblCoins"));
    }

    [Fact]
    public void BannerShowsOnceAndHides()
    {
        TestScene scene = new TestScene();
        // A second show request while a banner is up must not log another show call.
        AVAdwhirlManager.Instance.ShowAdvertAtBase(AVAdwhirlManager.BannerAdSlot.MainMenu);
        AVAdwhirlManager.Instance.ShowAdvertAtTop(AVAdwhirlManager.BannerAdSlot.LevelEnd);
        Assert.Single(scene.Lines("GoogleAdMob.ShowAdvertAtBase"));
        AVAdwhirlManager.Instance.HideAdvert();
        Assert.False(AVAdwhirlManager.Instance.IsAdvertShowing());
        // Only once the banner is hidden does the top request get through, which gives exactly one
        // ShowAdvertAtTop line in total.
        AVAdwhirlManager.Instance.ShowAdvertAtTop(AVAdwhirlManager.BannerAdSlot.LevelEnd);
        Assert.Single(scene.Lines("GoogleAdMob.ShowAdvertAtTop"));
    }

    [Fact]
    public void RewardedVideoEventsReachTheReceiver()
    {
        TestScene scene = new TestScene();
        bool closed = false;
        // The close callback is set on the receiver before the ad is shown, so the
        // OnRewardedVideoAdClosed message must reach it.
        AdMobRewardVideInterface.GetRewardReciver().onRewardedVideoAdClosed = () => closed = true;
        AdMobRewardVideInterface.Instance().ShowRewardVideoAd();
        // The reward message carries 25, yet one gem is expected.
        scene.Run("open MenuOfferWall", "wait 1", "send AdMobRewardVideoReceiver OnRewarded 25", "send AdMobRewardVideoReceiver OnRewardedVideoAdClosed x");
        Assert.Equal(1, PlayerData.Gems);
        Assert.True(closed);
        Assert.Single(scene.Lines("AdmobRewardMediation.ShowRewardVideoAd"));
        // Once a load-failed message has been sent, tapping the random offer must show "Ad Failed"
        // instead of paying.
        scene.Run("send AdMobRewardVideoReceiver OnRewardedVideoAdFailedToLoad x", "tap MenuOfferWall/9 Offer_btn_Random 0");
        Assert.Equal("Ad Failed", Dialogs.CurrentTitle);
    }

    [Fact]
    public void AnalyticsEventsReachTheBridge()
    {
        TestScene scene = new TestScene();
        GA.Event(GAFlag.Purchase, "Character", "Cone");
        GoogleAnalytics.Instance.LogPageView("Store");
        scene.Run("open MenuPlay", "send GamePlayer KillPlayer false");
        // The event is expected to be logged with a value of 0, since GA.Event was given none.
        Assert.Single(scene.Lines("GoogleAnalytics.SendEvent(Purchase, Character, Cone, 0)"));
        Assert.Single(scene.Lines("GoogleAnalytics.SendCurrentScreenName(Store)"));
        // A fresh scene counts as a first open, so a death logs a FirstOpen event.
        Assert.Single(scene.Lines("GoogleAnalytics.SendEvent(FirstOpen"));

        // Seeding NumTimesOpenedApp as 1 must stop the FirstOpen event.
        scene = new TestScene("i\tNumTimesOpenedApp\t1");
        scene.Run("open MenuPlay", "send GamePlayer KillPlayer false");
        Assert.Empty(scene.Lines("GoogleAnalytics.SendEvent(FirstOpen"));
    }

    [Fact]
    public void PushRegistrationAnswerRegistersUntilUnregistered()
    {
        TestScene scene = new TestScene();
        Assert.False(AVNotificationManager.IsRegistered());
        // Registration is made by sending the token message to the notification object, not by a
        // direct call.
        scene.Run("send TorriRo.AVNotificationManager GcmidRegistered token1");
        Assert.True(AVNotificationManager.IsRegistered());
        AVNotificationManager.UnregisterPushNotifications();
        Assert.False(AVNotificationManager.IsRegistered());
        // A local notification with the payload "daily" is expected to be logged under
        // Notifications/Local, using the payload as the label.
        scene.Run("send NotificationReciver ReciveLocalNotification daily");
        Assert.Single(scene.Lines("GoogleAnalytics.SendEvent(Notifications, Local, daily, 0)"));
    }

    [Fact]
    public void LeaderboardsOpenFromTheDeathScreen()
    {
        TestScene scene = new TestScene();
        // After a death and a 3-second wait, the death menu's GameCenterButton must open the
        // leaderboards exactly once.
        scene.Run("open MenuPlay", "send GamePlayer KillPlayer false", "wait 3", "tap MenuDeath/GameCenterButton");
        Assert.Single(scene.Lines("GameServices.ShowLeaderboards"));
    }

    [Fact]
    public void HouseAdvertPressedOpensStorePage()
    {
        // AskedToRate is seeded as 1, so the first death offers the house advert instead of a
        // rating request.
        TestScene scene = new TestScene("i\tAskedToRate\t1");
        scene.Run("open MenuPlay", "send GamePlayer KillPlayer false", "wait 2");
        Assert.Equal("Check This Out!", Dialogs.CurrentTitle);
        scene.Run("answer yes");
        Assert.Single(scene.Lines("OpenURL: market://details?id=com.example.housead"));
    }

    [Fact]
    public void RatingAskedOnSecondDeathAndYesOpensStorePage()
    {
        TestScene scene = new TestScene();
        // The first death must show no dialog, and Play Again must put the game back into Playing.
        scene.Run("open MenuPlay", "send GamePlayer KillPlayer false", "wait 2", "tap MenuDeath/PlayAgainButton", "wait 1");
        Assert.Equal(GameState.Playing, GameData.GameState);
        Assert.False(Dialogs.IsShowingDialog());
        // The second death is the one expected to ask for a store rating.
        scene.Run("send GamePlayer KillPlayer false", "wait 2");
        Assert.Equal("Add A Market Rating!", Dialogs.CurrentTitle);
        scene.Run("answer yes");
        Assert.Single(scene.Lines("OpenURL: amzn://apps/android?p=com.torriro.zombierun"));
    }

    [Fact]
    public void TweetAnswerReachesCompletionOnce()
    {
        TestScene scene = new TestScene();
        int tweets = 0;
        AVTwitterUnity.Instance.PostMessage("hello", "http://example.com", new[] { "tag" }, () => tweets++);
        // The same UserSentTweet message is sent twice, but the completion callback must run only
        // once.
        scene.Run("send AVTwitterObject UserSentTweet x", "send AVTwitterObject UserSentTweet x");
        Assert.Equal(1, tweets);
    }

    [Fact]
    public void ConfirmBoxAnswerNoKeepsTheRunGoing()
    {
        TestScene scene = new TestScene();
        // Answering no must close the dialog, keep the pause menu up and leave the player alive.
        scene.Run("open MenuPlay", "tap MenuPlay/PauseButton", "tap MenuPause/MainMenuButton", "answer no");
        Assert.False(Dialogs.IsShowingDialog());
        Assert.True(NMenuManager.Manager.PauseMenu.IsPanelShowing());
        Assert.False(Object.FindObjectOfType<GamePlayer>().IsDead);
    }

    [Fact]
    public void CarsCrossTheCellWrapAndAreRecycled()
    {
        // Two car clones are expected, at z -3 and 0 once rounded and sorted.
        TestScene scene = new TestScene().Run("cell East ChavBash 2");
        GameObject[] meshes = PlayerLoop.RootObjects.Where(go => go.name == "Car(Clone)").ToArray();
        Assert.Equal(new[] { -3f, 0f }, meshes.Select(m => (float)Math.Round(m.transform.position.z)).OrderBy(z => z));
        // Moving to another cell must deactivate the same car objects rather than destroy them.
        scene.Run("cell North");
        Assert.All(meshes, m => Assert.False(m.activeSelf));
    }

    [Fact]
    public void EditorHelpersClampTheirValues()
    {
        // OnDrawGizmos is sent first, then SpawnChance is set above its range.
        new TestScene().Run("cell East", "send Cell(Clone) OnDrawGizmos", "set CellSceneryObject.SpawnChance 150");
        CellCollisionArea area = Find<CellCollisionManager>("Cell(Clone)").CollisionAreas[1];
        // The second collision area is expected to have length 0 to 1 and lean 0.27 to -0.27 after
        // the gizmo pass.
        Assert.Equal(new[] { 0f, 1f, 0.27f, -0.27f }, new[] { area.LengthStart, area.LengthEnd, area.LeanStart, area.LeanEnd });
        // Setting 150 must read back as 100, so SpawnChance is capped at 100.
        Assert.Equal(100, Find<CellSceneryObject>("Cell(Clone)/Scenery").SpawnChance);
    }
}
