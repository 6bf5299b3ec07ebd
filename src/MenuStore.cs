/*
 * Drives the store screen: on Start it resolves each product row's child widgets and hooks every
 * button's touch-up event to a handler, and on each Show it refreshes prices, levels, descriptions
 * and quantities from PlayerData before sliding the panels in. Coin purchases go through
 * NMenuManager's spend check, and only a PASSED result lets a handler raise the stored level or
 * count, save it, redraw the row and log analytics. StoreProduct wraps one row's widgets and owns
 * its layout: it places the coin icon left of the price and switches to a wider layout when the
 * price text is long. Leaving the screen runs AnimatedHide, which slides the panels out and then
 * runs the caller's action, and the m_Animating flag makes navigation taps do nothing while either
 * animation runs. Free-coin video ads go through Unity Ads and award a gem when the video
 * finishes.
 */
#define DEBUG_TRACE

using UnityEngine;
using System;
using System.Collections.Generic;
using System.Collections;
using TorriRo;

using UnityEngine.Advertisements;

/// <summary>
/// this class is the main controller of the store menu. it controls what the different buttons do,
/// handles constructing the store panel, etc
/// </summary>
public class MenuStore : IMenu
{
    #region Public Variables Exposed To Editor
    /// <summary>
    /// Editor-assigned navigation button. Start subscribes a handler to each of these buttons'
    /// onTouchUpInside, so none may be left unassigned.
    /// </summary>
    public ButtonEventHandler BackButton;

    public ButtonEventHandler FreeCoinsButton;
    public ButtonEventHandler MoreCoinsButton;
    public ButtonEventHandler MoreGamesButton;

    /// <summary>
    /// Each Show turns this on only when SaleManager reports a sale day and off otherwise.
    /// </summary>
    public UISprite StoreAlert;

    /// <summary>
    /// Must carry the UIDraggablePanel and UIPanel components that ScrollToPosition reads. Its
    /// local position is overwritten there.
    /// </summary>
    public GameObject ScrollPanel;
    /// <summary>
    /// The show and hide animations slide this group between y -240 and zero.
    /// </summary>
    public GameObject ButtonParentObject;
	public UITable ScrollTable;

    /// <summary>
    /// Slides horizontally between NMenuManager.TabXOffscreenOffset and zero. It leads the button
    /// group in on show and trails it out on hide.
    /// </summary>
    public GameObject ScrollAnimatorParent;

    /// <summary>
    /// Counts Show calls on this instance. On the fifth call it resets to zero and offers the
    /// free-video prompt, so the prompt comes back on every fifth opening.
    /// </summary>
    private int m_TimesOpened = 0;
    #endregion

    #region Store Product Object Data Storage

    /// <summary>
    /// Serializable so that ParentObject can be set in the inspector. FindChildren then fills in
    /// the other widget references from the parent's named children.
    /// </summary>
    [Serializable]
    public class StoreProduct
    {
        public GameObject ParentObject; // obj instance
        public ButtonEventHandler OnClickHandler; // obj instance
        public UILabel DescriptionLabel; // obj instance
        public UILabel PriceLabel; // obj instance
        public UILabel QuantityLabel; // obj instance
        public UISprite UpgradeBar; // obj instance

        public UISprite CoinIcon;

        public UISprite greenBackground;

        public UILabel UpgradeText;

        /// <summary>
        /// AdjustCoinIcon sets this when the measured price text is wider than 90 units. The
        /// caption setters read it to pick their x position, so AdjustCoinIcon has to run after a
        /// price change for them to match the current price.
        /// </summary>
        public bool wideButton = false;

        /// <summary>
        /// Looks up children by exact name. ItemDescriptionLabel is required: if it is missing,
        /// FindChild returns null and the .gameObject access throws. Every other child is optional,
        /// and when its name is not found the field keeps whatever value it already held.
        /// </summary>
        public void FindChildren()
        {
            // The button handler lives on the row root itself, not on a child.
            OnClickHandler = ParentObject.GetComponent<ButtonEventHandler>();
            DescriptionLabel = ParentObject.transform.FindChild("ItemDescriptionLabel").gameObject.GetComponent<UILabel>();
            Transform childTransform;
            childTransform = ParentObject.transform.FindChild("PriceLabel");
            if (childTransform != null)
                PriceLabel = childTransform.gameObject.GetComponent<UILabel>();
            childTransform = ParentObject.transform.FindChild("UpgradeBarSprite");
            if (childTransform != null)
                UpgradeBar = childTransform.gameObject.GetComponent<UISprite>();
            childTransform = ParentObject.transform.FindChild("QuantityLabel");
            if (childTransform != null)
                QuantityLabel = childTransform.gameObject.GetComponent<UILabel>();
            childTransform = ParentObject.transform.FindChild("UpgradeTextSprite");
            if (childTransform != null)
                UpgradeText = childTransform.gameObject.GetComponent<UILabel>();

            childTransform = ParentObject.transform.FindChild("CoinIconSprite");
            if (childTransform != null)
                CoinIcon = childTransform.gameObject.GetComponent<UISprite>();

            childTransform = ParentObject.transform.FindChild("Green Background");
            if (childTransform != null)
                greenBackground = childTransform.gameObject.GetComponent<UISprite>();
        }

        /// <summary>
        /// A price of zero or less hides the price label and coin icon, but the number is still
        /// written, so the label would read "0" if shown again. Positive prices are formatted with
        /// group separators, so 12500 becomes "12,500" in an English culture. The layout is then
        /// recomputed because the label width may have changed.
        /// </summary>
        public void SetPrice(int price)
        {
            if (price <= 0)
            {
                if (PriceLabel != null)
                    NGUITools.SetActive(PriceLabel.gameObject, false);

                if (CoinIcon != null)
                    NGUITools.SetActive(CoinIcon.gameObject, false);
            }

            if (PriceLabel != null)
                PriceLabel.text = price.ToString("N0");

            AdjustCoinIcon();
        }

