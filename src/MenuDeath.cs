using System;
using System.Collections;
using System.Text;
using UnityEngine;
using UnityEngine.Advertisements;
using Random = UnityEngine.Random;
using Object = UnityEngine.Object;
#if ACEWINDOWS
using TorriRo.WindowsPlugin;
#endif

#if UNITY_EDITOR
using UnityEditor;
#endif
using System.Collections.Generic;

public class MenuDeath : IMenu
{
    private const float ADVERT_HEIGHT_OFFSET = -25.0f;
    private const float AMAZON_ADVERT_HEIGHT_OFFSET = -10.0f;
    private const float CharacterSelectHeight = 0.05f;
    private const float CharacterSelectDistance = 0.125f;
    private const float CharacterSelectLargeSize = 1.6f;
    private const float CharacterSelectSmallSize = 0.6f;
    private const float CharacterSelectDotHeight = -0.01f;

    public GameIcons gameIcons;
    public GameObject MainPanelParent;
    public GameObject BottomButtonParent;
    public GameObject StoreItemsAvailableParent;
    public GameObject ScoreLabelsParent;
    public UILabel ScoreValueLabel;
    public UILabel DistanceValueLabel;
    public UILabel CoinValueLabel;
    public UILabel FacebookLoginLabel;
    public UILabel StoreItemsAvailableLabel;
    public ButtonEventHandler HomeButton;
    public ButtonEventHandler StoreButton;
    public ButtonEventHandler PlayAgainButton;
    public ButtonEventHandler FacebookButton;
    public ButtonEventHandler TwitterButton;
    public ButtonEventHandler GameCenterButton;
    public ButtonEventHandler FacebookTapToLoginButton;
    public ButtonEventHandler MoreCoinsButton;
    public ButtonEventHandler SocialTabOpenButton;
    public ButtonEventHandler SocialTabCloseButton;
    public ButtonEventHandler CostumeButtonHandler;
    public ButtonEventHandler MoreGamesButton;
    public UISprite facebookButtonSprite;
    public UISprite twitterButtonSprite;
    public Texture2D emptyFacebookProfile;
    public string[] costumeNames;
    public Transform costumeParent;
    private GameObject lastCostume;
    public Transform androidAdvertWeb;
    public ButtonEventHandler WebAdIPhoneButton;
    public ButtonEventHandler WebAdAndroidButton;
    public TweenPosition SocialTabPositionTween;
    public AnimationCurve SocialTabOutwardCurve;
    public GameObject offlineScoresParent;
    public UILabel score1;
    public UILabel score2;
    public UILabel score3;
    public FriendCollection FriendA;
    public FriendCollection FriendB;
    public FriendCollection FriendC;
    public GameObject FacebookFriendsParent;
    public GranRunCharacters Characters;
    public int CurrentSelectedSkin;
    private GameObject[] OrderedCharacters;
    private int advertShowTimes;
    private bool isTabDevice;
    private bool hasAttemptedToLogin;
    private int playerDeaths;
    private bool didGetMysteryBox;
    private bool hasLaunched;
    private bool shouldLaunchInterstital;
    private DateTime m_TimeOfLastInterstitial;
    private bool movingButtons;
    private DateTime m_CurrentTimePromo;
	private int deathAmounts = 0;


    #region Mono
    private float m_UIRatio = 1.0f;
    private bool didShowPromo;

    private bool hidden = true;

    private void Start()
    {
        isTabDevice = CheckIfTab();
        m_TimeOfLastInterstitial = System.DateTime.Now;
        InitEvents();
        DisableWebPlayerButtons();
        MoreCoinsButton.onTouchUpInside += MoreCoinsButtonOnClick;
        AdjustButtonsForAvailableScreenSpace();
        BottomButtonParent.transform.localPosition = new Vector3(0.0f, 50f * (1024.0f / Screen.height), 0.0f);
        FriendA.NameLabel.text = string.Empty;
        FriendA.PositionLabel.text = string.Empty;
        FriendA.ScoreLabel.text = string.Empty;
        FriendB.NameLabel.text = string.Empty;
        FriendB.PositionLabel.text = string.Empty;
        FriendB.ScoreLabel.text = string.Empty;
        FriendC.NameLabel.text = string.Empty;
        FriendC.PositionLabel.text = string.Empty;
        FriendC.ScoreLabel.text = string.Empty;
    }


