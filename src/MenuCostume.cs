/*
 * Runs a costume selection menu: a carousel of character models the player steps through with the
 * on-screen arrows, the keyboard arrows or swipes, plus a button that equips, buys or promotes the
 * costume shown. Start wires the buttons, fetches the ordered character list, clones selection
 * dots and places a collectable model. Show fetches the list again, slides the panels in, lays out
 * the carousel at CurrentSelectedOrderSkin and subscribes to swipes; Hide removes that
 * subscription. MoveCurrentSkin rebuilds four models and the labels, then either snaps or starts
 * CycleCharacters, whose `moving` counter blocks further moves until the tween ends.
 */
#define DEBUG_TRACE
using UnityEngine;
using System.Collections;
using System;
using System.Collections.Generic;
public class MenuCostume : IMenu
{
    /// <summary>
    /// Carousel layout: every model sits at this height, side slots sit this far left or right of
    /// the centre, and the centre model is drawn at the large scale while side models use the small
    /// one.
    /// </summary>
    private const float CharacterSelectHeight= -150;
    private const float CharacterSelectDistance= 190;
    private const float CharacterSelectLargeSize = 1.0f;
    private const float CharacterSelectSmallSize= 0.35f;
	/// <summary>
	/// These parents are moved off-screen by ResetUI and AnimatedHide and tweened back into place
	/// by AnimatedShow.
	/// </summary>
	public GameObject		BottomButtonParent,
			                PanelParent,
							MoneyParent;
	
	public ButtonEventHandler	BackButtonHandler,
								LeftArrowHandler,
								RightArrowHandler,
								BuyButtonHandler,
							    MoreGamesHandler;
	
	public UILabel				NameLabel,
								DescLabel,
								ButtonLabel,
								CoinLabel,
								ResourcesPackLabel;
	
	public UISprite				BuyButtonSprite;
    public Transform CollectableTargetTransform;
    public Transform CharacterParent;
	
	/// <summary>
	/// tokenObject is the shared token display; tokenObjects holds one object per mystery costume
	/// id, and SetCostumeCollectables turns one on by that id.
	/// </summary>
	public Transform			tokenObject;
	public GameObject[]			tokenObjects;
	
	public GameObject			collectableCostume;
	
	public GranRunCharacters Characters;
    /// <summary>
    /// Index into m_OrderedCharacterData of the costume in the centre slot. MoveCurrentSkin
    /// advances it and wraps it through RoundSkinIndex; ForceSkinSelect sets it directly.
    /// </summary>
    public int CurrentSelectedOrderSkin;
    /// <summary>
    /// Count of running CycleCharacters coroutines; MoveCurrentSkin returns at once while it is
    /// above zero.
    /// </summary>
    private int moving=0;
    public UISprite PadlockSprite;
    /// <summary>
    /// Set by Show and cleared by Hide; keyboard and swipe input are ignored while it is false.
    /// </summary>
    private bool showing = false;

    public UIGrid SelectionDotGrid;
    public List<UISprite> SelectionDots = new List<UISprite>();

    /// <summary>
    /// Day read by LoadData and used as the exclusive lower bound in IsCostumeDateActive.
    /// </summary>
    private DateTime m_CurrentTimeStamp;
    /// <summary>
    /// Display order of the carousel, dots and buy button; fetched in Start and fetched again on
    /// every Show.
    /// </summary>
    private AGCharacterData[] m_OrderedCharacterData;
	public override void OnBackButtonPressed ()
	{
		OnBackButtonPress(this, null);
	}
        