        /// <summary>
        /// Measures the price label relative to the row and lays the row out from that width. A
        /// width over 90 sets wideButton, which puts the green background at x 173 with width 176
        /// and sets the description line width to 265. Otherwise those values are 186, 152 and 290.
        /// </summary>
        public void AdjustCoinIcon()
        {
            if (ParentObject != null)
            {
                if (PriceLabel != null)
                {
                    Bounds priceBounds = NGUIMath.CalculateRelativeWidgetBounds(ParentObject.transform, PriceLabel.transform);

                    wideButton = priceBounds.size.x > 90;

                    if (CoinIcon != null)
                    {
                        Vector3 priceLabelPosition = PriceLabel.transform.localPosition;
                        // Worked example: a label at local (200, 0) that measures 60 wide, with an
                        // icon scaled 30 wide, puts the icon at (200 - (60 + 15), 0 + 3) = (125,
                        // 3). That is just left of the text and three units higher.
                        CoinIcon.transform.localPosition = priceLabelPosition - new Vector3(priceBounds.size.x + (CoinIcon.transform.localScale.x / 2f), -3f, 0);
                    }
                }
                else
                {
                    // This only logs. The method carries on so the background and description are
                    // still laid out.
                    TorriRo.Debug.Trace("MenuStore", "PriceLabel was null for - " + ParentObject.gameObject.name);
                }
            }
            else
            {
                TorriRo.Debug.Trace("MenuStore", "ParentObject was null for unknown object");
            }

            // This also runs when the price could not be measured, in which case wideButton keeps
            // the value it last held.
            if (greenBackground != null)
            {
                greenBackground.transform.localPosition = new Vector3(wideButton ? 173 : 186, 2f, 0);
                greenBackground.transform.localScale = new Vector3(wideButton ? 176 : 152, 110f, 0);
            }

            if (DescriptionLabel != null)
            {
                DescriptionLabel.lineWidth = wideButton ? 265 : 290;
                DescriptionLabel.Update();
            }
        }

        /// <summary>
        /// Returns the same measurement that AdjustCoinIcon uses. It needs ParentObject and
        /// PriceLabel to be set.
        /// </summary>
        public Bounds CalcPriceBounds()
        {
            return NGUIMath.CalculateRelativeWidgetBounds(ParentObject.transform, PriceLabel.transform);
        }

        /// <summary>
        /// Sets only the text, so UpgradeText keeps whatever position an earlier setter gave it.
        /// UpgradeText must have been found.
        /// </summary>
        public void SetTextAsUpgrade()
        {
            UpgradeText.text = "Upgrade";
        }

        /// <summary>
        /// Moves the two-line caption to y 9.1 at the x for the current wide or narrow layout. It
        /// then calls SetPrice(0), which hides the price and coin icon.
        /// </summary>
        public void SetTextAsFullyUpgraded()
        {
            if (UpgradeText != null)
            {
                UpgradeText.text = "Fully\nUpgraded";
                UpgradeText.transform.localPosition = new Vector3(wideButton ? 173 : 186, 9.1f, 0);
            }
            SetPrice(0);
        }

        /// <summary>
        /// Both equip captions sit at y 0 on the x for the current layout. UpgradeText must exist.
        /// </summary>
        public void SetTextAsEquip()
        {
            UpgradeText.text = "Equip";
            UpgradeText.transform.localPosition = new Vector3(wideButton ? 173 : 186, 0f);
        }
        public void SetTextAsEquipped()
        {
            UpgradeText.text = "Equipped";
            UpgradeText.transform.localPosition = new Vector3(wideButton ? 173 : 186, 0f);
        }


        /// <summary>
        /// Picks the bar sprite by level. With a maximum of 5, level 3 gives "upgrade-tabs-3-5d";
        /// with any other maximum it gives "powerups-bar03". At the maximum the caption becomes
        /// fully upgraded, which also hides the price; below it the caption reads Upgrade.
        /// UpgradeBar and UpgradeText must both be set.
        /// </summary>
        public void SetLevel(int level)
        {
            if (GameConstants.UpgradeMaxLevel == 5)
                UpgradeBar.spriteName = "upgrade-tabs-" + level + "-5d";
            else
                UpgradeBar.spriteName = "powerups-bar0" + level;

			if (level == GameConstants.UpgradeMaxLevel)
			{
				SetTextAsFullyUpgraded();
			}
			else
			{
				SetTextAsUpgrade();
			}
		}

        /// <summary>
        /// Both branches fire the menu particles at the description label's world position, offset
        /// by -0.05 on z.
        /// </summary>
        public void FireParticles()
        {
            if (QuantityLabel != null)
                NMenuManager.Manager.FireMenuParticles(DescriptionLabel.gameObject.transform.position + new Vector3(0, 0, -.05f));
            else
                NMenuManager.Manager.FireMenuParticles(DescriptionLabel.gameObject.transform.position + new Vector3(0, 0, -.05f));

        }
    }
    /// <summary>
    /// One row per purchasable item. ParentObject has to be assigned in the editor before Start
    /// calls FindChildren on the row.
    /// </summary>
    public StoreProduct DoubleCoinsProduct;
    public StoreProduct SlowTimeProduct;
    public StoreProduct SprintProduct;
    public StoreProduct InvincibilityProduct;
    public StoreProduct CoinMultiplierProduct;
    public StoreProduct MagnetProduct;       
    public StoreProduct MultiCoinProduct;
    public StoreProduct DoubleJumpProduct;
    public StoreProduct ResurrectionProduct;
    public StoreProduct SuperResurrectionProduct;
    public StoreProduct BoostProduct;
    public StoreProduct SuperBoostProduct;
    public StoreProduct PermaDoubleJumpProduct;
    public StoreProduct PermaBoostProduct;
    public StoreProduct PermaSuperBoostProduct;
    public StoreProduct MysteryBoxProduct;
    public StoreProduct MysteryBoxProductMore;

    /// <summary>
    /// Opens the costume panel after the hide animation finishes.
    /// </summary>
    public ButtonEventHandler CostumesButtonHandler;
    #endregion


#region UNITY CALLBACK FUNCTIONS
	void Awake()
    {
		
	}
	
