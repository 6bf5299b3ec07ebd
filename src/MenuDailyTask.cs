/*
 * Shows a five-day reward streak and the day's word, with a countdown to local midnight. Show
 * reads reward amounts and progress from DailyTaskManager, then fills either the word label or the
 * return-tomorrow panel and sets each tab's look. It then slides the tabs and buttons in with a
 * coroutine. Update refreshes the countdown once per changed second and, while the menu is shown,
 * periodically starts a spinning glint on whichever transform UpdateLetters or UpdateTabs last
 * chose. The back button slides everything out and pops the menu once the slide ends, and
 * AnimatingMenu blocks back presses during either slide.
 */
using UnityEngine;
using System;
using System.Collections;

public class MenuDailyTask : IMenu
{
    /// <summary>
    /// Holds the widgets of one day's tab; the three setters below each set the tick, the
    /// background sprite and the day label together.
    /// </summary>
    [Serializable]
    public class RewardTab
    {
        public GameObject ParentObject;
        public UISprite TabBackSprite;
        public UISprite IconSprite;
        public UISprite tickSprite;

        public UILabel TabCostLabel;
        public UILabel TabDayLabel;

        /// <summary>
        /// The day text is passed in so UpdateTabs can show "TODAY" on a finished current day.
        /// MakePixelPerfect resizes the sprite to the newly assigned sprite, since each state swaps
        /// the background.
        /// </summary>
        public void SetAsComplete(string day)
        {
            tickSprite.gameObject.SetActive(true);
            TabBackSprite.spriteName = "daypanel-completed";
            TabBackSprite.MakePixelPerfect();
            TabDayLabel.text = day;
        }

        public void SetAsTodayIncomplete()
        {
            tickSprite.gameObject.SetActive(false);
            TabBackSprite.spriteName = "daypanel-current";
            TabBackSprite.MakePixelPerfect();
            TabDayLabel.text = "TODAY";
        }

        public void SetAsIncomplete(string day)
        {
            tickSprite.gameObject.SetActive(false);
            TabBackSprite.spriteName = "daypanel";
            TabBackSprite.MakePixelPerfect();
            TabDayLabel.text = day;
        }
    }

    /// <summary>
    /// Largest shift, in local units on each of x and y, applied to the glint away from its target.
    /// </summary>
    private const float RandomGlintOffset = 20f;
    public UISprite GlintSprite;
    public ButtonEventHandler BackButton;
    public ButtonEventHandler MoreGamesButton;

    public UILabel TimeRemainingLabel;
    public UILabel LettersLabel;

    public UISprite ReturnTomorrowRewardSprite;
    public GameObject ReturnTomorrowParentObject;
    public UILabel ReturnTomorrowAmountLabel;
    public UISprite ReturnTomorrowIconSprite;

    /// <summary>
    /// Seconds component seen on the last refresh, so Update does its work once per changed second
    /// rather than every frame.
    /// </summary>
    private int m_PreviousSecond;
    private int m_GlintSeconds;
    /// <summary>
    /// Counted in countdown ticks, so with 2 a glint starts on every second tick.
    /// </summary>
    private int m_SecondsUntilGlint = 2;

    /// <summary>
    /// Never assigned here, so it stays 0 and tab C slides to the centre between B at -120 and D at
    /// 120.
    /// </summary>
    private float TabCX;

    public GameObject ButtonParentObject;

    private bool AnimatingMenu;

    /// <summary>
    /// Stays null until UpdateLetters or UpdateTabs picks a target, and ShowGlint does nothing
    /// while it is null.
    /// </summary>
    private Transform m_TargetGlintTransform;

    public RewardTab TabA;
    public RewardTab TabB;
    public RewardTab TabC;
    public RewardTab TabD;
    public RewardTab TabE;

    private bool m_ShowingGlint;

    /// <summary>
    /// Resting x positions of the tabs, spaced 120 apart around the centre.
    /// </summary>
    private float TabAX = -240f;
    private float TabBX = -120f;
    private float TabDX = 120f;
    private float TabEX = 240f;
    