    private void InitEvents()
    {
        SocialTabOutwardCurve = SocialTabPositionTween.animationCurve;
        SocialTabOpenButton.onTouchUpInside += SocialTabOpenClick;
        SocialTabCloseButton.onTouchUpInside += SocialTabCloseClick;
        CostumeButtonHandler.onTouchUpInside += OnCostumeButtonPress;
        HomeButton.onTouchUpInside += HomeButtonOnClick;
        StoreButton.onTouchUpInside += StoreButtonOnClick;
        PlayAgainButton.onTouchUpInside += PlayAgainButtonOnClick;
        GameCenterButton.onTouchUpInside += GameCenterButtonOnClick;
        TwitterButton.onTouchUpInside += TwitterButtonOnClick;
        MoreGamesButton.onTouchUpInside += OnMoreGamesPressed;
    }

    private void AdjustButtonsForAvailableScreenSpace()
    {
    }

    private void DisableWebPlayerButtons()
    {
    }

    private bool CheckIfTab()
    {
        string deviceModel = SystemInfo.deviceModel;

        return (deviceModel == "samsung GT-P5210" ||
            deviceModel == "samsung GT-P5200" ||
            deviceModel == "samsung SM-T210" ||
            deviceModel == "samsung SM-T311" ||
            deviceModel == "samsung SM-T210R" ||
            deviceModel == "samsung SM-T310" ||
            deviceModel == "samsung SM-T211" ||
            deviceModel == "samsung GT-P5220" ||
            deviceModel == "samsung SM-T315");
    }

    private void FacebookUpdateScores()
    {
            NGUITools.SetActive(FacebookLoginLabel.gameObject, false);
    }


    private void OnMoreGamesPressed(object sender, EventArgs e)
    {
        MenuWebBranding.OpenBox10Link();
    }

    private void Update()
    {
        if (IsPanelShowing())
        {
            BetterBannerAdjustment();
        }
    }

    #endregion

    private void AdjustButtonHeightForBannerAd()
    {

        if (hidden)
            return;

        float pos = AVAdwhirlManager.Instance.GetAdvertHeight() * (1280.0f / Screen.height);

        pos = Mathf.Max(pos + GetAndroidHeightOffset(), 0f);

        if (BottomButtonParent.transform.localPosition.y != pos)
            StartCoroutine(MoveBottomButtons(new Vector3(0.0f, pos, 0.0f)));
    }



    private float GetAndroidHeightOffset()
    {
        return ADVERT_HEIGHT_OFFSET;
    }


    private void BetterBannerAdjustment()
    {
        float pos = AVAdwhirlManager.Instance.GetAdvertHeight() * m_UIRatio;

        if (pos == 0)
        {
            pos = 20;
        }

        TorriRo.WindowsPlugin.Utility.DebugLog("Ad height: ", "" + pos);

        if (BottomButtonParent.transform.localPosition.y != pos)
            StartCoroutine(MoveBottomButtons(new Vector3(0.0f, pos, 0.0f)));

    }

    private void UpdateOfflineScores(int currentScore)
    {
        List<int> scoreList = new List<int>();
        scoreList.Add(PlayerPrefs.GetInt("OfflineScore1", 0));
        scoreList.Add(PlayerPrefs.GetInt("OfflineScore2", 0));
        scoreList.Add(PlayerPrefs.GetInt("OfflineScore3", 0));
        if (!scoreList.Contains(currentScore)) {
            scoreList.Add(currentScore);
        }

        scoreList.Sort();
        scoreList.Reverse();

        PlayerPrefs.SetInt("OfflineScore1", scoreList[0]);
        PlayerPrefs.SetInt("OfflineScore2", scoreList[1]);
        PlayerPrefs.SetInt("OfflineScore3", scoreList[2]);
    }