	// Use this for initialization
	void Start ()
    {
        // Wiring happens once here. For each row, FindChildren must run before its OnClickHandler
        // is subscribed and before the description overrides at the end, because those fields are
        // unset until it runs.
        BackButton.onTouchUpInside += BackButtonOnClick;
        MoreCoinsButton.onTouchUpInside += MoreCoinsButtonOnClick;
        FreeCoinsButton.onTouchUpInside += FreeCoinsButtonOnClick;
        MoreGamesButton.onTouchUpInside += OnMoreGamesClick;

        DoubleCoinsProduct.FindChildren();
        DoubleCoinsProduct.OnClickHandler.onTouchUpInside += DoubleCoinsButtonOnClick;

        SlowTimeProduct.FindChildren();
        SlowTimeProduct.OnClickHandler.onTouchUpInside += SlowTimeButtonOnClick;

        SprintProduct.FindChildren();
        SprintProduct.OnClickHandler.onTouchUpInside += SprintButtonOnClick;

        InvincibilityProduct.FindChildren();
        InvincibilityProduct.OnClickHandler.onTouchUpInside += InvincibilityButtonOnClick;

        CoinMultiplierProduct.FindChildren();
        CoinMultiplierProduct.OnClickHandler.onTouchUpInside += CoinMultiplierButtonOnClick;

        MagnetProduct.FindChildren();
        MagnetProduct.OnClickHandler.onTouchUpInside += MagnetButtonOnClick;

        MultiCoinProduct.FindChildren();
        MultiCoinProduct.OnClickHandler.onTouchUpInside += MultiCoinsButtonOnClick;

        DoubleJumpProduct.FindChildren();
        DoubleJumpProduct.OnClickHandler.onTouchUpInside += DoubleJumpButtonOnClick;

        ResurrectionProduct.FindChildren();
        ResurrectionProduct.OnClickHandler.onTouchUpInside += ResurrectionButtonOnClick;

        SuperResurrectionProduct.FindChildren();
        SuperResurrectionProduct.OnClickHandler.onTouchUpInside += SuperResurrectionButtonOnClick;

        BoostProduct.FindChildren();
        BoostProduct.OnClickHandler.onTouchUpInside += BoostButtonOnClick;

        SuperBoostProduct.FindChildren();
        SuperBoostProduct.OnClickHandler.onTouchUpInside += SuperBoostButtonOnClick;

        PermaDoubleJumpProduct.FindChildren();
        PermaDoubleJumpProduct.OnClickHandler.onTouchUpInside += PermaDoubleJumpButtonOnClick;

        PermaBoostProduct.FindChildren();
        PermaBoostProduct.OnClickHandler.onTouchUpInside += PermaBoostButtonOnClick;

        PermaSuperBoostProduct.FindChildren();
        PermaSuperBoostProduct.OnClickHandler.onTouchUpInside += PermaSuperBoostButtonOnClick;

        MysteryBoxProduct.FindChildren();
        MysteryBoxProduct.OnClickHandler.onTouchUpInside += MysteryBoxButtonOnClick;

        MysteryBoxProductMore.FindChildren();
        MysteryBoxProductMore.OnClickHandler.onTouchUpInside += MysteryBoxMoreButtonOnClick;

        CostumesButtonHandler.onTouchUpInside += OnCostumesButtonPress;

        // Only these two rows get their description text at startup. The upgrade rows'
        // descriptions are rewritten by the Update methods on every Show.
        DoubleJumpProduct.DescriptionLabel.text = "Swipe up while jumping for an extra jump in mid-air";
        ResurrectionProduct.DescriptionLabel.text = "Lasts for 30 seconds. Tap icon/double tap to activate.";
    }

    #region TouchUpHandlers

    /// <summary>
    /// Opens the link straight away, with no m_Animating check and no hide animation.
    /// </summary>
    void OnMoreGamesClick(object sender, EventArgs e)
    {
        MenuWebBranding.OpenBox10Link();
    }

    /// <summary>
    /// Does nothing while a show or hide animation runs. Otherwise the menu slides out first, and
    /// only then is the costume panel opened and the event logged.
    /// </summary>
    void OnCostumesButtonPress(object sender, EventArgs e)
    {
        if (m_Animating == false)
        {
            AudioManager.PlayMenuForward();
            StartCoroutine(AnimatedHide(() =>
            {
                NMenuManager.Manager.DisplayCostumePanel();
                Flurry.TrackEvent("OpenCostumes", "Store", "Location");
            }));
        }
    }

    #endregion

    /// <summary>
    /// Calls base.Show first and then refreshes every row from PlayerData. The upgrade updates run
    /// before UpdateConsumables so that its final AdjustCoinIcon pass lays out rows whose prices
    /// are already set. The slide-in animation starts after the refresh, and the dialogs below can
    /// open on top of it.
    /// </summary>
    public override void Show()
    {
        base.Show();
        UpdateSlowTimeProduct();
        UpdateSprintProduct();
        UpdateInvincibilityProduct();
        UpdateCoinMultiplierProduct();
        UpdateMagnetProduct();
        UpdateMultiCoinsProduct();
        UpdateConsumables();
        UpdateDoubleCoinsProduct();
        // Hides any banner advert while the store is open.
        AVAdwhirlManager.Instance.HideAdvert();

        CheckForStoreBasedAchievements();
        
        StartCoroutine(AnimatedShow());

        m_TimesOpened++;
        // Example: openings one to four only count. The fifth resets the counter and asks, and a
        // YES goes down the same path as tapping the free-coins button, with a null sender and
        // arguments.
        if (m_TimesOpened >= 5)
        {
            m_TimesOpened = 0;
            AVMsgBox.Show("Free Coins?", "Watch a video to get a FREE prize", AVMsgBoxType.YES_NO, response => {
                if (response == AVMsgBoxResponse.YES)
                {
                    FreeCoinsButtonOnClick(null, null);
                }
            });
        }

        // Set on every Show, so the badge follows the sale state at the time of opening.
        if (SaleManager.IsSaleDay())
            NGUITools.SetActive(StoreAlert.gameObject, true);
        else
            NGUITools.SetActive(StoreAlert.gameObject, false);

        // Hidden on every Show, whatever its previous state.
        NGUITools.SetActive(MoreGamesButton.gameObject, false);

        // Offers the pro pack at most once. All three stored flags must be in the tested state and
        // the meters condition must hold. hasShownPro is set and saved before the dialog opens, so
        // a dismissed dialog still counts as shown. Keys that were never stored read as 0 through
        // PlayerPrefs defaults.
        if (PlayerPrefs.GetInt("hasShownPro") == 0 && PlayerPrefs.GetInt("somegreatkey", 0) == 1 && PlayerPrefs.GetInt("somegreatkey_pro") == 0 && GameConstants.hasCompletedMeters)
        {
            PlayerPrefs.SetInt("hasShownPro", 1);
            PlayerPrefs.Save();
            AVMsgBox.Show("Get Pro Pack!", "Would you like to get the pro resource pack?", AVMsgBoxType.YES_NO, response => 
                {
                    if (response == AVMsgBoxResponse.YES)
                    {
                        NMenuManager.Manager.DisplayMoreCoinsMenu();
                    }
                });
        }
    }