    void Start()
    {
        BackButton.onTouchUpInside += this.BackButtonOnClick;
        MoreGamesButton.onTouchUpInside += this.OnMoreGamesPressed;
        
        // Near-zero scale keeps the glint invisible until ShowGlint grows it.
        GlintSprite.transform.localScale = new Vector3(0.01f, 0.01f, 0.01f);
    }

    void OnMoreGamesPressed(System.Object sender, EventArgs e)
    {
        MenuWebBranding.OpenBox10Link();
    }

    void Update()
    {
        // Time left until the next local midnight, e.g. at 22:59:30 this is 1 h 0 min 30 s, shown
        // as "01:00:30".
        TimeSpan timeRemaining = DateTime.Today.AddDays(1) - DateTime.Now;

        // Only the seconds component is compared, which changes once per real second while the
        // menu runs.
        if ( timeRemaining.Seconds != m_PreviousSecond )
        {
            m_PreviousSecond = timeRemaining.Seconds;

            // Find out hours, minutes and seconds left
            string hours = (timeRemaining.Hours.ToString().Length == 1 ? "0" : "") + timeRemaining.Hours;
            string minutes = (timeRemaining.Minutes.ToString().Length == 1 ? "0" : "") + timeRemaining.Minutes;
            string seconds = (timeRemaining.Seconds.ToString().Length == 1 ? "0" : "") + timeRemaining.Seconds;

            // Update our time remaining on screen
            TimeRemainingLabel.text = "Time Remaining: " + hours + ":" + minutes + ":" + seconds;

            
            // The glint counter advances only inside this per-second branch, so
            // m_SecondsUntilGlint is measured in seconds.
            if( m_ShowingGlint )
            {
                ++m_GlintSeconds;

                if( m_GlintSeconds >= m_SecondsUntilGlint )
                {
                    m_GlintSeconds = 0;

                    StartCoroutine( ShowGlint() );
                }
            }
        }
    }

    public override void Show()
    {
        base.Show();

        // These two calls run before anything below reads the manager, so the labels and tabs
        // reflect its state after them.
        DailyTaskManager.Manager.CheckForWordReset();
        DailyTaskManager.Manager.UpdateTimer();

        // Rewards is indexed 0 to 4, one entry per tab; "N0" formats with group separators and no
        // decimals, e.g. 1500 becomes "1,500" in an English culture.
        TabA.TabCostLabel.text = DailyTaskManager.Rewards[0].ToString("N0");
        TabB.TabCostLabel.text = DailyTaskManager.Rewards[1].ToString("N0");
        TabC.TabCostLabel.text = DailyTaskManager.Rewards[2].ToString("N0");
        TabD.TabCostLabel.text = DailyTaskManager.Rewards[3].ToString("N0");
        TabE.TabCostLabel.text = DailyTaskManager.Rewards[4].ToString("N0");

        // UpdateLetters runs first, so if UpdateTabs marks a tab as today's incomplete tab, that
        // tab's icon replaces the return-tomorrow sprite as the glint target.
        UpdateLetters();
        UpdateTabs();

        StartCoroutine(AnimatedShow());

        m_ShowingGlint = true;

        PlayerData.ShowingNewDailyMissionTag = false;

        // Each show hides the more-games button and puts both buttons back at fixed local
        // positions.
        NGUITools.SetActive(MoreGamesButton.gameObject, false);
        MoreGamesButton.transform.localPosition = new Vector3(105f, 70f, 0f);
        BackButton.transform.localPosition = new Vector3(-229f, 70f, 0f);
    }

    public override void Hide()
    {
        // Stops new glints from being scheduled; a glint already spinning still finishes.
        m_ShowingGlint = false;

        base.Hide();
    }