    private void SetOfflineText()
    {
        if (offlineScoresParent != null) {
            offlineScoresParent.SetActive(true);
            if (score1 != null) {
                score1.text = PlayerPrefs.GetInt("OfflineScore1").ToString();
            }
            if( score2 != null) {
                score2.text = PlayerPrefs.GetInt("OfflineScore2").ToString();
            }
            if (score3 != null) {
                score3.text = PlayerPrefs.GetInt("OfflineScore3").ToString();
            }
        }
    }

    public override void Show()
    {
        UIRoot root = FindObjectOfType<UIRoot>();
        m_UIRatio = root.manualHeight / (float)Screen.height;        
        base.Show();
        UpdateOfflineScores((int)GameData.ScoreThisRun);
        SetOfflineText();

        androidAdvertWeb.transform.localPosition = new Vector3(-120, 0.0f, 0.0f);
        AVAdwhirlManager.Instance.ShowAdvertAtBase(AVAdwhirlManager.BannerAdSlot.MainMenu);

        int costumeIndex = Random.Range(0, costumeNames.Length);
        if(lastCostume != null) {            
            Object.Destroy(lastCostume);
            lastCostume = (GameObject)Instantiate(Resources.Load("CostumeDeath/"+costumeNames[costumeIndex]));
            Vector3 posi = new Vector3(-153, -69, -79);
            Vector3 scale = new Vector3(1131, 1131, 1131);
            lastCostume.transform.parent = costumeParent;
            lastCostume.transform.localPosition = posi;
            lastCostume.transform.localScale = scale;
        } else {
            lastCostume = (GameObject)Instantiate(Resources.Load("CostumeDeath/"+costumeNames[costumeIndex]));
            Vector3 posi = new Vector3(-153, -69, -79);
            Vector3 scale = new Vector3(1131, 1131, 1131);
            lastCostume.transform.parent = costumeParent;
            lastCostume.transform.localPosition = posi;
            lastCostume.transform.localScale = scale;
        }

        Resources.UnloadUnusedAssets();

        NGUITools.SetActive(SocialTabOpenButton.gameObject, true);
        NGUITools.SetActive(SocialTabCloseButton.gameObject, false);
        ScoreValueLabel.text = "0";
        DistanceValueLabel.text = "0m";
        CoinValueLabel.text = "0";
        SocialTabPositionTween.gameObject.transform.localPosition = new Vector3(-515, 0.0f, 0.0f);        

        UpdateNumUpgradesAvailable();

        StartCoroutine(AnimatedShow());

        AchievementData.SendAchievementsToGameCenter();

        NGUITools.SetActive(MoreGamesButton.gameObject, false);
        MoreGamesButton.transform.localPosition = new Vector3(0.0f, 117.0f, 0.0f);
        PlayAgainButton.transform.localPosition = new Vector3(149, 0, 0);

        var numberOfRuns = PlayerPrefs.GetInt("TotalNumberOfRuns", 0);
        numberOfRuns++;

		int launchCount = PlayerPrefs.GetInt("NumTimesOpenedApp", 0);
			if (launchCount <= 1) {
				GA.Event("FirstOpen", "RunsCompleted", numberOfRuns.ToString(), 0);
			}

        if (numberOfRuns % 5 == 0)
        {
            GA.Event("Runs", "RunsCompleted", numberOfRuns.ToString(), 0);
        }

        PlayerPrefs.SetInt("TotalNumberOfRuns", numberOfRuns);
    }

    public override void Hide()
    {
        base.Hide();
        gameIcons.HideDeathScreen();

        if (lastCostume != null)
        {
            Object.Destroy(lastCostume);
        }
        Resources.UnloadUnusedAssets();

        AVInterstitialManager.Instance.CancelAutoShowInterstitial(true);
        AVAdwhirlManager.Instance.HideAdvert();
    }

