/*
 * Runs a scrollable offer wall menu whose tiles pay coins, gems or a video reward. Start hooks up
 * the video ad callbacks, builds the video tile, calls CreateOfferButtons, and starts a 2-second
 * poll that switches the video tile from its loading icon to its ready icon. Each tile click
 * passes through the handler added in CreateOfferButton to that tile's own action. Payouts go
 * through CompleteReward, which pays by the tile's reward type and can remove the tile. Show and
 * the back handler run staggered slide tweens guarded by m_Animating, and a static instance lets
 * AwardRandomVideoReward refresh the video tile's label.
 */
#define DEBUG_TRACE
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using TorriRo;

using Advertisements = UnityEngine.Advertisements;

public partial class MenuOfferWall : IMenu
{
	/// <summary>
	/// Coin amounts for the social offers; the follow and tweet amounts are paid by
	/// CheckForUncollectedRewards.
	/// </summary>
	private const int Facebook_Like_Reward = 1000;
	private const int Twitter_Follow_Reward = 1000;
	private const int Twitter_Tweet_Reward = 500;
	private const int TweetResetTimeInHours = 12;

	/// <summary>
	/// Set in Start so the static AwardRandomVideoReward can refresh the video tile's label; while
	/// it is null that refresh is skipped.
	/// </summary>
	private static MenuOfferWall m_Instance;
	
	public ButtonEventHandler  BackButton;

	public GameObject ScrollPanel;

	public GameObject ButtonParentObject;
	
	public UITable ScrollTable;

	/// <summary>
	/// Every tile made by CreateOfferButton, in creation order. Each tile's name index comes from
	/// this count, and CompleteReward and DestroyRewardButtons remove entries together with their
	/// objects.
	/// </summary>
	private List<OfferWallSlot> m_RewardButtons = new List<OfferWallSlot>();

	/// <summary>
	/// Target identifiers of house ad tiles already added in this session, so a target that appears
	/// in several ad slots gets only one tile.
	/// </summary>
	private List<string> HouseAdSlots = new List<string>();

	public AudioSource musicSource;
	
	public GameObject ScrollAnimatorParent;

	public GameObject RandomOfferTilePrefab;
	public GameObject GemOfferTilePrefab;
	public GameObject CoinOfferTilePrefabFacebook;
	public GameObject CoinOfferTilePrefabTwitter;

	private GameObject videoAdTable;
	private OfferWallSlot videoAdSlot;
	private GameObject videoAdTile;
	private GameObject videoAdLoading;

	const string FacebookRewardToCollectKey = "fb_reward_to_collect";

	const string TwitterFollowRewardToCollectKey = "twt_follow_reward_to_collect";

	const string TwitterTweetRewardToCollectKey = "twt_twt_to_reward_to_collect";

	const string FacebookLikeCheckKey = "fb_check_like";

	/// <summary>
	/// Prefix for a per-target PlayerPrefs flag that is set to 1 when a house ad reward is granted;
	/// flagged targets get no new tile.
	/// </summary>
	const string houseAdRewardsPrefixKey = "harwpk";

	private OfferWallSlot fbSlot;
	private OfferWallSlot twitterSlot;

	/// <summary>
	/// Set when the rewarded ad reports a load failure, which makes the video tile show a message
	/// instead of an ad. Any load, open or reward callback clears it.
	/// </summary>
	private bool rewardAdFailedToLoad = false;

	private VideoInterstitialSlot m_VideoInterstitialSlot;

	private PeriodicUpdater m_AdvertPeriodicUpdater;

	private static readonly string[] m_InterstitialKeys = {"110490", "rewardedVideoZone"};

	public Action OnRenterApp;
	private bool didClickFB = false;
	/// <summary>
	/// Callbacks queued to run on the next app resume; CompleteAnyResumeRewards runs them and then
	/// clears them.
	/// </summary>
	private Action OnAppResumeRewardCompletions;
	private bool hasGivenTwitter;
	private OfferWallSlot facebookOfferBtn;
	/// <summary>
	/// Clearing after the invoke means each queued completion runs on one resume only.
	/// </summary>
	private void CompleteAnyResumeRewards()
	{
		if (OnAppResumeRewardCompletions != null)
		{
			OnAppResumeRewardCompletions();
			OnAppResumeRewardCompletions = null;
		}
	}