    public static MenuCostume GetInstance()
    {
        return NMenuManager.Manager.GetCostumeMenu();
    }
	public void Start () 
	{
		// create our event handler delegates
        BackButtonHandler.onTouchUpInside += new BtnEventHandle(OnBackButtonPress);
        LeftArrowHandler.onTouchUpInside += new BtnEventHandle(OnLeftArrowPress);
        RightArrowHandler.onTouchUpInside += new BtnEventHandle(OnRightArrowPress);
        BuyButtonHandler.onTouchUpInside += new BtnEventHandle(OnBuyButtonPress);
        MoreGamesHandler.onTouchUpInside += new BtnEventHandle(OnMoreGamesPress);

        // Must be filled before InitializeSelectionDots, which sizes the dot list from its length.
        m_OrderedCharacterData = AGCharacterData.GetOrderedCharacters();
        InitializeSelectionDots();
        InitCollectableModel();
	}
    /// <summary>
    /// Instantiates the collectable character prefab under CollectableTargetTransform with zero
    /// local position and unit scale. It copies the target's layer to the root and to each direct
    /// child, and resets each child's local position.
    /// </summary>
    private void InitCollectableModel()
    {
        csGranRun gr = FindObjectOfType<csGranRun>();
        GameObject go = Instantiate(gr.PickupPrefabs.CollectablesCharacterPrefab);
        go.transform.parent = CollectableTargetTransform;
        go.transform.localPosition = Vector3.zero;
        go.transform.localScale = Vector3.one;
        go.layer = CollectableTargetTransform.gameObject.layer;
        foreach (Transform t in go.transform)
        {
            t.gameObject.layer = CollectableTargetTransform.gameObject.layer;
            t.localPosition = Vector3.zero;
        }
    }
    //selections dots are individual images displaying the characters on the screen
    private void InitializeSelectionDots()
    {
        // Clones the first dot until there is one dot per character; the list must already hold at
        // least one dot. With 7 characters and 1 dot this makes 6 clones; with as many dots as
        // characters or more, none are made.
        for (int i = m_OrderedCharacterData.Length - SelectionDots.Count; i > 0; i--)
        {
            GameObject g = Instantiate(SelectionDots[0].gameObject);
            g.transform.parent = SelectionDots[0].transform.parent;
            g.transform.localScale = SelectionDots[0].transform.localScale;
            SelectionDots.Add(g.GetComponent<UISprite>());
        }
        for (int i = 0; i < SelectionDots.Count; i++)
        {
            // Indices below 10 get a leading zero so names like 03Dot and 12Dot sort
            // alphabetically in index order, which holds up to index 99.
            SelectionDots[i].gameObject.name = (i < 10 ? "0" : string.Empty)+i+"Dot";
        }
        Vector3 v = SelectionDotGrid.transform.localPosition;
        // Moves the grid left by 20 units per dot, e.g. 7 dots put it at x = -140, before
        // Reposition lays the dots out.
        v.x = -SelectionDots.Count * 20;
        SelectionDotGrid.transform.localPosition = v;
        SelectionDotGrid.Reposition();
    }
	private void OnMoreGamesPress(object sender, EventArgs e)
    {
        MenuWebBranding.OpenBox10Link();		
    }
    public override void Hide()
    {
        base.Hide();
        // Undoes the subscription made in Show so swipes stop moving the carousel while the menu
        // is hidden.
        InputManager.Instance.TouchSwipe -= OnSwipe;
        showing = false;
    }
	public override void Show ()
	{
        base.Show();
        // Refetched so the carousel follows any change in character order or state since the last
        // showing.
        m_OrderedCharacterData = AGCharacterData.GetOrderedCharacters();
        Characters.Deactivate();
		StartCoroutine(AnimatedShow());
		// Lays out the carousel at the current index with forceStop set, so nothing animates and
		// the index is not moved.
		DetectCurrentSkinForCharacterSelect();
        // Paired with the removal in Hide; Show and Hide have to alternate to keep a single
        // subscription.
        InputManager.Instance.TouchSwipe += OnSwipe;
        showing = true;
        NGUITools.SetActive(MoreGamesHandler.gameObject,false);

    }
	
	// Update is called once per frame
	void Update () 
	{
        if (showing)
        {
            // The keyboard arrows call the same moves as the on-screen arrows: Left steps back and
            // Right steps forward.
            if (Input.GetKeyDown(KeyCode.LeftArrow))
            {
                MoveCurrentSkin(CurrentSelectedOrderSkin, false, false);
            }
            if (Input.GetKeyDown(KeyCode.RightArrow))
            {
                MoveCurrentSkin(CurrentSelectedOrderSkin, true, false);
            }

        }
    }
    private void OnSwipe(object sender, InputManager.Swipe s)
    {
        if (showing)
        {
            // A left swipe steps forward, like the right arrow, and a right swipe steps back.
            if (s == InputManager.Swipe.Left)
            {
                MoveCurrentSkin(CurrentSelectedOrderSkin, true, false);
            }
            if (s == InputManager.Swipe.Right)
            {
                MoveCurrentSkin(CurrentSelectedOrderSkin, false, false);
            }
        }
    }
	private void ResetUI()
	{
        // Puts both parents at the same off-screen positions that AnimatedHide tweens to, so
        // AnimatedShow always slides them in from there.
        BottomButtonParent.transform.localPosition = new Vector3(0.0f, -240.0f, 0.0f);
        PanelParent.transform.localPosition = new Vector3(NMenuManager.TabXOffscreenOffset, -70.0f, 0.0f);
	}
	