    /// <summary>
    /// Moves every tab to the offscreen x and the buttons 240 units down, so each slide-in starts
    /// from the same place.
    /// </summary>
    void ResetAnimationTransforms()
    {
        ButtonParentObject.transform.localPosition = new Vector3(0, -240f, 0f);

        TabA.ParentObject.transform.localPosition = new Vector3(NMenuManager.TabXOffscreenOffset, 0, 0);
        TabB.ParentObject.transform.localPosition = new Vector3(NMenuManager.TabXOffscreenOffset, 0, 0);
        TabC.ParentObject.transform.localPosition = new Vector3(NMenuManager.TabXOffscreenOffset, 0, 0);
        TabD.ParentObject.transform.localPosition = new Vector3(NMenuManager.TabXOffscreenOffset, 0, 0);
        TabE.ParentObject.transform.localPosition = new Vector3(NMenuManager.TabXOffscreenOffset, 0, 0);
    }

    /// <summary>
    /// Tabs A to E start 0.04 s apart and the buttons start with E. The flag clears one tween time
    /// after the last start, about 0.16 s plus TWEEN_POSITION_TIME in total.
    /// </summary>
    IEnumerator AnimatedShow()
    {
        AnimatingMenu = true;

        ResetAnimationTransforms();

        AVUtility.TweenPositionEaseInOut(TabA.ParentObject, TWEEN_POSITION_TIME, new Vector3(TabAX, 0, 0));
        yield return new WaitForSeconds(0.04f);
        AVUtility.TweenPositionEaseInOut(TabB.ParentObject, TWEEN_POSITION_TIME, new Vector3(TabBX, 0, 0));
        yield return new WaitForSeconds(0.04f);
        AVUtility.TweenPositionEaseInOut(TabC.ParentObject, TWEEN_POSITION_TIME, new Vector3(TabCX, 0, 0));
        yield return new WaitForSeconds(0.04f);
        AVUtility.TweenPositionEaseInOut(TabD.ParentObject, TWEEN_POSITION_TIME, new Vector3(TabDX, 0, 0));
        yield return new WaitForSeconds(0.04f);
        AVUtility.TweenPositionEaseInOut(TabE.ParentObject, TWEEN_POSITION_TIME, new Vector3(TabEX, 0, 0));

        AVUtility.TweenPositionEaseInOut(ButtonParentObject, TWEEN_POSITION_TIME, new Vector3(0, 0, 0));
        
        yield return new WaitForSeconds(TWEEN_POSITION_TIME);

        AnimatingMenu = false;
    }

    /// <summary>
    /// Reverses the slide-in: the buttons leave first, then tabs E to A. finishAction runs before
    /// AnimatingMenu is cleared.
    /// </summary>
    IEnumerator AnimatedHide( Action finishAction )
    {
        AnimatingMenu = true;

        AVUtility.TweenPositionEaseInOut(ButtonParentObject, TWEEN_POSITION_TIME, new Vector3(0, -240f, 0));

        AVUtility.TweenPositionEaseInOut(TabE.ParentObject, TWEEN_POSITION_TIME, new Vector3(NMenuManager.TabXOffscreenOffset, 0, 0));
        yield return new WaitForSeconds(0.04f);
        AVUtility.TweenPositionEaseInOut(TabD.ParentObject, TWEEN_POSITION_TIME, new Vector3(NMenuManager.TabXOffscreenOffset, 0, 0));
        yield return new WaitForSeconds(0.04f);
        AVUtility.TweenPositionEaseInOut(TabC.ParentObject, TWEEN_POSITION_TIME, new Vector3(NMenuManager.TabXOffscreenOffset, 0, 0));
        yield return new WaitForSeconds(0.04f);
        AVUtility.TweenPositionEaseInOut(TabB.ParentObject, TWEEN_POSITION_TIME, new Vector3(NMenuManager.TabXOffscreenOffset, 0, 0));
        yield return new WaitForSeconds(0.04f);
        AVUtility.TweenPositionEaseInOut(TabA.ParentObject, TWEEN_POSITION_TIME, new Vector3(NMenuManager.TabXOffscreenOffset, 0, 0));

        yield return new WaitForSeconds(TWEEN_POSITION_TIME);

        finishAction();

        AnimatingMenu = false;
    }