    /// <summary>
    /// Turns a position into a vertical drag amount with a fixed scale factor and sets it on the
    /// draggable panel. It then places the panel at x -160 and at the negative of the clip range's
    /// y, so the panel offset matches its clip.
    /// </summary>
    public void ScrollToPosition(int position)
    {
        UIDraggablePanel draggablePanel = ScrollPanel.GetComponent<UIDraggablePanel>();
        draggablePanel.SetDragAmount(0, 0.0002752546f * position, true);
        ScrollPanel.transform.localPosition = new Vector3(-160f, -ScrollPanel.GetComponent<UIPanel>().clipRange.y, 0);
    }
#endregion

#region MENU ANIMATION CALLBACKS
    /// <summary>
    /// Sets m_Animating so navigation taps are ignored, then snaps both groups off screen. It
    /// tweens the scroll group in, waits a short beat, and tweens the buttons up. The flag is
    /// cleared once the second tween's time has passed, so the whole show takes the stagger plus
    /// TWEEN_POSITION_TIME.
    /// </summary>
    IEnumerator AnimatedShow()
    {
        m_Animating = true;
        ResetTransformsForAnimation();
        AVUtility.TweenPositionEaseInOut(ScrollAnimatorParent, TWEEN_POSITION_TIME, Vector3.zero);
        yield return new WaitForSeconds(0.06666667f);
        AVUtility.TweenPositionEaseInOut(ButtonParentObject, TWEEN_POSITION_TIME, Vector3.zero);
        yield return new WaitForSeconds(TWEEN_POSITION_TIME);
        m_Animating = false;
    }

    void ResetTransformsForAnimation()
    {
        // These off-screen start points match the targets in AnimatedHide: the buttons sit 240
        // units below, and the scroll group sits at TabXOffscreenOffset.
        ButtonParentObject.transform.localPosition = new Vector3(0f, -240f, 0f); 

        ScrollAnimatorParent.transform.localPosition = new Vector3(NMenuManager.TabXOffscreenOffset, 0f, 0f);
    }

    /// <summary>
    /// Runs in the reverse order of AnimatedShow: the buttons leave first, then the scroll group.
    /// finishAction runs only after both tweens have had time to finish, and achievements are
    /// checked after it. m_Animating is cleared last, so taps stay blocked until the action has
    /// run. finishAction must not be null.
    /// </summary>
    IEnumerator AnimatedHide(Action finishAction)
    {
        m_Animating = true;
        AVUtility.TweenPositionEaseInOut(ButtonParentObject, TWEEN_POSITION_TIME, new Vector3(0f, -240f, 0f));
        yield return new WaitForSeconds(0.06666667f);
        AVUtility.TweenPositionEaseInOut(ScrollAnimatorParent, TWEEN_POSITION_TIME, new Vector3(NMenuManager.TabXOffscreenOffset, 0f, 0f));
        yield return new WaitForSeconds(TWEEN_POSITION_TIME);
        finishAction();
        CheckForStoreBasedAchievements();
        m_Animating = false;
    }
#endregion

#region PRODUCT UPDATE FUNCTIONS
    public void UpdateDoubleCoinsProduct()
    {
        // Ownership is read from the secure store, and an owned item shows "Bought!". When it is
        // not owned, the store price string replaces the label only if it is non-empty; otherwise
        // the label keeps its previous text.
        bool dblCoins = PlayerData.GetIntSecure("dblCoins") == 1;
        if (dblCoins)
        {
            DoubleCoinsProduct.PriceLabel.text = "Bought!";
        }
        else if (DoubleCoinsProduct.PriceLabel != null && !string.IsNullOrEmpty(AVInAppUnity.DoubleCoinsPurchase.Price))
        {
            DoubleCoinsProduct.PriceLabel.text = AVInAppUnity.DoubleCoinsPurchase.Price;
        }
    }

    /// <summary>
    /// Price arrays are indexed by the current level, so entry n is the cost of going from level n
    /// to n+1. The array also needs an entry at the maximum level, because this line runs at every
    /// level, including the top one. Level 0 shows the unlock text. Higher levels show the duration
    /// truncated to whole seconds, so 7.5 shows as 7.
    /// </summary>
    void UpdateSlowTimeProduct()
    {
        int slowTimeLevel = PlayerData.TimeSlow;
        SlowTimeProduct.SetPrice(PlayerData.TimeSlowPrices[slowTimeLevel]);
        if (slowTimeLevel == 0)
        {
            SlowTimeProduct.DescriptionLabel.text = "Unlock the Time Slow powerup. Slows time when picked up.";
        }
        else
        {
            SlowTimeProduct.DescriptionLabel.text = "Slows time when picked up. Slows time for " + ((int)PlayerData.TimeSlowLengths[slowTimeLevel]) + " seconds.";
        }

        // set that this upgrade is now the current level
        SlowTimeProduct.SetLevel(slowTimeLevel);
    }

    /// <summary>
    /// Same pattern as the time slow row, but the description gives this level's distance in
    /// meters.
    /// </summary>
    void UpdateSprintProduct()
    {
        int sprintLevel = PlayerData.Sprint;
        SprintProduct.SetPrice(PlayerData.SprintPrices[sprintLevel]);
        if (sprintLevel == 0)
        {
            SprintProduct.DescriptionLabel.text = "Unlock the Sprint pickup. Be invincible and move quickly.";
        }
        else
        {
            SprintProduct.DescriptionLabel.text = "Sprint on pickup. Lasts for " + PlayerData.SprintDistances[sprintLevel] + " meters.";
        }

        // set that this upgrade is now the current level
        SprintProduct.SetLevel(sprintLevel);
   }