	private void OnBackButtonPress(object sender, System.EventArgs e)
	{
		AudioManager.PlayMenuForward();
        // The menu is popped only once the slide-out has finished; if an animation is already
        // running, AnimatedHide does nothing and no pop happens.
        StartCoroutine(AnimatedHide(delegate { NMenuManager.Manager.PopMenu(); }));
	}
	
	private void OnLeftArrowPress(object sender, System.EventArgs e)
    {
        MoveCurrentSkin(CurrentSelectedOrderSkin, false, false);
	}
	
	private void OnRightArrowPress(object sender, System.EventArgs e)
    {
        MoveCurrentSkin(CurrentSelectedOrderSkin, true, false);
	}

    public void SaveData(string cutOffName)
    {
        // Cutoff
        PlayerPrefs.SetString(AVUtility.ScrambleStringFlip(cutOffName), m_CurrentTimeStamp.ToString());
        PlayerPrefs.Save();
    }

    public void LoadData(string cutOffName)
    {
        // Cutoff
        string serTime = PlayerPrefs.GetString(AVUtility.ScrambleStringFlip(cutOffName), string.Empty);
        // An empty result means nothing was stored: the stamp becomes DateTime.MinValue and is
        // saved at once, so the next load finds a value.
        if (serTime != string.Empty)
        {
            m_CurrentTimeStamp = DateTime.Parse(serTime);
        }
        else
        {
            m_CurrentTimeStamp = DateTime.MinValue;
            SaveData(cutOffName);
        }
    }

    public bool IsCostumeDateActive(DateTime dateExpire)
    {
        // True when today is strictly after the stored day and no later than dateExpire, which
        // keeps its time of day. With stored day D and an expiry at midnight of day E, day D gives
        // false and days D+1 through E give true.
        return DateTime.Now.Date <= dateExpire && DateTime.Now.Date > m_CurrentTimeStamp.Date;
    }
	private void OnBuyButtonPress(object sender, System.EventArgs e)
	{
        // Branches are tried in order: equip an owned costume, open the promotion, take the
        // special-character path, then try a coin purchase.
        AGCharacterData charData = m_OrderedCharacterData[CurrentSelectedOrderSkin];
        if (charData.IsUnlocked && !charData.IsEquipped)
        {
            // Flurry Event
            Flurry.TrackEvent("CharacterEquip", charData.Name, "Costume");
            charData.SetAsSelected();
            DetectCurrentSkinForCharacterSelect();
        }
        else if (NMenuManager.Manager.GetPromoMenu().isSpecialEnabled && CurrentSelectedOrderSkin == NMenuManager.Manager.GetPromoMenu().costumeID)
        {
            NMenuManager.Manager.DisplayPromotionMenu();
        }
        else if (charData.IsSpecial)
        { 
            
            
            btn_Buy_OnClick_SpecialChar(charData);
            
            
        }
        else if (NMenuManager.Manager.CanSpendAmountAndPurchase(Characters.GetPriceForPrefab(charData.CharacterEnum)) == 0)
        {
            // Flurry Event
			
			Flurry.TrackEvent("CharacterBought", charData.Name, "Costume",
				PlayerData.NumTimesPlayedBracketed, "Total Runs");
            GA.Event("Purchase", "Character", charData.Name, 0);
            Characters.UnlockSkinAndSelect(charData.CharacterEnum);
            // Rebuilds the centre slot without moving it, so the button changes to its equipped
            // state and the ticks update.
            DetectCurrentSkinForCharacterSelect();


        }
	}
    void btn_Buy_OnClick_SpecialChar(AGCharacterData charData)
    {
        UnityEngine.Debug.Log("Huge block of commented out code in this function call: character name " + charData.Name);
    }


	
	private IEnumerator AnimatedShow()
	{
		// The panels are snapped off-screen first so the tweens always start from the same place.
		ResetUI();
		// m_Animating stays true for the whole tween so AnimatedHide ignores back presses made
		// during the slide-in.
		m_Animating = true;
        AVUtility.TweenPositionEaseInOut(PanelParent, TWEEN_POSITION_TIME, new Vector3(0.0f, -70.0f, 0.0f));
        AVUtility.TweenPositionEaseInOut(BottomButtonParent, TWEEN_POSITION_TIME, new Vector3(0.0f, 0.0f, 0.0f)); 
		yield return new WaitForSeconds(TWEEN_POSITION_TIME);
		m_Animating = false;
	}
	