	void Start()
	{
		// The video tile must exist before the periodic updater is created, because UpdateAdverts
		// reads videoAdTile and m_VideoInterstitialSlot.
		m_Instance = this;

		InitVideoRewardButton();

		//////// UNITY ADS INIIT ////////////////////////////////////////////////
		UnityEngine.Advertisements.Advertisement.Initialize ("110490", false);

		lastLoadedTime = Time.time - 100f;

		CreateOfferButtons();

		// Polls UpdateAdverts on a 2-second period, driven from Update.
		m_AdvertPeriodicUpdater = new PeriodicUpdater(UpdateAdverts, 2f);

		BackButton.onTouchUpInside += BackButtonOnClick;
	}

	/// <summary>
	/// Only a Finished result pays; skipped or failed shows grant nothing.
	/// </summary>
	void ShowResultCallback (Advertisements.ShowResult result)
	{
		if (result == Advertisements.ShowResult.Finished) {
			RewardRecived (string.Empty);
		}
	}

	private void InitVideoRewardButton()
	{
		m_VideoInterstitialSlot = VideoInterstitialManager.Instance.CreateVideoSlot<UnityAdsVideoSlot>("OfferWall", m_InterstitialKeys, true);

		// A completed interstitial video pays through the same random reward as the tile.
		m_VideoInterstitialSlot.OnGivenReward += () => AwardRandomVideoReward();

		AdMobRewardVideoReceiver receiver = AdMobRewardVideInterface.GetRewardReciver();
		receiver.onRewarded = RewardRecived;
		receiver.onRewardedVideoAdLoaded = RewardAdLoaded;
		receiver.onRewardedVideoAdOpened = RewardAdOpened;
		receiver.onRewardedVideoAdFailedToLoad = RewardAdFailed;

		// Priority 9 goes into the tile name and, because it is above zero, schedules a table
		// reposition. UpdateVideoRewardButton later replaces the label shown here.
		videoAdSlot = CreateOfferButton("Watch A Video", "Get 1 gem!", "i-icon-reward-playvideo", false, OfferWallSlot.eRewardType.Random, 0, VideoRewardButtonOnClick, 9, null, true);
		videoAdTile = videoAdSlot.transform.FindChild("TileIcon").gameObject;
		videoAdLoading = videoAdSlot.transform.FindChild("TileLoadIcon").gameObject;

		// The tile starts in the loading state. RewardAdLoaded hides the spinner, and
		// UpdateAdverts shows the icon once the interstitial slot is ready.
		videoAdTile.SetActive(false);
		videoAdLoading.SetActive(true);
	}

	void RewardRecived(string data)
	{
		// The tile stays, since it is reused for every video. Its Random type sends the payout to
		// AwardRandomVideoReward.
		CompleteReward(videoAdSlot, false);

		rewardAdFailedToLoad = false;
	}

	void RewardAdLoaded()
	{
		if ((videoAdLoading != null)) {
			videoAdLoading.SetActive(false);
		}

		rewardAdFailedToLoad = false;
	}

	void RewardAdOpened()
	{
		if ((videoAdLoading != null)) {
			// The loading icon comes back while an ad is open, so the tile reads as busy.
			videoAdLoading.SetActive(true);
		}

		rewardAdFailedToLoad = false;
	}

	void RewardAdFailed()
	{
		if ((videoAdLoading != null)) {
			videoAdLoading.SetActive(false);
		}
		rewardAdFailedToLoad = true;
	}

	void VideoRewardButtonOnClick(OfferWallSlot offerBtn)
	{
		// Shows an ad through Unity Ads with ShowResultCallback as its result handler. After a
		// reported load failure it shows a connection message instead.
		if (!rewardAdFailedToLoad) {
			var options = new Advertisements.ShowOptions();
			options.resultCallback = ShowResultCallback;
			Advertisements.Advertisement.Show(string.Empty, options);
		} else {
			AVMsgBox.Show ("Ad Failed", "Video Ad is not available, make sure you're connected to the internet!");
		}
	}

	private void UpdateFBSlot()
	{
		// The done state sticks: once either source says liked, the pref is written as 1, so later
		// calls tick the slot whatever PlayerData holds.
		if (PlayerPrefs.GetInt("OfferWallFacebookButton") == 1 || PlayerData.FacebookLiked == 1)
		{
			PlayerPrefs.SetInt("OfferWallFacebookButton", 1);
			PlayerPrefs.Save();
			
			fbSlot.CompleteTick();
		}
	}