    /// <summary>
    /// Same pattern, with this level's invincibility distance in meters.
    /// </summary>
    void UpdateInvincibilityProduct()
    {
        int level = PlayerData.Invincibility;
        InvincibilityProduct.SetPrice(PlayerData.InvincibilityPrices[level]);
        if (level == 0)
        {
            InvincibilityProduct.DescriptionLabel.text = "Unlock the Invincibility pickup. Bypass any obstacle while in use.";
        }
        else
        {
            InvincibilityProduct.DescriptionLabel.text = "Become invincible on pickup. Lasts for " + PlayerData.InvincibilityDistances[level] + " meters.";
        }

        // set that this upgrade is now the current level
        InvincibilityProduct.SetLevel(level);
    }

    /// <summary>
    /// Same pattern, with the multiplier shown as a rounded percentage: an amount of 1.5 shows as
    /// 150% and 0.25 as 25%.
    /// </summary>
    void UpdateCoinMultiplierProduct()
    {
        int level = PlayerData.CoinMultiplier;
        CoinMultiplierProduct.SetPrice(PlayerData.CoinMultiplierPrices[level]);
        if (level == 0)
        {
            CoinMultiplierProduct.DescriptionLabel.text = "Unlock the Coin Multiplier pickup. Multiplies current coins when used.";
        }
        else
        {
            CoinMultiplierProduct.DescriptionLabel.text = "Multiply coins on pickup. Multiplies by " + Mathf.RoundToInt(PlayerData.CoinMultiplierAmounts[level] * 100f).ToString() + "%.";
        }

        // set that this upgrade is now the current level
        CoinMultiplierProduct.SetLevel(level);
    }

    /// <summary>
    /// Same pattern, with the active time truncated to whole seconds.
    /// </summary>
    void UpdateMagnetProduct()
    {
        int magnetLevel = PlayerData.Magnet;
        MagnetProduct.SetPrice(PlayerData.MagnetPrices[magnetLevel]);
        if (magnetLevel == 0)
        {
            MagnetProduct.DescriptionLabel.text = "Unlock the Magnet powerup. Draws coins towards you.";
        }
        else
        {
            MagnetProduct.DescriptionLabel.text = "Draws coins to you when picked up. Active for " + ((int)PlayerData.MagnetLengths[magnetLevel]) + " seconds.";
        }

        // set that this upgrade is now the current level
        MagnetProduct.SetLevel(magnetLevel);


    }

    void UpdateMultiCoinsProduct()
    {
        // Copies the stored level into GameData.TripleValueLevel on every refresh, before the row
        // is drawn.
        GameData.TripleValueLevel = PlayerData.TripleValue;
        int multiLevel = PlayerData.TripleValue;
        MultiCoinProduct.SetPrice(PlayerData.TripleValuePrices[multiLevel]);

        // Each level from 0 to 10 has its own text. A level outside that range leaves the previous
        // description in place.
        switch (multiLevel)
        {
            case 0: MultiCoinProduct.DescriptionLabel.text = "Adds double value coins\nafter 2,000m."; break;
            case 1: MultiCoinProduct.DescriptionLabel.text = "Adds double value coins\nafter 2,000m."; break;
            case 2: MultiCoinProduct.DescriptionLabel.text = "Adds double value coins\nafter 1,500m."; break;
            case 3: MultiCoinProduct.DescriptionLabel.text = "Adds triple value coins\nafter 2,000m."; break;
            case 4: MultiCoinProduct.DescriptionLabel.text = "Adds triple value coins\nafter 1,500m."; break;
            case 5: MultiCoinProduct.DescriptionLabel.text = "Adds triple value coins\nafter 1,000m."; break;
            case 6: MultiCoinProduct.DescriptionLabel.text = "Adds triple value coins\nafter 750m."; break;
            case 7: MultiCoinProduct.DescriptionLabel.text = "Adds triple value coins\nafter 500m."; break;
            case 8: MultiCoinProduct.DescriptionLabel.text = "Adds triple value coins\nafter 1,000m."; break;
            case 9: MultiCoinProduct.DescriptionLabel.text = "Adds triple value coins\nafter 1,000m."; break;
            case 10: MultiCoinProduct.DescriptionLabel.text = "Adds triple value coins\nafter 1,000m."; break;
        }
        // set that this upgrade is now the current level
        MultiCoinProduct.SetLevel(multiLevel);
    }

    void UpdateConsumables()
    {
        // A quantity line reads UNLIMITED when the matching permanent item is owned (stored as 1).
        // Otherwise it shows the count with separators, so 1500 gives "QUANTITY: 1,500".
        DoubleJumpProduct.QuantityLabel.text = "QUANTITY: " + (PlayerData.PermaDoubleJump == 1 ? "UNLIMITED" : PlayerData.DoubleJump.ToString("N0"));
        ResurrectionProduct.QuantityLabel.text = "QUANTITY: " + PlayerData.Resurrection.ToString("N0");
        SuperResurrectionProduct.QuantityLabel.text = "QUANTITY: " + PlayerData.SuperResurrection.ToString("N0");
        BoostProduct.QuantityLabel.text = "QUANTITY: " + (PlayerData.PermaBoost == 1 ? "UNLIMITED" : PlayerData.Boost.ToString("N0"));
        SuperBoostProduct.QuantityLabel.text = "QUANTITY: " + (PlayerData.PermaSuperBoost == 1 ? "UNLIMITED" : PlayerData.SuperBoost.ToString("N0"));

        // An owned permanent item is priced at zero and marked fully upgraded, which hides the
        // price and coin icon. An unowned one shows its fixed coin price.
        if (PlayerData.PermaDoubleJump == 1)
        {
            PermaDoubleJumpProduct.SetPrice(0);
            PermaDoubleJumpProduct.SetTextAsFullyUpgraded();
        }
        else
        {
            PermaDoubleJumpProduct.SetPrice(PlayerData.PermaDoubleJumpPrice);
        }

        if (PlayerData.PermaBoost == 1)
        {
            PermaBoostProduct.SetPrice(0);
            PermaBoostProduct.SetTextAsFullyUpgraded();
        }
        else
        {
            PermaBoostProduct.SetPrice(PlayerData.PermaBoostPrice);
        }

        if (PlayerData.PermaSuperBoost == 1)
        {
            PermaSuperBoostProduct.SetPrice(0);
            PermaSuperBoostProduct.SetTextAsFullyUpgraded();
        }
        else
        {
            PermaSuperBoostProduct.SetPrice(PlayerData.PermaSuperBoostPrice);
        }

        MysteryBoxProduct.SetPrice(PlayerData.MysteryBoxPrice);
        MysteryBoxProductMore.SetPrice(PlayerData.MysteryBoxMorePrice);

        // Lays out each listed row again after all prices and captions are set. The two mystery
        // box rows and the double coins row are not in this pass; the mystery rows were already
        // laid out by SetPrice just above.
        SlowTimeProduct.AdjustCoinIcon();
        SprintProduct.AdjustCoinIcon();
        InvincibilityProduct.AdjustCoinIcon();
        CoinMultiplierProduct.AdjustCoinIcon();
        MagnetProduct.AdjustCoinIcon();
        MultiCoinProduct.AdjustCoinIcon();
        DoubleJumpProduct.AdjustCoinIcon();
        ResurrectionProduct.AdjustCoinIcon();
        SuperResurrectionProduct.AdjustCoinIcon();
        BoostProduct.AdjustCoinIcon();
        SuperBoostProduct.AdjustCoinIcon();
        PermaDoubleJumpProduct.AdjustCoinIcon();
        PermaBoostProduct.AdjustCoinIcon();
        PermaSuperBoostProduct.AdjustCoinIcon();
    }