    public void UpdateNumUpgradesAvailable()
    {
        int numberOfUpgrades = 0;

        if (GameData.TimeSlowLevel < GameConstants.UpgradeMaxLevel && GameData.CoinsToSpend >= PlayerData.TimeSlowPrices[GameData.TimeSlowLevel])
        {
            numberOfUpgrades++;
        }
        if (GameData.SprintLevel < GameConstants.UpgradeMaxLevel && GameData.CoinsToSpend >= PlayerData.SprintPrices[GameData.SprintLevel])
        {
            numberOfUpgrades++;
        }
        if (GameData.InvincibilityLevel < GameConstants.UpgradeMaxLevel && GameData.CoinsToSpend >= PlayerData.InvincibilityPrices[GameData.InvincibilityLevel])
        {
            numberOfUpgrades++;
        }
        if (GameData.CoinMultiplierLevel < GameConstants.UpgradeMaxLevel && GameData.CoinsToSpend >= PlayerData.CoinMultiplierPrices[GameData.CoinMultiplierLevel])
        {
            numberOfUpgrades++;
        }
        if (GameData.MagnetLevel < GameConstants.UpgradeMaxLevel && GameData.CoinsToSpend >= PlayerData.MagnetPrices[GameData.MagnetLevel])
        {
            numberOfUpgrades++;
        }
        if (GameData.TripleValueLevel < GameConstants.UpgradeMaxLevel && GameData.CoinsToSpend >= PlayerData.TripleValuePrices[GameData.TripleValueLevel])
        {
            numberOfUpgrades++;
        }

        if (numberOfUpgrades > 0)
        {
            StoreItemsAvailableLabel.text = numberOfUpgrades.ToString();
            StoreItemsAvailableParent.SetActive(true);
        }
        else
        {
            StoreItemsAvailableParent.SetActive(false);
        }
    }

    private void PlayAgainButtonOnClick(object sender, EventArgs e)
    {
        if (m_Animating == false)
        {
            Flurry.TrackEvent("LevelEndNav", "Play", "Button");
            AudioManager.Manager.PlaySound(AudioManager.Manager.MenuBongoTry);
            StartCoroutine(AnimatedHide(delegate() {
                NMenuManager.Manager.PopMenu(false);
                NMenuManager.Manager.RestartGame();
                NMenuManager.Manager.DisplayPlayMenu();
            }));
        }
    }

    private void StoreButtonOnClick(object sender, EventArgs e)
    {
        if (m_Animating == false)
        {
            Flurry.TrackEvent("LevelEndNav", "Store", "Button");
            AudioManager.PlayMenuForward();
            StartCoroutine(AnimatedHide(delegate() {
                NMenuManager.Manager.DisplayStoreMenu();
            }));
        }
    }

    private void HomeButtonOnClick(object sender, EventArgs e)
    {
        if (m_Animating == false)
        {
            Flurry.TrackEvent("LevelEndNav", "Home", "Button");
            AudioManager.PlayMenuBack();
            StartCoroutine(AnimatedHide(delegate() {
                NMenuManager.Manager.PopMenu();
                NMenuManager.Manager.EndGame();
            }));
        }
    }

    public override void OnBackButtonPressed()
    {
        HomeButtonOnClick(null, null);
    }

    private void SocialTabOpenClick(object sender, System.EventArgs e)
    {
        StartCoroutine( OpenSocialTab() );
        Flurry.TrackEvent("SocialTabOpen");
    }

    private void SocialTabCloseClick(object sender, System.EventArgs e)
    {
        StartCoroutine( CloseSocialTab() );
    }