	private void UpdateTwitterSlot()
	{
		if (PlayerPrefs.GetInt("OfferWallTwitterButton") == 1 || PlayerData.TwitterFollowed == 1)
		{
			PlayerPrefs.SetInt("OfferWallTwitterButton", 1);
			PlayerPrefs.Save();
			
			twitterSlot.CompleteTick();
		}
	}

	private void UpdateTwitter2Slot(bool canTweet)
	{
		// Only records the tweet offer as done in PlayerPrefs; nothing on screen changes here.
		if (PlayerPrefs.GetInt("OfferWallTwitter2Button") == 1 || !canTweet)
		{
			PlayerPrefs.SetInt("OfferWallTwitter2Button", 1);
			PlayerPrefs.Save();
		}
	}

	void AddHouseAdOfferButtons()
	{
		// Walks house ad slots OfferWallAd1, OfferWallAd2 and so on, stopping at the first missing
		// slot or after five tiles are added. A slot that is skipped still advances the counter.
		string slotPrefix = "OfferWallAd";
		int nextIteration = 1;
		int maxAdCount = 5;
		int adCount = 0;

		AVHouseAd advert = AVHouseAdManager.Manager.GetAdvertAtSlot(slotPrefix + nextIteration.ToString());

		while (advert != null && adCount < maxAdCount)
		{
			TorriRo.Debug.Trace("MenuOfferWall", advert.adURL);
			var adUri = advert.adURL;
			// The ad URL must split into title, info, amount and target. With a limit of 4, any
			// further '#' stays inside the target. For example "A#B#200#t" gives a 200-coin tile
			// for target t.
			var segments = adUri.Split (new char[] { '#' }, 4);
			if (segments.Length == 4) {

				int amount = 0;
				int.TryParse (segments [2], out amount);

				// An amount that is missing, unparsable or zero becomes 50 coins.
				if (amount == 0) {
					amount = 50;
				}

				if (!HasAddedHouseAdRewardSlot(segments[3]) && PlayerPrefs.GetInt (houseAdRewardsPrefixKey + segments [3], 0) != 1) {
					AddHouseAdRewardSlot (segments [3]);
				
					adCount++;

					// Declared inside the loop, so each tile's click reports its own slot name and
					// segments rather than the last loop values.
					string adSlot = slotPrefix + nextIteration.ToString ();

					CreateOfferButton (segments [0], segments [1], null, false, OfferWallSlot.eRewardType.Coins, amount, (OfferWallSlot slot) => {
						AVHouseAdInterface.OpenHouseAdUrl (segments [3], adSlot);

						// Pays only if the target app is installed when the tile is clicked. The
						// flag is saved first so the tile is not recreated, and the payout and
						// removal follow two seconds later.
						if (AVAndroidInterface.AppUtility.CheckIfAppInstalled (segments [3])) {
							PlayerPrefs.SetInt (houseAdRewardsPrefixKey + segments [3], 1);
							StartCoroutine (DelayedRewardCompletion (slot));
						}
					}, 0, advert.image);
				}
			}

			nextIteration++;
			advert = AVHouseAdManager.Manager.GetAdvertAtSlot(slotPrefix + nextIteration.ToString());
		}
	}

	bool HasAddedHouseAdRewardSlot (string url)
	{
		return HouseAdSlots.Contains (url);
	}

	void AddHouseAdRewardSlot (string url)
	{
		if (!HasAddedHouseAdRewardSlot (url)) {
			HouseAdSlots.Add (url);
		}
	}

	void DestroyRewardButtons()
	{
		// Runs backwards so RemoveAt does not shift entries that have not been visited yet.
		for (int i = m_RewardButtons.Count - 1; i >= 0; --i)
		{
			Destroy(m_RewardButtons[i].gameObject);
			m_RewardButtons.RemoveAt(i);
		}
	}
	
	
	
	/// <summary>
	/// Asks the UITable to lay out its tiles again; started after tiles are added or removed.
	/// </summary>
	IEnumerator DelayedReorderTable()
	{
		ScrollTable.repositionNow = true;
		yield return new WaitForSeconds(0.01f);
	}

	IEnumerator DelayedRewardCompletion(OfferWallSlot slot)
	{
		yield return new WaitForSeconds(2.0f);

		CompleteReward(slot, true);
	}