    /// <summary>
    /// there are a couple of achievements that need to be checked when we first enter the menu,
    /// far simpler to put the check here than just scattered through OnClick callbacks
    /// </summary>
    void CheckForStoreBasedAchievements()
    {
        // Called from Show and again after each hide action has run.
        AchievementData.CheckAchievements();
    }
#endregion

#region BUTTON HANDLERS
    void DoubleCoinsButtonOnClick(object sender, EventArgs e)
    {
        // The tap sound plays even when no purchase is requested. A request goes out only when an
        // in-app purchase instance exists and double coins are not yet owned. This handler does
        // not refresh the row's label.
        AudioManager.PlayMenuForward();
        if (AVInAppUnity.Instance != null && PlayerData.GetIntSecure("dblCoins") != 1)
        {
            AVInAppUnity.Instance.RequestPurchase(AVInAppUnity.DoubleCoinsPurchase);
        }
    }

    void SlowTimeButtonOnClick(object sender, EventArgs e)
    {
        // Buys one level with coins, and only below the maximum: with a maximum of 5, levels 0 to
        // 4 can buy and level 5 does nothing. The price is the entry at the current level. Any
        // result other than PASSED changes nothing. On PASSED the level is raised and saved before
        // the row is redrawn, and the analytics report the new level, so a purchase from level 2
        // logs PowerupBoughtLevel3.
        if (PlayerData.TimeSlow <= GameConstants.UpgradeMaxLevel - 1)
        {
            int nextLevel = PlayerData.TimeSlowPrices[PlayerData.TimeSlow];
            NMenuManager.PurchaseResult result = NMenuManager.Manager.CanSpendAmountAndPurchase(nextLevel);
            if (result != NMenuManager.PurchaseResult.PASSED)
                return;
            PlayerData.TimeSlow++;
            PlayerData.SaveAll();
            UpdateSlowTimeProduct();
            SlowTimeProduct.FireParticles();
            Flurry.TrackEvent("PowerupBoughtLevel" + PlayerData.TimeSlow, "SlowTime", "Item", PlayerData.NumTimesPlayedBracketed, "Total Runs");
            GA.Event("Powerup", "SlowTime", PlayerData.TimeSlow.ToString());
        }
    }

    /// <summary>
    /// Same flow as the time slow handler, using the sprint level and sprint price table.
    /// </summary>
    void SprintButtonOnClick(object sender, EventArgs e)
    {
        // can the player afford the next level of this upgrade
        if (PlayerData.Sprint <= GameConstants.UpgradeMaxLevel - 1)
        {
            int nextLevel = PlayerData.SprintPrices[PlayerData.Sprint];
            NMenuManager.PurchaseResult result = NMenuManager.Manager.CanSpendAmountAndPurchase(nextLevel);
            if (result != NMenuManager.PurchaseResult.PASSED)
                return;
            PlayerData.Sprint++;
            PlayerData.SaveAll();
            UpdateSprintProduct();
            SprintProduct.FireParticles();
            Flurry.TrackEvent("PowerupBoughtLevel" + PlayerData.Sprint, "Sprint", "Item", PlayerData.NumTimesPlayedBracketed, "Total Runs");
            GA.Event("Powerup", "Sprint", PlayerData.Sprint.ToString());
        }
    }

    /// <summary>
    /// Same flow, using the invincibility level and prices.
    /// </summary>
    void InvincibilityButtonOnClick(object sender, EventArgs e)
    {
        // can the player afford the next level of this upgrade
        if (PlayerData.Invincibility <= GameConstants.UpgradeMaxLevel - 1)
        {
            int nextLevel = PlayerData.InvincibilityPrices[PlayerData.Invincibility];
            NMenuManager.PurchaseResult result = NMenuManager.Manager.CanSpendAmountAndPurchase(nextLevel);
            if (result != NMenuManager.PurchaseResult.PASSED)
                return;
            PlayerData.Invincibility++;
            PlayerData.SaveAll();
            UpdateInvincibilityProduct();
            InvincibilityProduct.FireParticles();
            Flurry.TrackEvent("PowerupBoughtLevel" + PlayerData.Invincibility, "Invincibility", "Item", PlayerData.NumTimesPlayedBracketed, "Total Runs");
            GA.Event("Powerup", "Invincibility", PlayerData.Invincibility.ToString());
        }
    }

    /// <summary>
    /// Same flow, using the coin multiplier level and prices.
    /// </summary>
    void CoinMultiplierButtonOnClick(object sender, EventArgs e)
    {
        // can the player afford the next level of this upgrade
        if (PlayerData.CoinMultiplier <= GameConstants.UpgradeMaxLevel - 1)
        {
            int nextLevel = PlayerData.CoinMultiplierPrices[PlayerData.CoinMultiplier];
            NMenuManager.PurchaseResult result = NMenuManager.Manager.CanSpendAmountAndPurchase(nextLevel);
            if (result != NMenuManager.PurchaseResult.PASSED)
                return;
            PlayerData.CoinMultiplier++;
            PlayerData.SaveAll();
            UpdateCoinMultiplierProduct();
            CoinMultiplierProduct.FireParticles();
            Flurry.TrackEvent("PowerupBoughtLevel" + PlayerData.CoinMultiplier, "Coin Multiplier", "Item", PlayerData.NumTimesPlayedBracketed, "Total Runs");
            GA.Event("Powerup", "CoinMultiplier", PlayerData.CoinMultiplier.ToString());
        }

    }