    /// <summary>
    /// Slides both panels off-screen and then runs finishAction; if an animation is running, it
    /// ends at once and finishAction never runs.
    /// </summary>
    private IEnumerator AnimatedHide(System.Action finishAction)
    {
        if (!m_Animating)
        {
            m_Animating = true;

            AVUtility.TweenPositionEaseInOut(PanelParent, TWEEN_POSITION_TIME, new Vector3(NMenuManager.TabXOffscreenOffset, -70.0f, 0.0f));
            AVUtility.TweenPositionEaseInOut(BottomButtonParent, TWEEN_POSITION_TIME, new Vector3(0.0f, -240.0f, 0.0f));

            yield return new WaitForSeconds(TWEEN_POSITION_TIME);
            finishAction();
            m_Animating = false;
        }
    }
    /// <summary>
    /// Shows the padlock, the buy button and the coin group. "N0" prints the price with no decimals
    /// and with group separators, e.g. 12500 as "12,500" in an English culture.
    /// </summary>
    private void SetCostumeAsLockedNormal(int price)
    {
        NGUITools.SetActive(PadlockSprite.gameObject, true);
        NGUITools.SetActive(BuyButtonSprite.gameObject, true);
        NGUITools.SetActive(MoneyParent, true);
        NGUITools.SetActive(ResourcesPackLabel.gameObject, false);
        CoinLabel.text = price.ToString("N0");
        ButtonLabel.text = "BUY";
    }
    private void SetCostumeAsLockedSpecial(string costumeDescription)
    {
        SetCostumeAsLockedSpecial(costumeDescription, false);
    }

	/// <summary>
	/// Unlike the normal locked state, this hides the coin group and shows costumeDescription in
	/// its place; isBuy only chooses between BUY and UNLOCK.
	/// </summary>
	private void SetCostumeAsLockedSpecial(string costumeDescription, bool isBuy)
	{
		NGUITools.SetActive(PadlockSprite.gameObject, true);
		NGUITools.SetActive(BuyButtonSprite.gameObject, true);
		NGUITools.SetActive(ResourcesPackLabel.gameObject, true);
		MoneyParent.SetActive(false);
		if (isBuy)
		{
			ButtonLabel.text = "BUY";
		} else
		{
			ButtonLabel.text = "UNLOCK";    
		}
		ResourcesPackLabel.text = costumeDescription;
		
	}
    private void SetCostumeAsEquipped()
    {
        
        // Each reference is null-checked, so this can run with any of these UI objects unassigned.
        if(PadlockSprite != null)
        NGUITools.SetActive(PadlockSprite.gameObject, false);
        if(BuyButtonSprite != null)
        NGUITools.SetActive(BuyButtonSprite.gameObject, false);
        if(ResourcesPackLabel != null)
        NGUITools.SetActive(ResourcesPackLabel.gameObject, false);
		if(MoneyParent !=null)
        MoneyParent.SetActive(false);
        if(ButtonLabel != null)
		ButtonLabel.text = "EQUIPPED";
    }

    private void SetCostumeAsEquippable()
    {
        NGUITools.SetActive(PadlockSprite.gameObject, false);
        NGUITools.SetActive(BuyButtonSprite.gameObject, true);
        NGUITools.SetActive(ResourcesPackLabel.gameObject, false);
        MoneyParent.SetActive(false);
        ButtonLabel.text = "EQUIP";
    }
	
	//makes sure that the current skin index and the data the GUI is showing correlate
    public void DetectCurrentSkinForCharacterSelect()
	{
        MoveCurrentSkin(CurrentSelectedOrderSkin, true, true);
	}
	
    public void ForceSkinSelect(int skin)
    {
        CurrentSelectedOrderSkin = skin;
        MoveCurrentSkin(skin, true, true);    
    }