	/// <summary>
	/// rewardType must be Coins, Gems or Random, because any other value leaves no tile object. For
	/// Coins, facebook picks between the two coin prefabs. When iconTexture is given it takes the
	/// place of the sprite name.
	/// </summary>
	OfferWallSlot CreateOfferButton(string title, string info, string iconSpriteName, bool facebook, OfferWallSlot.eRewardType rewardType, int reward, Action<OfferWallSlot> OnClick, int listPriority = 0, Texture2D iconTexture = null, bool isVideo = false)
	{
		GameObject RewardTileObject = null;
		if (rewardType == OfferWallSlot.eRewardType.Coins)
		{
			if (facebook)
			{
				RewardTileObject = Instantiate(CoinOfferTilePrefabFacebook);
			}
			else
			{
				RewardTileObject = Instantiate(CoinOfferTilePrefabTwitter);
			}
		}
		else if (rewardType == OfferWallSlot.eRewardType.Gems)
		{
			RewardTileObject = Instantiate(GemOfferTilePrefab);
		} else if (rewardType == OfferWallSlot.eRewardType.Random) {
			RewardTileObject = Instantiate (RandomOfferTilePrefab);
		}

		OfferWallSlot RewardButton = RewardTileObject.GetComponent<OfferWallSlot>();

		m_RewardButtons.Add(RewardButton);

		if (isVideo) {
			videoAdTable = RewardTileObject;
		}

		// Reparenting keeps the world transform, so the local scale and position are reset
		// afterwards to put the tile at the table origin at unit scale.
		RewardTileObject.transform.parent = ScrollTable.transform;
		
		RewardTileObject.transform.localScale = new Vector3(1f, 1f, 1f);
		RewardTileObject.transform.localPosition = new Vector3(0f, 0f, 0f);
		
		if (iconTexture == null)
		{
			RewardButton.SetButtonInfo(title, info, iconSpriteName, rewardType, reward);
		}
		else
		{
			RewardButton.SetButtonInfo(title, info, null, rewardType, reward, iconTexture);
		}
		// For example, the video tile is added first with priority 9 and type Random, so it is
		// named "9 Offer_btn_Random 0".
		RewardTileObject.name = listPriority.ToString() + " Offer_btn_" + rewardType + " " + (m_RewardButtons.Count - 1);
		// Each click logs the title, plays the forward sound, then passes the tile itself to
		// OnClick, so one callback can serve several tiles.
		RewardButton.GetComponent<ButtonEventHandler>().onTouchUpInside += (_, __)=>
		{
			Flurry.TrackEvent("OfferButton", title, "Button");
			AudioManager.PlayMenuForward();
			if (OnClick != null)
			{
				OnClick(RewardButton);
			}
		};
		
		if (listPriority > 0)
		{
			StartCoroutine(DelayedReorderTable());
		}

		return RewardButton;
	}

	/// <summary>
	/// Coins and Gems tiles pay their RewardAmount. Any other type goes to AwardRandomVideoReward
	/// and ignores RewardAmount. The table is laid out again whether or not the tile is removed.
	/// </summary>
	void CompleteReward(OfferWallSlot RewardButton, bool removeButton)
	{
		if (RewardButton.gameObject == null)
		{
			return;
		}

		if (RewardButton.RewardType == OfferWallSlot.eRewardType.Coins)
		{
			AwardCoins(RewardButton.RewardAmount);
		}
		else if (RewardButton.RewardType == OfferWallSlot.eRewardType.Gems)
		{
			AwardGems(RewardButton.RewardAmount);
		}
		else
		{
			AwardRandomVideoReward();
		}
		
		if (removeButton)
		{
			Destroy(RewardButton.gameObject);
			m_RewardButtons.Remove(RewardButton);
		}
		
		StartCoroutine(DelayedReorderTable());
	}

	private static void AwardCoins(int amount)
	{
		AGRewards.AwardCoins(amount);
		Flurry.TrackEvent("OfferWallReward", "Coins", amount.ToString(), " ", " ");
	}

	private static void AwardGems(int amount)
	{
		AGRewards.AwardGems(amount);
		Flurry.TrackEvent("OfferWallReward", "Gems", amount.ToString(), " ", " ");
	}






	/// <summary>
	/// The first video of each local calendar day pays 1 gem and stamps the date; later videos that
	/// day pay 100 coins. For example, with a gem stamped yesterday at 23:50, a video today at
	/// 00:10 pays a gem.
	/// </summary>
	public static void AwardRandomVideoReward() {
		if (ShouldGetVideoGemReward()) {
			AwardGems(1);

			SetAwardedGemRewardToday();
		} else {
			AwardCoins (100);
		}

		if (m_Instance != null) {
			m_Instance.UpdateVideoRewardButton();
		}
	}