    private void MoreCoinsButtonOnClick(object sender, System.EventArgs e)
    {
        if (Advertisement.IsReady()) {
            AudioManager.StopAllAudio();
            var options = new ShowOptions { resultCallback = VideoAdRewardCallback };
            Advertisement.Show(string.Empty, options);
        }
        else
        {
            AVMsgBox.Show("Ad Failed", "Video Ad is not available, make sure you're connected to the internet!");
        }
    }

    private void VideoAdRewardCallback(ShowResult result)
    {
        if (result == ShowResult.Finished)
        {
            AGRewards.AwardGems(1);
        }        
        AudioManager.PlayAmbientStreet();
    }

    private void GameCenterButtonOnClick(object sender, System.EventArgs e)
    {
        if (IsPanelShowing())
        {
            AVGameCenterUnity.ShowLeaderboards();
            Flurry.TrackEvent("OpenGameCenter", "Level End", "Location");
        }
    }

    private void TwitterButtonOnClick(object sender, System.EventArgs e)
    {
        if (IsPanelShowing())
        {
            if (PlayerData.TwitterLiked == 0)
            {
                AVTwitterUnity.Instance.PostMessage("I'm playing Angry Gran Run on my phone! Get it at", "http://bit.ly/RBnqnX", new string[] { "AngryGran" });
                PlayerData.TwitterLiked = 1;
                PlayerData.Coins += 250;
                NMenuManager.Manager.UpdateMenuCoinDisplay();
                AudioManager.PlayShopUpgrade();
                AudioManager.PlayMenuForward();
                SetTwitterAsPostScore();
                Flurry.TrackEvent("SocialLogin", "Twitter", "Platform", "Level End Button", "Location");
                PlayerData.SaveAll();
            }
            else if (!GameData.HasPostedToTwitter)
            {
                GameData.HasPostedToTwitter = true;

                StringBuilder tweetMessage = new StringBuilder();

                tweetMessage.Append("I just got a score of ");
                tweetMessage.Append(AVUtility.NumberWithCommas((int)GameData.ScoreThisRun));
                tweetMessage.Append(" in Angry Gran Run! Try and beat me by getting it at");

                AVTwitterUnity.Instance.PostMessage(tweetMessage.ToString(), "http://bit.ly/OMoe8V", new string[] { "AngryGran" });

                Flurry.TrackEvent("SocialShare", "Twitter", "Platform", "Level End Button", "Location");
            }
            AudioManager.PlayMenuForward();
        }
    }

    private void OnCostumeButtonPress(object sender, System.EventArgs e)
    {
        if (m_Animating == false)
        {
        Flurry.TrackEvent("LevelEndNav", "Costumes", "Button");
        AudioManager.PlayMenuForward();
        StartCoroutine(AnimatedHide(delegate()
        {
            NMenuManager.Manager.DisplayCostumePanel();
        }));
        }
    }

    private void SetFacebookAsLogin()
    {
        NGUITools.SetActive(FacebookButton.gameObject, true);
        UIImageButton button = FacebookButton.GetComponent<UIImageButton>();
        facebookButtonSprite.spriteName = "button-facebook250sml-normal";
        button.normalSprite = "button-facebook250sml-normal";
        button.hoverSprite = "button-facebook250sml-normal";
        button.pressedSprite = "button-facebook250sml-press";
        facebookButtonSprite.transform.localScale = new Vector3(160, 116, 0);
    }

    private void SetFacebookAsPostScore()
    {
        NGUITools.SetActive(FacebookButton.gameObject, true);
        UIImageButton button = FacebookButton.GetComponent<UIImageButton>();
        facebookButtonSprite.spriteName = "button-facebook-postscore";
        button.normalSprite = "button-facebook-postscore";
        button.hoverSprite = "button-facebook-postscore";
        button.pressedSprite = "button-facebook-postscore-press";

        facebookButtonSprite.transform.localScale = new Vector3(129, 95, 0); 
    }

    private void SetTwitterAsLogin()
    {
    }

    private void SetTwitterAsPostScore()
    {
    }