    IEnumerator ShowGlint()
    {
        if( m_TargetGlintTransform == null ||
           GlintSprite == null )
        {
            yield break;
        }
        
        Vector3 glintScale = new Vector3( 29, 61, 1 );
        
        // Copies the target's world position, then adds a random local offset of up to ±20 on x
        // and y so glints do not land on the same spot.
        GlintSprite.transform.position = m_TargetGlintTransform.position;
        
        GlintSprite.transform.localPosition += new Vector3( UnityEngine.Random.Range( -RandomGlintOffset, RandomGlintOffset ), UnityEngine.Random.Range( -RandomGlintOffset, RandomGlintOffset ), 0f );
        
        GlintSprite.transform.localScale = new Vector3( 0.01f, 0.01f, 0.01f );
        GlintSprite.transform.localRotation = Quaternion.identity;
        
        // Grows the glint to 29 by 61 over half a second.
        TweenScale.Begin( GlintSprite.gameObject, 0.5f, glintScale );
        
        float rot = 0f;
        bool downScale = false;
        
        // Turns at 360 degrees per second, so one full turn takes about a second. At the half turn
        // a 0.5 s shrink starts, so the glint has faded by the end.
        while( rot < 360f )
        {
            rot += 360f * Time.deltaTime;
            
            if( rot >= 180f && !downScale )
            {
                downScale = true;
                TweenScale.Begin( GlintSprite.gameObject, 0.5f, new Vector3(0.01f, 0.01f, 0.01f) );
            }

            // Clamping makes the final frame land exactly on a full turn.
            if( rot > 360f )
            {
                rot = 360f;
            }
            
            GlintSprite.transform.localRotation = Quaternion.Euler( 0f, 0f, rot );
            
            yield return new WaitForEndOfFrame();
        }
    }

    /// <summary>
    /// Shows the word while one is available; otherwise shows the next reward to return for and
    /// aims the glint at its sprite.
    /// </summary>
    void UpdateLetters()
    {
        if( DailyTaskManager.Manager.WordAvailable )
        {
            LettersLabel.gameObject.SetActive(true);
            ReturnTomorrowParentObject.SetActive(false);
            
            ConstructWord();
        }
        else
        {
            LettersLabel.gameObject.SetActive(false);
            ReturnTomorrowParentObject.SetActive(true);

            // With RESET_STREAK_ON_COMPLETE, 5 or more completed days wrap to index 0 (the day 1
            // reward). Otherwise the index holds at 4, e.g. 5 completed days shows Rewards[4].
            int rewardIndex = DailyTaskManager.Manager.GetDaysCompleted();

            if( DailyTaskManager.RESET_STREAK_ON_COMPLETE )
            {
                if( rewardIndex >= 5 )
                {
                    rewardIndex = 0;
                }
            }
            else
            {
                if( rewardIndex >= 5 )
                {
                    rewardIndex = 4;
                }
            }

            ReturnTomorrowAmountLabel.text = DailyTaskManager.Rewards[rewardIndex].ToString("N0");
            // The icon sprite name is built from the 1-based day, e.g. index 0 gives "IAPcoins01".
            ReturnTomorrowIconSprite.spriteName = "IAPcoins0" + (rewardIndex+1);
            ReturnTomorrowIconSprite.MakePixelPerfect();
            
            m_TargetGlintTransform = ReturnTomorrowRewardSprite.transform;
        }
    }
    