	public override void Show()
	{
		base.Show();

		// Runs the video ready check at once instead of waiting for the next period. Music is
		// switched off here and switched back on in AnimatedHide.
		m_AdvertPeriodicUpdater.ForceUpdate();

		musicSource.enabled = false;
		StartCoroutine(AnimatedShow());

		UpdateVideoRewardButton();

		ScrollTable.repositionNow = true;

		// Matches the loading icon and failure flag to the Unity Ads placement state when the menu
		// opens; only Ready counts as loaded.
		if (Advertisements.Advertisement.GetPlacementState("") == Advertisements.PlacementState.Ready) {
			RewardAdLoaded ();
		} else {
			RewardAdFailed ();
		}
	}

	public void ScrollToPosition(int position)
	{
		UIDraggablePanel draggablePanel = ScrollPanel.GetComponent<UIDraggablePanel>();
		// The drag amount grows linearly with position by a fixed factor. The panel is then placed
		// at x -160, with y set to the negative of its clip range y.
		draggablePanel.SetDragAmount(0, 0.0002752546f * position, true);
		ScrollPanel.transform.localPosition = new Vector3(-160f, -ScrollPanel.GetComponent<UIPanel>().clipRange.y, 0f);
	}

	/// <summary>
	/// Moves both groups off screen, slides the scroll area in, then the buttons about 0.067
	/// seconds later. m_Animating stays true until the second tween's time has passed, and the back
	/// button is ignored until then.
	/// </summary>
	IEnumerator AnimatedShow()
	{
		m_Animating = true;

		ResetTransformsForAnimation();
		
		//Tween1
		AVUtility.TweenPositionEaseInOut(ScrollAnimatorParent, TWEEN_POSITION_TIME, Vector3.zero);
		
		//Wait
		yield return new WaitForSeconds(0.06666667f);
		
		//Tween2
		AVUtility.TweenPositionEaseInOut(ButtonParentObject, TWEEN_POSITION_TIME, Vector3.zero);
		
		//Wait
		yield return new WaitForSeconds(TWEEN_POSITION_TIME);

		m_Animating = false;
	}

	private void ResetTransformsForAnimation()
	{
		ButtonParentObject.transform.localPosition = new Vector3(0f, -240f, 0f);
		ScrollAnimatorParent.transform.localPosition = new Vector3(NMenuManager.TabXOffscreenOffset, 0f, 0f);
	}

	/// <summary>
	/// Slides out in the reverse order of AnimatedShow. finishAction runs only after both tweens'
	/// time has passed.
	/// </summary>
	IEnumerator AnimatedHide(Action finishAction)
	{
		musicSource.enabled = true;
		m_VideoInterstitialSlot.CancelAutoShow();
		m_Animating = true;
		//Tween1
		AVUtility.TweenPositionEaseInOut(ButtonParentObject, TWEEN_POSITION_TIME, new Vector3(0f, -240f, 0f));

		//Wait
		yield return new WaitForSeconds(0.06666667f);
		
		//Tween2
		AVUtility.TweenPositionEaseInOut(ScrollAnimatorParent, TWEEN_POSITION_TIME, new Vector3(NMenuManager.TabXOffscreenOffset, 0f, 0f));
		
		//Wait
		yield return new WaitForSeconds(TWEEN_POSITION_TIME);

		finishAction();
		
		m_Animating = false;
	}

	private void DoubleCoinsButtonOnClick(object sender, System.EventArgs e)
	{
		AudioManager.PlayMenuForward();
		if (AVInAppUnity.Instance != null)
		{
			AVInAppUnity.Instance.RequestPurchase(AVInAppUnity.DoubleCoinsPurchase);
		}
	}
	private void BackButtonOnClick(object sender, System.EventArgs e)
	{
		// A press during a show or hide animation is dropped, so a second press cannot start
		// another hide and pop the menu twice.
		if (m_Animating) {
			return;
		}

		AudioManager.PlayMenuBack();
		StartCoroutine(AnimatedHide(() => {
			NMenuManager.Manager.PopMenu();
		}));
	}

	public override void OnBackButtonPressed()
	{
		// The hardware back button goes through the same guarded path.
		BackButtonOnClick(null, null);
	}