    private IEnumerator OpenSocialTab()
    {
        SocialTabCloseButton.gameObject.SetActive(true);
        yield return new WaitForSeconds(0.05f);
        SocialTabOpenButton.gameObject.SetActive(false);
        SocialTabPositionTween.Reset();
        SocialTabPositionTween.gameObject.transform.localPosition = new Vector3(-515f, 0f, 0f);
        SocialTabPositionTween.from = new Vector3(-515f, 0f, 0f);
        SocialTabPositionTween.to = new Vector3(0f, 0f, 0f);
        SocialTabPositionTween.duration = 0.3f;
        SocialTabPositionTween.animationCurve = SocialTabOutwardCurve;
        SocialTabPositionTween.enabled = true;        
        SocialTabPositionTween.Play(true);
    }

    private IEnumerator CloseSocialTab()
    {
        SocialTabOpenButton.gameObject.SetActive(true);
        yield return new WaitForSeconds(0.05f);
        SocialTabCloseButton.gameObject.SetActive(false);
        SocialTabPositionTween.animationCurve = new AnimationCurve();
        AVUtility.TweenPositionEaseInOut(SocialTabPositionTween.gameObject, 0.15f, new Vector3(-515f, 0f, 0f));
    }

    private IEnumerator MoveBottomButtons(Vector3 pos)
    {
        if (movingButtons)
        {
            yield break;
        }

        movingButtons = true;

        AVUtility.TweenPositionEaseInOut(BottomButtonParent, 0.2f, pos);

        yield return new WaitForSeconds(0.2f);

        movingButtons = false;
    }

    private IEnumerator AnimatedShow()
    {
        m_Animating = true;
        MainPanelParent.transform.localPosition = new Vector3(0.0f, 1000.0f, 0.0f);        
        BottomButtonParent.transform.localPosition = new Vector3(0.0f, -240.0f, 0.0f);
        AVUtility.TweenPositionEaseInOut(MainPanelParent, TWEEN_POSITION_TIME, new Vector3(0.0f, -85.0f, 0.0f));

        if (GameData.HasSeenDeathScreenThisRun == false)
        {
            yield return StartCoroutine(TallyScores());
        }
        else
        {
            ScoreValueLabel.text = GameData.ScoreThisRun.ToString("N0");
            DistanceValueLabel.text = GameData.DistanceThisRun.ToString("N0") + "m";
            CoinValueLabel.text = GameData.CoinsCollectedOnRun.ToString("N0");

            if (NGUIResolutionManager.CurrentRatioType != NGUIResolutionManager.RatioType.r3x2 && NGUIResolutionManager.CurrentRatioType != NGUIResolutionManager.RatioType.r4x3) {
                gameIcons.OpenDeathScreen();
            }
        }

        yield return new WaitForSeconds(0.13333334f);

        hidden = false;
        m_Animating = false;
        
    }
    public void SavePromoTime() {
        PlayerPrefs.SetString(AVUtility.ScrambleStringFlip("PromoTime"), System.DateTime.Now.ToString());
        PlayerPrefs.Save();
    }
    
    public void LoadPromoTime() {        
        if (PlayerPrefs.GetString(AVUtility.ScrambleStringFlip("PromoTime"), string.Empty) != string.Empty) {
            m_CurrentTimePromo = System.DateTime.Parse(PlayerPrefs.GetString(AVUtility.ScrambleStringFlip("PromoTime"), string.Empty));
        } else {
            m_CurrentTimePromo = System.DateTime.Now;
        }
        SavePromoTime();
    }
    
    private void OpenPromo() {
        NMenuManager.Manager.DisplayPromotionMenu();
    }
    private IEnumerator AnimatedHide(System.Action finishAction)
    {
        hidden = true;
        m_Animating = true;

        AVAdwhirlManager.Instance.HideAdvert();

        AVUtility.TweenPositionEaseInOut(MainPanelParent, TWEEN_POSITION_TIME, new Vector3(0.0f, 1000.0f, 0.0f));
        AVUtility.TweenPositionEaseInOut(BottomButtonParent, TWEEN_POSITION_TIME, new Vector3(0.0f, -240.0f, 0.0f));

        yield return new WaitForSeconds(TWEEN_POSITION_TIME);

        finishAction();
        m_Animating = false;
    }