    /// <summary>
    /// Marks only the dot at index as full; an index outside the list leaves every dot empty.
    /// </summary>
    void SetSelectionDotsIndex(int index)
    {
        for (int i = 0; i < SelectionDots.Count; i++)
        {
            if (i == index)
            {
                SelectionDots[i].spriteName = "dot-full";
            }
            else
            {
                SelectionDots[i].spriteName = "dot-empty";
            }
        }
    }

    public void UpdateCharacterSkin()
    {
        // Tells the character set to apply the skin of the costume in the centre slot.
        Characters.UpdateSkinForSelectedPrefab(m_OrderedCharacterData[CurrentSelectedOrderSkin].CharacterEnum);
    }
	
	
	public void SetCostumeUnlocked()
	{

	}
	
	public void SetCostumePadlocked()
	{

	}

   
    void SetCostumeLockState(int input)
    {
        // Only an input of 1 counts as unlocked; any other value takes the padlocked path.
        if (input == 1)
        {
            SetCostumeUnlocked();
        }
        else
        {
            SetCostumePadlocked();
        }
    }
    /// <summary>
    /// Wraps any index into the range 0 to Length-1 by adding or subtracting the length, and needs
    /// a positive length. With 5 characters, -1 gives 4 and 6 gives 1.
    /// </summary>
    int RoundSkinIndex(int input)
    {
        while (input<0)
        {
            input+=m_OrderedCharacterData.Length;
        }
        while (input>= m_OrderedCharacterData.Length)
        {
            input -= m_OrderedCharacterData.Length;
        }
        return input;
    }
    public static GameObject CreateCharacterObject(string charName)
    {
		Debug.Log (charName);
        // Loads the prefab at the Resources path "Costumes/" plus charName and casts the spawned
        // clone to GameObject.
        return (GameObject)Instantiate(Resources.Load("Costumes/" + charName));
    }
    public static void DestroyCharacterObject(GameObject charObject)
    {
        Destroy(charObject);
    }
    //left swiping to the left or right
    public void MoveCurrentSkin(int skinFrom,bool left, bool forceStop)
    {
        // Moves made while a cycle animation is running are dropped, not queued.
        if (moving > 0)
            return;
        // An index at or past the end of the list restarts at 0.
        if (skinFrom >= m_OrderedCharacterData.Length)
        {
            skinFrom = 0;
        }
        //destroy old models
        for (int i = 0; i < m_OrderedCharacterData.Length; i++)
        {
            m_OrderedCharacterData[i].DestroyGameObject();
        }
        Resources.UnloadUnusedAssets();
       
        // A is the previous slot, B the centre, C the next, and D the one two steps in the
        // direction of travel that enters the carousel. With 6 characters and skinFrom 0: A=5,
        // B=0, C=1, D=2 moving forward, or D=4 moving back.
        int indexA = RoundSkinIndex(skinFrom - 1);
        int indexB = skinFrom;
        int indexC = RoundSkinIndex(skinFrom + 1);
        int indexD = RoundSkinIndex(left ? skinFrom + 2 : skinFrom - 2);
        GameObject skinA = m_OrderedCharacterData[indexA].GetGameObject();
        GameObject skinB = m_OrderedCharacterData[indexB].GetGameObject();
        GameObject skinC = m_OrderedCharacterData[indexC].GetGameObject();
        GameObject skinD = m_OrderedCharacterData[indexD].GetGameObject();
        GranRunCharacters.CharacterNames prefabA = m_OrderedCharacterData[indexA].CharacterEnum;
        GranRunCharacters.CharacterNames prefabB = m_OrderedCharacterData[indexB].CharacterEnum;
        GranRunCharacters.CharacterNames prefabC = m_OrderedCharacterData[indexC].CharacterEnum;
        GranRunCharacters.CharacterNames prefabD = m_OrderedCharacterData[indexD].CharacterEnum;
        // Any character in Characters that is not one of the four shown is deactivated.
        foreach (GranRunCharacters.CharacterData cd in Characters.Characters)
        {
            if (cd.characterName != prefabA && cd.characterName != prefabB && cd.characterName != prefabC && cd.characterName != prefabD)
            {
                cd.Deactivate();
            }
        }
        AGCharacterData dataToDisplay=null;
        if (skinA != null)
        {
            if (!skinA.activeSelf)
            {
                NGUITools.SetActive(skinA, true);
            }
            SetCharacterTick(indexA);
            // A takes the left side slot at small scale; C mirrors it on the right and B sits in
            // the centre at full scale.
            skinA.transform.localPosition = new Vector3(-CharacterSelectDistance, CharacterSelectHeight, 1);
            skinA.transform.localScale = new Vector3(0.35f, 0.35f, 0.035f);
        }
        if (skinB != null)
        {
            if (!skinB.activeSelf)
            {
                NGUITools.SetActive(skinB, true);
            }
            SetCharacterTick(indexB);
            skinB.transform.localPosition = new Vector3(0.0f, CharacterSelectHeight, 1);
            skinB.transform.localScale = new Vector3(1.0f, 1.0f, 0.1f);
            
        }
        if (skinC != null)
        {
            if (!skinC.activeSelf)
            {
                NGUITools.SetActive(skinC, true);
            }
            SetCharacterTick(indexC);
            skinC.transform.localPosition = new Vector3(CharacterSelectDistance, CharacterSelectHeight, 1);
            skinC.transform.localScale = new Vector3(0.35f, 0.35f, 0.035f);
        }
        if (skinD != null)
        {
            if (!skinD.activeSelf)
            {
                NGUITools.SetActive(skinD, true);
            }
            SetCharacterTick(indexD);
            // D starts almost invisible at scale 0.01 on the side it grows in from: the right when
            // stepping forward, the left when stepping back.
            skinD.transform.localPosition = new Vector3(left?CharacterSelectDistance:-CharacterSelectDistance, CharacterSelectHeight, 1);
            skinD.transform.localScale = new Vector3(0.01f, 0.01f, 0.01f);
            
        }
        // The panel texts and button follow B when snapping, or the neighbour that is about to
        // reach the centre when animating.
        if (forceStop)
        {
            if (Characters.IsCharacterLocked(prefabB))
            {
                SetCostumePadlocked();
            }
            else
            {
                SetCostumeUnlocked();
            }
            dataToDisplay = AGCharacterData.GetDataForType(prefabB);
        }
        else
        {
            if (Characters.IsCharacterLocked(left ? prefabC : prefabA))
            {
                SetCostumePadlocked();
            }
            else
            {
                SetCostumeUnlocked();
            }
            dataToDisplay = AGCharacterData.GetDataForType(left ? prefabC : prefabA);
            // Wraps at the ends, e.g. with 6 characters, stepping forward from 5 gives 0.
            CurrentSelectedOrderSkin = RoundSkinIndex(left ? CurrentSelectedOrderSkin + 1 : CurrentSelectedOrderSkin - 1);
            // The coroutine runs up to its first yield inside this call, so `moving` is already
            // raised before the method returns.
            StartCoroutine(CycleCharacters(left, skinA, skinB, skinC, skinD));
        }
		
		//reset the tokens
		for (int currToken=0; currToken<tokenObjects.Length; currToken++)
		{
			tokenObjects[currToken].SetActive(false);
		}
		tokenObject.gameObject.SetActive(false);
        CollectableTargetTransform.gameObject.SetActive(false);
        NameLabel.text = dataToDisplay.Name;
        DescLabel.text = dataToDisplay.Description;


        // Locked costumes show special or promo text or a coin price; unlocked ones show EQUIPPED
        // or EQUIP.
        if (!dataToDisplay.IsUnlocked)
        {
            if (dataToDisplay.IsSpecial)
            {
                SetCostumeAsLockedSpecial(string.Empty);
            }
            else if (Characters.IsPromoCostume())
            {
                SetCostumeAsLockedSpecial(string.Empty);
            }
            else
            {
                SetCostumeAsLockedNormal(dataToDisplay.Price);
            }
        }
        else
        {
            if (dataToDisplay.IsEquipped) 
            {
                SetCostumeAsEquipped();
            }
            else
            {
                SetCostumeAsEquippable();
            }
        }
        // Uses the index after any advance above, so the full dot marks the costume ending up in
        // the centre.
        SetSelectionDotsIndex(CurrentSelectedOrderSkin);
    }