    /// <summary>
    /// The tab for zero-based day n is complete when completedDays &gt; n and reads "TODAY" if
    /// streakIndex equals n. Tab A, when not complete, is always styled as today and made the glint
    /// target regardless of streakIndex. Example: completedDays 2 and streakIndex 2 give A and B as
    /// "DAY 1" and "DAY 2" complete, C as today and glint target, and D and E plain.
    /// </summary>
    void UpdateTabs()
    {
        int completedDays = DailyTaskManager.Manager.GetDaysCompleted();
        int streakIndex = DailyTaskManager.Manager.GetCurrentDayIntoStreak();

        if( completedDays > 0 )
        {
            TabA.SetAsComplete( (streakIndex == 0 ? "TODAY" : "DAY 1") );
        }
        else
        {
            TabA.SetAsTodayIncomplete();
            m_TargetGlintTransform = TabA.IconSprite.transform;
        }
        
        if( completedDays > 1 )
        {
            TabB.SetAsComplete( (streakIndex == 1 ? "TODAY" : "DAY 2") );
        }
        else
        {
            if( streakIndex == 1 )
            {
                TabB.SetAsTodayIncomplete();
                m_TargetGlintTransform = TabB.IconSprite.transform;
            }
            else
            {
                TabB.SetAsIncomplete("DAY 2");
            }
        }
        
        if( completedDays > 2 )
        {
            TabC.SetAsComplete( (streakIndex == 2 ? "TODAY" : "DAY 3") );
        }
        else
        {
            if( streakIndex == 2 )
            {
                TabC.SetAsTodayIncomplete();
                m_TargetGlintTransform = TabC.IconSprite.transform;
            }
            else
            {
                TabC.SetAsIncomplete("DAY 3");
            }
        }
        
        if( completedDays > 3 )
        {
            TabD.SetAsComplete( (streakIndex == 3 ? "TODAY" : "DAY 4") );
        }
        else
        {
            if( streakIndex == 3 )
            {
                TabD.SetAsTodayIncomplete();
                m_TargetGlintTransform = TabD.IconSprite.transform;
            }
            else
            {
                TabD.SetAsIncomplete("DAY 4");
            }
        }
        
        if( completedDays > 4 )
        {
            TabE.SetAsComplete( (streakIndex == 4 ? "TODAY" : "DAY 5") );
        }
        else
        {
            if( streakIndex == 4 )
            {
                TabE.SetAsTodayIncomplete();
                m_TargetGlintTransform = TabE.IconSprite.transform;
            }
            else
            {
                TabE.SetAsIncomplete("DAY 5");
            }
        }
    }

    /// <summary>
    /// Builds NGUI colour-tagged text in which each colour tag is emitted once, before the first
    /// letter of its run. Example: "WORD" with 2 letters collected gives "[FFBA00]WO[555555]RD";
    /// with none collected only the grey tag appears.
    /// </summary>
    void ConstructWord()
    {
        // Upper-cased so the shown letters match in case regardless of how the word is stored.
        string currentWord = DailyTaskManager.Manager.GetCurrentWord().ToUpper();

        string wordResult = "";

        bool doneCollected = false;
        bool doneRemaining = false;
        
        for( int i = 0; i < currentWord.Length; ++i )
        {
            if( i < DailyTaskManager.Manager.GetNumLettersCollected() )
            {
                if( !doneCollected )
                {
                    doneCollected = true;
                    wordResult += "[FFBA00]";
                }
            }
            else
            {
                if( !doneRemaining )
                {
                    doneRemaining = true;
                    wordResult += "[555555]";
                }
            }
            
            wordResult += currentWord[i];
        }
        
        LettersLabel.text = wordResult;
    }

    void BackButtonOnClick(System.Object sender, EventArgs e)
    {
        // Ignored while a slide runs, so a second press cannot start another hide and pop the menu
        // twice.
        if( AnimatingMenu )
        {
            return;
        }
        
        AudioManager.PlayMenuBack();

        // The menu is popped only after the slide-out finishes, through the finish action.
        StartCoroutine( AnimatedHide( delegate() { NMenuManager.Manager.PopMenu(); } ) );
    }

    public override void OnBackButtonPressed()
    {
        // Routes the platform back action through the same path as the on-screen button; the
        // handler ignores its arguments.
        BackButtonOnClick(null,null);
    }

    public override string ToString()
    {
        return string.Format ("Daily Task");
    }
}