    /// <summary>
    /// Same flow, using the magnet level and prices.
    /// </summary>
    void MagnetButtonOnClick(object sender, EventArgs e)
    {
        // can the player afford the next level of this upgrade
        if (PlayerData.Magnet <= GameConstants.UpgradeMaxLevel - 1)
        {
            int nextLevel = PlayerData.MagnetPrices[PlayerData.Magnet];
            NMenuManager.PurchaseResult result = NMenuManager.Manager.CanSpendAmountAndPurchase(nextLevel);
            if (result != NMenuManager.PurchaseResult.PASSED)
                return;
            PlayerData.Magnet++;
            PlayerData.SaveAll();
            UpdateMagnetProduct();
            MagnetProduct.FireParticles();
            Flurry.TrackEvent("PowerupBoughtLevel" + PlayerData.Magnet, "Magnet", "Item", PlayerData.NumTimesPlayedBracketed, "Total Runs");
            GA.Event("Powerup", "Magnet", PlayerData.Magnet.ToString());
        }
    }

    /// <summary>
    /// Same flow, using the triple value level and prices.
    /// </summary>
    void MultiCoinsButtonOnClick(object sender, EventArgs e)
    {
        // can the player afford the next level of this upgrade
        if (PlayerData.TripleValue <= GameConstants.UpgradeMaxLevel - 1)
        {
            int nextLevel = PlayerData.TripleValuePrices[PlayerData.TripleValue];
            NMenuManager.PurchaseResult result = NMenuManager.Manager.CanSpendAmountAndPurchase(nextLevel);
            if (result != NMenuManager.PurchaseResult.PASSED)
                return;
            PlayerData.TripleValue++;
            PlayerData.SaveAll();
            // Besides redrawing the row, this also copies the new level into
            // GameData.TripleValueLevel.
            UpdateMultiCoinsProduct();
            MultiCoinProduct.FireParticles();
            Flurry.TrackEvent("PowerupBoughtLevel" + PlayerData.TripleValue, "Multi Coins", "Item", PlayerData.NumTimesPlayedBracketed, "Total Runs");
            GA.Event("Powerup", "MultiCoins", PlayerData.TripleValue.ToString());
        }
    }

    void DoubleJumpButtonOnClick(object sender, EventArgs e)
    {
        // Adds one to the count only while the permanent version is not owned; once it is owned,
        // the tap does nothing. The redraw goes through UpdateConsumables, which refreshes every
        // consumable and permanent row.
        if (PlayerData.PermaDoubleJump == 0)
        {
            int nextLevel = PlayerData.DoubleJumpPrice;
            NMenuManager.PurchaseResult result = NMenuManager.Manager.CanSpendAmountAndPurchase(nextLevel);
            if (result != NMenuManager.PurchaseResult.PASSED)
                return;
            PlayerData.DoubleJump++;
            PlayerData.SaveAll();
            UpdateConsumables();
            DoubleJumpProduct.FireParticles();
            Flurry.TrackEvent("ConsumableBought", "Double Jump", "Item", PlayerData.NumTimesPlayedBracketed, "Total Runs");
        }
    }

    void ResurrectionButtonOnClick(object sender, EventArgs e)
    {
        // There is no ownership check here, so resurrections can be bought as long as the spend
        // check passes.
        int nextLevel = PlayerData.ResurrectionPrice;
        NMenuManager.PurchaseResult result = NMenuManager.Manager.CanSpendAmountAndPurchase(nextLevel);
        if (result != NMenuManager.PurchaseResult.PASSED)
            return;

        PlayerData.Resurrection++;
        PlayerData.SaveAll();
        UpdateConsumables();
        ResurrectionProduct.FireParticles();
        Flurry.TrackEvent("ConsumableBought", "Resurrection", "Item", PlayerData.NumTimesPlayedBracketed, "Total Runs");
    }

    void SuperResurrectionButtonOnClick(object sender, EventArgs e)
    {
        // Same as resurrection, adding to the super resurrection count.
        int nextLevel = PlayerData.SuperResurrectionPrice;
        NMenuManager.PurchaseResult result = NMenuManager.Manager.CanSpendAmountAndPurchase(nextLevel);
        if (result != NMenuManager.PurchaseResult.PASSED)
            return;

        PlayerData.SuperResurrection++;
        PlayerData.SaveAll();
        UpdateConsumables();
        SuperResurrectionProduct.FireParticles();
        Flurry.TrackEvent("ConsumableBought", "Super Resurrection", "Item", PlayerData.NumTimesPlayedBracketed, "Total Runs");
    }

    void BoostButtonOnClick(object sender, EventArgs e)
    {
        // Sold only while permanent boost is not owned.
        if (PlayerData.PermaBoost == 0)
        {
            int nextLevel = PlayerData.BoostPrice;
            NMenuManager.PurchaseResult result = NMenuManager.Manager.CanSpendAmountAndPurchase(nextLevel);
            if (result != NMenuManager.PurchaseResult.PASSED)
                return;
            PlayerData.Boost++;
            PlayerData.SaveAll();
            UpdateConsumables();
            BoostProduct.FireParticles();
            Flurry.TrackEvent("ConsumableBought", "Boost", "Item", PlayerData.NumTimesPlayedBracketed, "Total Runs");
        }
    }

    void SuperBoostButtonOnClick(object sender, EventArgs e)
    {
        // Sold only while permanent super boost is not owned.
        if (PlayerData.PermaSuperBoost == 0)
        {
            int nextLevel = PlayerData.SuperBoostPrice;
            NMenuManager.PurchaseResult result = NMenuManager.Manager.CanSpendAmountAndPurchase(nextLevel);
            if (result != NMenuManager.PurchaseResult.PASSED)
                return;
            PlayerData.SuperBoost++;
            PlayerData.SaveAll();
            UpdateConsumables();
            SuperBoostProduct.FireParticles();
            Flurry.TrackEvent("ConsumableBought", "Super Boost", "Item", PlayerData.NumTimesPlayedBracketed, "Total Runs");
        }
    }