    /// <summary>
    /// Shows the collectable target and returns two lines: the required amount, then found /
    /// required. With 50 required and 12 found this gives "x 50" and "12 / 50"; a found count of
    /// zero or less is printed as 0.
    /// </summary>
    string GetCollectableString(string collectType)
    {
        //get collectable values
        int min = MenuCollectables.characterAmount;
        int collectablesFound = MenuCollectables.GetCollectablesFound();
        CollectableTargetTransform.gameObject.SetActive(true);
        if (collectablesFound <= 0)
        {
            return "x " + min + System.Environment.NewLine
                + "0 / " + min;
        }
        else
        {
            return "x " + min + System.Environment.NewLine
                + collectablesFound + " / " + min;
        }
    }

    void SetCostumeCollectables(int costumeMysteryID, string amountName)
    {
        //set the amount of coins obtained to visible
        int currAmount = PlayerData.GetCharacterTokenUnlocked("CharacterToken" + (costumeMysteryID+1).ToString());
        int cutOffAmount = MenuMysteryBox.characterAmounts[costumeMysteryID];
        
        
        // The token display's x position depends on the required amount: 44 from 200 up, 41 from
        // 100 to 199, and 39 below 100.
        if (cutOffAmount >= 200)
        {
            tokenObject.transform.localPosition = new Vector3(44.0f, -200.0f, 0.0f);
        }
        else if (cutOffAmount >= 100)
        {
            tokenObject.transform.localPosition = new Vector3(41.0f, -200.0f, 0.0f);
        }
        else
        {
            tokenObject.transform.localPosition = new Vector3(39.0f, -200.0f, 0.0f);
        }
            tokenObject.gameObject.SetActive(true);
            tokenObjects[costumeMysteryID].SetActive(true);
            string amount = "      x " + cutOffAmount + "  (         )";
            // Passes a two-line text to the special locked state: the required amount, then
            // current / required.
            SetCostumeAsLockedSpecial(amount + System.Environment.NewLine + currAmount + " / " + cutOffAmount);
        
    }
    /// <summary>
    /// Sets the tick on a costume's unlocked sprite: the equipped tick if it is the selected skin,
    /// the bought tick if it is only unlocked, hidden if locked. A costume with no sprite only logs
    /// a warning.
    /// </summary>
    void SetCharacterTick(int skin)
    {
        AGCharacterData data = m_OrderedCharacterData[skin];
        var sprite = data.UnlockedSprite;
        if (sprite == null)
        {
            TorriRo.Debug.Trace("MenuCostumes", "Character not carrying unlocked sprite: " + data.Name, LogType.Warning);
        }
        //get sprite and set active
        else if (!Characters.IsCharacterLocked(data.CharacterEnum))
        {
            if (Characters.GetCharacterEnum(PlayerData.SkinSelected) == data.CharacterEnum)
            {
                data.UnlockedSprite.spriteName = "char-equipped-tick";
            }
            else
            {
                data.UnlockedSprite.spriteName = "char-bought-tick";
            }
            // Turning the sprite off and then on puts it through an activation cycle even if it
            // was already active.
            NGUITools.SetActive(data.UnlockedSprite.gameObject, false);
            NGUITools.SetActive(data.UnlockedSprite.gameObject, true);
        }
        else
        {
            NGUITools.SetActive(data.UnlockedSprite.gameObject, false);
        }
    }
    /// <summary>
    /// Tweens the four models over one step. Stepping forward, A shrinks away, B shrinks and slides
    /// to the left slot, C grows and slides to the centre, and D grows to side size; stepping back
    /// mirrors this. After the loop it snaps every model to its final scale and position and hides
    /// the model that left.
    /// </summary>
    IEnumerator CycleCharacters(bool left, GameObject skinA, GameObject skinB, GameObject skinC, GameObject skinD)
    {
        float t = 0;
        float timeScale = 5;
        // Raised for the whole tween and lowered at the end, which blocks MoveCurrentSkin until
        // then.
        moving++;
        while (t < 1)
        {
            
            if (left)
            {
                
                if (skinA != null)
                {
                    float action = Mathf.Lerp(0.35f, 0.01f, t);
                    skinA.transform.localScale = new Vector3(action, action, action*0.1f);
                }
                if (skinB != null)
                {
                    float action = Mathf.Lerp(1.0f, 0.35f, t);
                    skinB.transform.localScale = new Vector3(action, action, action * 0.1f);
                    float action2 = Mathf.Lerp(0.01f,-CharacterSelectDistance, t);
                    skinB.transform.localPosition = new Vector3(action2, CharacterSelectHeight, 1);
                }
                if (skinC != null)
                {
                    float action = Mathf.Lerp(0.35f, 1f, t);
                    skinC.transform.localScale = new Vector3(action, action, action * 0.1f);
                    float action2 = Mathf.Lerp(CharacterSelectDistance, 0.0f, t);
                    skinC.transform.localPosition = new Vector3(action2, CharacterSelectHeight, -100);
                }
                if (skinD != null)
                {
                    float action = Mathf.Lerp(0.01f, 0.35f, t);
                    skinD.transform.localScale = new Vector3(action, action, action);
                }
                
            }
            else
            {
                if (skinA != null)
                {
                    float action = Mathf.Lerp(0.35f, 1f, t);
                    skinA.transform.localScale = new Vector3(action,action,action* 0.1f);
                    float action2 = Mathf.Lerp(-CharacterSelectDistance, 0.0f, t);
                    skinA.transform.localPosition = new Vector3(action2, CharacterSelectHeight, -100);
                }
                if (skinB != null)
                {
                    float action = Mathf.Lerp(1f, 0.35f, t);
                    skinB.transform.localScale = new Vector3(action, action, action * 0.1f);
                    float action2 = Mathf.Lerp(0.0f, CharacterSelectDistance, t);
                    skinB.transform.localPosition = new Vector3(action2, CharacterSelectHeight, 1);
                }
                if (skinC != null)
                {
                    float action = Mathf.Lerp(0.35f, 0.01f, t);
                    skinC.transform.localScale = new Vector3(action, action, action * 0.1f);
                }
                if (skinD != null)
                {
                    float action = Mathf.Lerp(0.01f, 0.35f, t);
                    skinD.transform.localScale = new Vector3(action, action, action*0.1f);
                }
            }
            // t advances by five times the frame time, so the step takes about 0.2 seconds,
            // roughly 12 frames at 60 fps.
            t += Time.deltaTime * timeScale;
            yield return new WaitForEndOfFrame();
        }
        if (left)
        {
            if (skinA != null)
            {
                skinA.transform.localScale = new Vector3(0.01f, 0.01f, 0.01f);
                NGUITools.SetActive(skinA, false);
            }
            if (skinB != null)
            {
                skinB.transform.localScale = new Vector3(CharacterSelectSmallSize, CharacterSelectSmallSize, CharacterSelectSmallSize*0.1f);
                skinB.transform.localPosition = new Vector3(-CharacterSelectDistance, CharacterSelectHeight, 1);
            }
            if (skinC != null)
            {
                skinC.transform.localScale = new Vector3(CharacterSelectLargeSize, CharacterSelectLargeSize, CharacterSelectLargeSize*0.1f);
                skinC.transform.localPosition = new Vector3(0, CharacterSelectHeight, -100);
            }
            if (skinD != null)
            {
                skinD.transform.localScale = new Vector3(0.35f, 0.35f, 0.035f);
            }
        }
        else
        {
            if (skinA != null)
            {
                skinA.transform.localScale = new Vector3(CharacterSelectLargeSize, CharacterSelectLargeSize, CharacterSelectLargeSize * 0.1f);
                skinA.transform.localPosition = new Vector3(0, CharacterSelectHeight, -100);
            }
            if (skinB != null)
            {
                skinB.transform.localScale = new Vector3(CharacterSelectSmallSize, CharacterSelectSmallSize, CharacterSelectSmallSize * 0.1f);
                skinB.transform.localPosition = new Vector3(CharacterSelectDistance, CharacterSelectHeight, 1);
            }
            if (skinC != null)
            {
                skinC.transform.localScale = new Vector3(0.01f, 0.01f, 0.01f);
                NGUITools.SetActive(skinC, false);
            }
            if (skinD != null)
            {
                skinD.transform.localScale = new Vector3(CharacterSelectSmallSize, CharacterSelectSmallSize, CharacterSelectSmallSize*0.1f);
            }
        }
        moving--;
    }
	public override string ToString()
	{
        // Returns the fixed name "Costumes".
        return "Costumes";
	}
    static System.Action fx;
    /// <summary>
    /// Static helper that pops the top menu through the menu manager.
    /// </summary>
    static void PopMenu()
    {
        NMenuManager.Manager.PopMenu();
    }
}