    private IEnumerator TallyScores() {
        AudioManager.StartCoinCountAudio();

        yield return new WaitForSeconds(TWEEN_POSITION_TIME);

        yield return StartCoroutine(TallyScoreLabel((int)GameData.ScoreThisRun, ScoreValueLabel, new Vector3(-201.0f, -60.0f, 0.0f)));
        yield return StartCoroutine(TallyScoreLabel(GameData.DistanceThisRun, DistanceValueLabel, new Vector3(0.5f, -60.0f, 0.0f)));
        yield return StartCoroutine(TallyScoreLabel(GameData.CoinsCollectedOnRun, CoinValueLabel, new Vector3(198.0f, -60.0f, 0.0f)));        
        
        LoadPromoTime();

        didShowPromo = false;

        if(GameData.DistanceThisRun > 100000 )
        {
            GameConstants.hasCompletedMeters = true;
        }

        if(ShouldShowPromo) {
            OnPostTally();
        }

        AudioManager.StopSoundEffects();
        AudioManager.EndCoinCountAudio();

        GameData.HasSeenDeathScreenThisRun = true;

        yield break;
    }

    private bool ShouldShowPromo{
        get { return !GameData.IsInTutorial && (didShowPromo == false); }
    }

    private void OnPostTally()
    {
        playerDeaths++;
        PlayerData.NumTimesPlayed++;

        shouldLaunchInterstital = false;

        if (GameData.hasGotMysteryBoxTokenThisRun)
        {
            NMenuManager.Manager.DisplayMysteryBox();
        }
        else
        {
            if (!AVRatingsManager.Manager.HasRated())
            {
                advertShowTimes++;

                if( advertShowTimes >= 2 )
                {
                    AVRatingsManager.Manager.AskToRate();
                }
                                                
            }
            else
            {
                

                if (isTabDevice)
                {
                    TorriRo.Debug.Trace("Try show interstitial: " + (System.DateTime.Now - m_TimeOfLastInterstitial).ToString());

                    if (System.DateTime.Now - m_TimeOfLastInterstitial >= System.TimeSpan.FromSeconds(90))
                    {
                        m_TimeOfLastInterstitial = System.DateTime.Now;
                        AVInterstitialManager.Instance.ShowInterstitial(true);
                        playerDeaths = 0;
                    } else {
                        if (NGUIResolutionManager.CurrentRatioType != NGUIResolutionManager.RatioType.r3x2 && NGUIResolutionManager.CurrentRatioType != NGUIResolutionManager.RatioType.r4x3) {
                            gameIcons.OpenDeathScreen();
                        }
                    }
                }
                else
                {
                    if (NMenuManager.Manager.ShowAdvert(AVHouseAdManager.Manager.GetAdFromSlot("DeathScreenPopup")))
                    {
                        TorriRo.Debug.Trace("Shown house ad");
                    }
                    else
                    {
                        TorriRo.Debug.Trace("Try show interstitial: " + (System.DateTime.Now - m_TimeOfLastInterstitial).ToString());

                        if (System.DateTime.Now - m_TimeOfLastInterstitial >= System.TimeSpan.FromSeconds(90))
                        {
                            m_TimeOfLastInterstitial = System.DateTime.Now;
                            AVInterstitialManager.Instance.ShowInterstitial(true);
                            playerDeaths = 0;
                        } else {
                            
                            if (NGUIResolutionManager.CurrentRatioType != NGUIResolutionManager.RatioType.r3x2 && NGUIResolutionManager.CurrentRatioType != NGUIResolutionManager.RatioType.r4x3) {
                                gameIcons.OpenDeathScreen();
                            }
                        }
                    }
                }
                
            }
        }
    }