    void PermaDoubleJumpButtonOnClick(object sender, EventArgs e)
    {
        // can the player afford the next level of this upgrade
        if (PlayerData.PermaDoubleJump == 0)
        {
            int nextLevel = PlayerData.PermaDoubleJumpPrice;
            NMenuManager.PurchaseResult result = NMenuManager.Manager.CanSpendAmountAndPurchase(nextLevel);
            if (result != NMenuManager.PurchaseResult.PASSED)
                return;
            PlayerData.PermaDoubleJump++;
            PlayerData.SaveAll();
            UpdateConsumables();
            PermaDoubleJumpProduct.FireParticles();
            Flurry.TrackEvent("PermaDoubleJumpBought", PlayerData.NumTimesPlayedBracketed, "Total Runs");
        }
    }

    void PermaBoostButtonOnClick(object sender, EventArgs e)
    {
        // can the player afford the next level of this upgrade
        if (PlayerData.PermaBoost == 0)
        {
            int nextLevel = PlayerData.PermaBoostPrice;
            NMenuManager.PurchaseResult result = NMenuManager.Manager.CanSpendAmountAndPurchase(nextLevel);
            if (result != NMenuManager.PurchaseResult.PASSED)
                return;
            PlayerData.PermaBoost++;
            PlayerData.SaveAll();
            UpdateConsumables();
            PermaBoostProduct.FireParticles();
            Flurry.TrackEvent("PermaBoostBought", PlayerData.NumTimesPlayedBracketed, "Total Runs");
        }
    }

    void PermaSuperBoostButtonOnClick(object sender, EventArgs e)
    {
        // can the player afford the next level of this upgrade
        if (PlayerData.PermaSuperBoost == 0)
        {
            int nextLevel = PlayerData.PermaSuperBoostPrice;
            NMenuManager.PurchaseResult result = NMenuManager.Manager.CanSpendAmountAndPurchase(nextLevel);
            if (result != NMenuManager.PurchaseResult.PASSED)
                return;
            PlayerData.PermaSuperBoost++;
            PlayerData.SaveAll();
            UpdateConsumables();
            PermaSuperBoostProduct.FireParticles();
            Flurry.TrackEvent("PermaSuperBoostBought", PlayerData.NumTimesPlayedBracketed, "Total Runs");
        }
    }

    void MysteryBoxButtonOnClick(object sender, EventArgs e)
    {
        // Spends the coins and opens the mystery box screen. Nothing in PlayerData is changed
        // here.
        int nextLevel = PlayerData.MysteryBoxPrice;
        NMenuManager.PurchaseResult result = NMenuManager.Manager.CanSpendAmountAndPurchase(nextLevel);
        if (result != NMenuManager.PurchaseResult.PASSED)
            return;

        NMenuManager.Manager.DisplayMysteryBox();
        Flurry.TrackEvent("MysteryBoxBought", PlayerData.NumTimesPlayedBracketed, "Total Runs");
    }

    void MysteryBoxMoreButtonOnClick(object sender, EventArgs e)
    {
        int nextLevel = PlayerData.MysteryBoxMorePrice;
        NMenuManager.PurchaseResult result = NMenuManager.Manager.CanSpendAmountAndPurchase(nextLevel);
        if (result != NMenuManager.PurchaseResult.PASSED)
            return;

        // Sets the mystery menu's boughtAmount to 10 before opening it, so the value is in place
        // when the screen shows.
        NMenuManager.Manager.GetMysteryMenu().boughtAmount = 10;
        NMenuManager.Manager.DisplayMysteryBox();
        Flurry.TrackEvent("MysteryBoxBought", PlayerData.NumTimesPlayedBracketed, "Total Runs");
    }

    void FreeCoinsButtonOnClick(object sender, EventArgs e)
    { 
        // Does nothing while a menu animation runs. When an ad is ready, all audio stops and the
        // ad plays with VideoAdRewardCallback as its result callback; otherwise a message box says
        // no video is available. Sender and arguments are not used, which is why Show can call
        // this with nulls.
        if (m_Animating == false)
        {
            if (Advertisement.IsReady())
            {
                AudioManager.StopAllAudio();
                ShowOptions options = new ShowOptions();
                options.resultCallback = VideoAdRewardCallback;

                Advertisement.Show(string.Empty, options);
            }
            else
            {
                AVMsgBox.Show("Ad Failed", "Video Ad is not available, make sure you're connected to the internet!");
            }
            
        }
    }

    private void VideoAdRewardCallback(ShowResult result)
    {
        // Awards one gem only when the ad reports Finished, so skipped or failed ads give nothing.
        // The ambient street audio restarts in every case, replacing the audio stopped before the
        // ad.
        if (result == ShowResult.Finished)
        {
            AGRewards.AwardGems(1);
        }

        AudioManager.PlayAmbientStreet();
    }

   
    void MoreCoinsButtonOnClick(object sender, EventArgs e)
    {
        // Ignored mid-animation. Otherwise it hides the store, then opens the more-coins menu and
        // logs the event.
        if (m_Animating == false)
        {
            AudioManager.PlayMenuForward();
            StartCoroutine(AnimatedHide(() =>
            {
                NMenuManager.Manager.DisplayMoreCoinsMenu();
                Flurry.TrackEvent("OpenMoreCoins", "Store", "Location", "Button", "Reason");
            }));
        }
    }

    void BackButtonOnClick(object sender, EventArgs e)
    {
        // Ignored mid-animation. Otherwise it hides the store and then calls PopMenu on the menu
        // manager.
        if (m_Animating == false)
        {
            AudioManager.PlayMenuBack();
            StartCoroutine(AnimatedHide(() =>
            {
                NMenuManager.Manager.PopMenu();
            }));
        }
    }
#endregion

#region OVERRIDE FUNCTIONS
    public override void OnBackButtonPressed()
    {
        // Sends the base class's back action through the same handler, so the m_Animating check
        // applies here too.
        BackButtonOnClick(null, null);
    }

    public override string ToString()
    {
        // The name returned for this menu.
        return "Store";
    }
#endregion
}