	public override string ToString()
	{
		return "OfferWall";
	}

	private void OnApplicationPause(bool pauseState)
	{
		// On resume (pauseState false), a Facebook click that has not been rewarded yet is paid
		// once. The pref is set to 1 before paying, so later resumes skip it. Queued resume
		// rewards run after that.
		if(!pauseState)
		{
			if (didClickFB && facebookOfferBtn != null && PlayerPrefs.GetInt("OfferWallFacebookButton") == 0)
			{
				PlayerPrefs.SetInt("OfferWallFacebookButton", 1);
				PlayerPrefs.Save();
				CompleteReward(facebookOfferBtn, false);
				PlayerData.FacebookLiked = 1;
				UpdateFBSlot();
			}
			CompleteAnyResumeRewards();
		}
	}

	bool DoesDeviceSuck() {
		return false;
	}

	public void DisplayVideo()
	{

		// Shows the interstitial only when it is ready, and turns the tile back to loading until
		// UpdateAdverts sees the next ad ready.
		if (!DoesDeviceSuck () && m_VideoInterstitialSlot.IsReady) {
			m_VideoInterstitialSlot.Show ();
			
			if (videoAdTile.activeSelf) {
				videoAdTile.SetActive (false);
			}
			
			if (!videoAdLoading.activeSelf) {
				videoAdLoading.SetActive (true);
			}

			lastLoadedTime = Time.time;

			ScrollTable.repositionNow = true;
		}
	}

	void Update()
	{
		m_AdvertPeriodicUpdater.Update();
	}

	double lastLoadedTime;

	void UpdateAdverts()
	{
		if (!DoesDeviceSuck())
		{
			// Only moves the tile to its ready look; the loading look is set by DisplayVideo and
			// the ad callbacks.
			if (m_VideoInterstitialSlot.IsReady == true) {
				if (videoAdTile.activeSelf != true) {
					videoAdTile.SetActive (true);
				}
				
				if (videoAdLoading.activeSelf != false) {
					videoAdLoading.SetActive (false);
				}
			}
		}
	}

	/// <summary>
	/// Static, so rewards flagged in PlayerPrefs can be paid without the menu open. Each flag is
	/// cleared before paying. The follow reward is paid at most once because it also sets
	/// TwitterFollowed; the tweet reward is paid every time its flag is set.
	/// </summary>
	public static void CheckForUncollectedRewards()
	{
		if(PlayerPrefs.GetInt(TwitterFollowRewardToCollectKey, 0) == 1 && PlayerData.TwitterFollowed != 1)
		{
			PlayerPrefs.SetInt(TwitterFollowRewardToCollectKey, 0);
			PlayerData.TwitterFollowed = 1;
			AwardCoins(Twitter_Follow_Reward);
		}
		
		if(PlayerPrefs.GetInt(TwitterTweetRewardToCollectKey, 0) == 1)
		{
			PlayerPrefs.SetInt(TwitterTweetRewardToCollectKey, 0);
			AwardCoins(Twitter_Tweet_Reward);
		}
	}

	private static bool ShouldGetVideoGemReward() {
		DateTime nowTime = DateTime.Now;

		// Compares local dates only. The default of tick 0 comes before any real date, so with no
		// stamp stored the next video pays a gem.
		DateTime gemRewardTime = AVPrefs.GetDateTime("VideoGemRewardTime", new DateTime(0L));

		gemRewardTime = gemRewardTime.Date;

		if (gemRewardTime < nowTime.Date) {
			return true;
		}

		return false;
	}

	private static void SetAwardedGemRewardToday() {
		AVPrefs.SetDateTime("VideoGemRewardTime", DateTime.Now);
		// Commit stores the stamp right away.
		AVPrefs.Commit ();
	}

	/// <summary>
	/// Keeps the label in step with AwardRandomVideoReward. The type stays Random, so the payout
	/// always goes through that method, and the amount here is only for display.
	/// </summary>
	void UpdateVideoRewardButton() {
		if (ShouldGetVideoGemReward()) {
			videoAdSlot.SetButtonInfo("Watch A Video", "Get 1 gem!", "i-icon-reward-playvideo", OfferWallSlot.eRewardType.Random, 1);
		} else {
			videoAdSlot.SetButtonInfo("Watch A Video", "Get 100 coins!", "i-icon-reward-playvideo", OfferWallSlot.eRewardType.Random, 100);
		}
	}
}