    private bool ShowResourcePackPromo() {
        if (PlayerPrefs.GetInt("somegreatkey", 0) == 0) {
            int showPromoKey = (PlayerPrefs.GetInt("ResourcePromoKey", 0)) + 1;
            PlayerPrefs.SetInt("ResourcePromoKey", showPromoKey);

            if (showPromoKey == 5) {
                if (NMenuManager.Manager.GetResourcePackPromoMenu().HasShown() == false || (NMenuManager.Manager.GetResourcePackPromoMenu().HasShown() == true && NMenuManager.Manager.GetResourcePackPromoMenu().HasCompleted())) {
                    NMenuManager.Manager.DisplayResourcePackPromoMenu();
                    return true;
                }
            } else if (showPromoKey >= 50) {
                PlayerPrefs.SetInt("ResourcePromoKey", 5);
                NMenuManager.Manager.DisplayResourcePackPromoMenu();
                return true;
            }
        }

        return false;
    }

    private IEnumerator TallyScoreLabel(int scoreForStat, UILabel label, Vector3 labelPosition)
    {
        bool upDown = false;
        bool upDownEx = false;
        float upDownMod = 2.0f;
        float timeMod = 1.5f;

        int shownScore = 0;

        while (shownScore < scoreForStat)
        {
            shownScore += (int)Mathf.Max(1.0f, scoreForStat * (Time.deltaTime * timeMod));

            if (shownScore > scoreForStat)
            {
                shownScore = scoreForStat;
            }

            label.transform.localPosition = labelPosition + new Vector3(0.0f, (upDown) ? (-upDownMod) : (upDownMod), 0.0f);

            if (upDownEx)
            {
                upDown = !upDown;
                upDownEx = false;
            }
            else
            {
                upDownEx = true;
            }

            label.text = shownScore.ToString("N0");
                
            yield return new WaitForEndOfFrame();
        }

        label.transform.localPosition = labelPosition;

        NMenuManager.Manager.FireMenuParticles(label.transform.position);
    }

    void CheckForCharacterPromo() {
        int showPromoIndex = PlayerPrefs.GetInt("SpecialShown", 0);
        MenuPromotion promo = NMenuManager.Manager.GetPromoMenu();
        MenuCostume costumeMenu = NMenuManager.Manager.GetCostumeMenu();
        GranRunCharacters.CharacterData data = costumeMenu.Characters.GetCharacterDataForPrefab(costumeMenu.Characters.GetCharacterEnum(promo.costumeID));

        if (costumeMenu.Characters.IsCharacterLocked(data.characterName) && promo.isSpecialEnabled) {
            if (showPromoIndex == 0) {
                didShowPromo = true;
                PlayerPrefs.SetInt("SpecialShown", showPromoIndex + 1);
                PlayerPrefs.Save();
                OpenPromo();
            } else if (showPromoIndex < 3) {
                if ((System.DateTime.Now.Date - m_CurrentTimePromo.Date).TotalDays >= 1) {
                    didShowPromo = true;
                    PlayerPrefs.SetInt("SpecialShown", showPromoIndex + 1);
                    PlayerPrefs.Save();
                    OpenPromo();
                }
            } else if (PlayerPrefs.GetInt("SpecialShown", 0) < 6) {
                if ((System.DateTime.Now.Date - m_CurrentTimePromo.Date).TotalDays >= 2) {
                    didShowPromo = true;
                    PlayerPrefs.SetInt("SpecialShown", showPromoIndex + 1);
                    PlayerPrefs.Save();
                    OpenPromo();
                }
            }
        } 
    }

    public override string ToString() {
        return "Level End";
    }

    [System.Serializable]
    public class FriendCollection
    {
        public GameObject ParentObject;
        public UILabel PositionLabel;
        public UILabel NameLabel;
        public UILabel ScoreLabel;
        public UITexture ProfilePictureTexture;
    }
}
