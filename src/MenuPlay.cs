/*
 * Drives the in-run heads-up display: score, coins, multiplier bar, resurrection count, distance
 * milestones, the zombie-bash counter, a sliding notification banner, distance-triggered tutorial
 * prompts and the boost/resurrection buttons. Show resets the panels and picks which consumable
 * buttons appear, and Update refreshes the score, counters and panel positions every frame from
 * GameData. Timed effects run as coroutines on this behaviour. They coordinate through the
 * tweening and m_DistanceShown flags, and LoadTutorialSprites stops every running coroutine, so
 * Show must re-clear those flags afterwards. Application pause and resume either reopen the pause
 * menu or end the run once a time limit has passed.
 */
using UnityEngine;
using System.Collections;
using System;
using System.Collections.Generic;

public class MenuPlay : IMenu
{
    private const float MULTIPLIER_HEIGHT_DAMPING = 3f;
    /// <summary>
    /// Scales GameData.MultiplierHeight into the fill sprite's Y scale; a height of 0.5 gives a bar
    /// 177.5 units tall.
    /// </summary>
    private const float MULTIPLIER_HEIGHT_SCALE = 355f;
    /// <summary>
    /// Duration in seconds of every slide-in and slide-out of the notification, distance and zombie
    /// panels.
    /// </summary>
    private const float POSITION_TWEEN_TIME = 0.5f;
    private const float ACHIEVEMENT_HOLD_TIME = 3f;
    private const bool ALLOWING_NIL_FACEBOOK_SCORES = false;

    // ------------------------------------

    public Texture2D emptyFacebookPic;

    // ------------------------------------

    public GameObject ScorePanelObject;
    public UISprite ScorePanelBack;
    public UILabel ScoreLabel;

    // ------------------------------------

    public GameObject CoinPanelSprite;
    public UILabel CoinLabel;

    // ------------------------------------

    public GameObject ResurrectionPanelSprite;
    public UISprite ResurrectionPanelBack;
    public UILabel ResurrectionLabel;

    // ------------------------------------

    public GameObject MultiplierBarObject;
    public UISprite MultiplierBarFill;
    public UISprite MultiplierBarGlow;
    public UILabel MultiplierBarLabel;

    // ------------------------------------

    public ButtonEventHandler PauseButton;
    public ButtonEventHandler BoostButton;
    public ButtonEventHandler SuperBoostButton;
    public ButtonEventHandler SuperResurrectionButton; 

    // ------------------------------------

    public GameObject AchievementPanelObject;
    public UISprite AchievementIcon;
    public UILabel AchievementTitleLabel;
    public UILabel AchievementSubTitleLabel;
    public UILabel LettersLabel;

    // ------------------------------------

    public GameObject DistancePanelObject;
    public UILabel DistancePanelLabel;

    // ------------------------------------

    public GameObject PunkPanelObject;
    public UILabel PunkPanelLabel;
    public UILabel CollectPanelLabel;
    public UILabel ResumeLabel;
    public UILabel ResumeCountdownLabel;

    public UILabel FacebookFriendScore;
    public UITexture FacebookFriendProfileTexture;

    public GameObject FacebookFriendParent;

    // ------------------------------------

    private bool m_DistanceShown = false;
    /// <summary>
    /// Updated only in Update, from whether the player's current cell is a ChavBash cell, and read
    /// there to decide when to slide the panel and when to refresh its count.
    /// </summary>
    private bool m_ChavPanelShowing = false; //if the bottom right panel is onscreen and visible to the player;
    /// <summary>
    /// Last zombie count written to the label, stored as GameData.ChavsHit minus one; set to -1
    /// whenever the player is outside a ChavBash cell.
    /// </summary>
    private int ChavsBashed = 0;

    // ------------------------------------

    private GamePlayer m_PlayerObject;

    private bool Showing = false;

    public GameObject ResumeCountdownParent;
    public GameObject CollectableParentContainer;
    
    // ------------------

    public class TutorialInstruction
    {

    }

    // ------------------

    private bool tweening = false;

    public enum NotificationType
    {
        Achievement,
        Mission,
        DailyTaskLetter,
        DailyTaskComplete,
    }

    // ------------------------------------

    //The tutorial sprites used are as follows:
    //Primary = Top Text
    //Secondary = Tutorial Sprites (Lean lift pointers, small door frame sphere)
    //Tertiary = Bottom Text
    //4 = In-screen tutorial sprites
    public UISprite PrimaryTutorialSprite;
    public UISprite SecondaryTutorialSprite;
    public UISprite TertiaryTutorialSprite;
    public UISprite TutorialSprite4;

    public UILabel PrimaryTutorialLable;

    public UISprite TutorialSprite5; //Arrow #1
    public UISprite TutorialSprite6; //Arrow #2

    public UILabel LeanLeftLabel;
    public UILabel LeanRightLabel;

    // ------------------------------------

    private bool hasBeatAll = true;

    /// <summary>
    /// Background time allowed, in minutes, before a resumed run is ended; 0.1 allows 6 seconds.
    /// </summary>
    public double resetTimeInMin = 0.1;
    /// <summary>
    /// Epoch-seconds deadline written when the app is paused; -1 means no deadline is armed.
    /// </summary>
    private double pauseTime = -1;

    // ------------------

    private void Start()
    {
        // Each button handler is attached once, and all of them guard against tutorial or game
        // state themselves.
        PauseButton.onTouchUpInside += PauseButtonOnClick;
        BoostButton.onTouchUpInside += BoostButtonOnClick;
        SuperBoostButton.onTouchUpInside += SuperBoostButtonOnClick;
        SuperResurrectionButton.onTouchUpInside += SuperResurrectionButtonOnClick;

        m_PlayerObject = FindObjectOfType(typeof(GamePlayer)) as GamePlayer;

        NGUITools.SetActive(PauseButton.gameObject, true);

        // The collectable preview is built once, when the menu starts, and is not rebuilt on later
        // Show calls.
        InitCollectableItem();
    }

    /// <summary>
    /// Resuming after the deadline ends the current run; resuming before it opens the pause menu
    /// instead.
    /// </summary>
    private void OnApplicationPause(bool pauseStatus)
    {
        DateTime UNIX_EPOCH = new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc);
        double secondsSince1970 = (DateTime.UtcNow - UNIX_EPOCH).TotalSeconds;

        if (pauseStatus) //Starting pause
        {
            // Stores the deadline rather than the pause moment: pausing at t=1000 with 0.1 minutes
            // stores 1006.
            pauseTime = secondsSince1970 + resetTimeInMin * 60;
        }

        else //Ending pause
        {
            // Resuming at 1007 passes the check and ends the run, while resuming at 1004 falls to
            // the else branch and shows the pause menu.
            if (pauseTime > 0 && secondsSince1970 > pauseTime)
            {
                GamePlayer GP = FindObjectOfType(typeof(GamePlayer)) as GamePlayer;
                if (GP != null && GameData.GameState == GameState.Playing)
                {
                    // The menu is popped before the player is killed and the end-game flow starts,
                    // and this only happens when a run is actually in the Playing state.
                    NMenuManager.Manager.PopMenu();
                    GP.KillPlayer(true);
                    NMenuManager.Manager.EndGame();
                }
                pauseTime = -1;
            }

            else
            {
                // PauseButtonOnClick opens the pause menu only while a live player is in the
                // Playing state outside a cutscene, so this does nothing on other screens.
                PauseButtonOnClick(null, null);
            }
        }
    }

    private void SuperResurrectionButtonOnClick(object sender, EventArgs e)
    {
        // Something may trigger the button even when disabled, so check it externally:
        if (GameData.IsInTutorial)
        {
            return;
        }

        // The resurrection button is hidden after one use, so it cannot be pressed twice during
        // the same display.
        m_PlayerObject.ActivateSuperResurrection();
        NGUITools.SetActive(SuperResurrectionButton.gameObject, false);
    }

    private void SuperBoostButtonOnClick(object sender, EventArgs e)
    {
        // Something may trigger the button even when disabled, so check it externally:
        if (GameData.IsInTutorial)
        {
            return;
        }

        // Each press counts as one Boost mission step, whether or not a stored boost is consumed.
        Mission.AddProgressToMissions(MissionType.Boost, 1);

        // A permanent super boost means using it costs nothing; otherwise one is taken from the
        // run's stock.
        if (PlayerData.PermaSuperBoost == 0)
        {
            GameData.SuperBoostQuantity--;
        }

        GameData.IsSuperBoosting = true;
        m_PlayerObject.SetPlayerAsPowered();
        // Both boost buttons are hidden after either is used, whichever one was pressed.
        NGUITools.SetActive(BoostButton.gameObject, false);
        NGUITools.SetActive(SuperBoostButton.gameObject, false);
    }

    private void BoostButtonOnClick(object sender, EventArgs e)
    {
        // Something may trigger the button even when disabled, so check it externally:
        if (GameData.IsInTutorial)
        {
            return;
        }

        Mission.AddProgressToMissions(MissionType.Boost, 1);

        // With PermaBoost set, the stock is left unchanged, matching the super boost handler.
        if (PlayerData.PermaBoost == 0)
        {
            GameData.BoostQuantity--;
        }

        GameData.IsBoosting = true;
        m_PlayerObject.SetPlayerAsPowered();
        NGUITools.SetActive(BoostButton.gameObject, false);
        NGUITools.SetActive(SuperBoostButton.gameObject, false);
    }

    private void PauseButtonOnClick(object sender, EventArgs e)
    {
        // Every condition must hold; a dead player, a cutscene or any non-Playing state makes the
        // press do nothing.
        if (m_PlayerObject != null && !m_PlayerObject.IsDead && GameData.GameState == GameState.Playing && !GameData.IsCameraInCutscene)
        {
            NMenuManager.Manager.DisplayPauseMenu();
        }
    }

    /// <summary>
    /// The platform back button acts exactly like the on-screen pause button.
    /// </summary>
    public override void OnBackButtonPressed()
    {
        PauseButtonOnClick(null, null);
    }

    /// <summary>
    /// Coroutine run when leaving the pause menu: it shows a 3-2-1 countdown and only then sets the
    /// game state back to Playing.
    /// </summary>
    public System.Collections.IEnumerator WaitForPauseResume()
    {
        // The consumable buttons stay hidden during the countdown and are decided again at the
        // end.
        NGUITools.SetActive(BoostButton.gameObject, false);
        NGUITools.SetActive(SuperBoostButton.gameObject, false);
        NGUITools.SetActive(SuperResurrectionButton.gameObject, false);
        NGUITools.SetActive(ResumeLabel.gameObject, true);
        NGUITools.SetActive(ResumeCountdownLabel.gameObject, true);

        // In the tutorial the countdown is raised to y=200, which keeps it well above where it
        // sits in a normal run.
        if (GameData.IsInTutorial)
        {
            ResumeCountdownParent.transform.localPosition = new Vector3(0f, 200, 0f);
        }
        else
        {
            ResumeCountdownParent.transform.localPosition = new Vector3(0f, 40, 0f);
        }

        ResumeCountdownLabel.text = "3";
        // Each digit starts at five times its size and fully transparent, then shrinks to normal
        // size and fades in over 0.6 s, with one second per digit.
        ResumeCountdownLabel.transform.parent.localScale = new Vector3(5f, 5f, 5f);
        ResumeCountdownLabel.alpha = 0f;
        AVUtility.TweenScaleEaseInOut(ResumeCountdownLabel.transform.parent.gameObject, 0.6f, Vector3.one);
        TweenAlpha.Begin(ResumeCountdownLabel.gameObject, 0.6f, 1f);
        yield return new WaitForSeconds(1f);

        ResumeCountdownLabel.text = "2";
        ResumeCountdownLabel.transform.parent.localScale = new Vector3(5f, 5f, 5f);
        ResumeCountdownLabel.alpha = 0f;
        AVUtility.TweenScaleEaseInOut(ResumeCountdownLabel.transform.parent.gameObject, 0.6f, Vector3.one);
        TweenAlpha.Begin(ResumeCountdownLabel.gameObject, 0.6f, 1f);
        yield return new WaitForSeconds(1f);

        ResumeCountdownLabel.text = "1";
        ResumeCountdownLabel.transform.parent.localScale = new Vector3(5f, 5f, 5f);
        ResumeCountdownLabel.alpha = 0f;
        AVUtility.TweenScaleEaseInOut(ResumeCountdownLabel.transform.parent.gameObject, 0.6f, Vector3.one);
        TweenAlpha.Begin(ResumeCountdownLabel.gameObject, 0.6f, 1f);
        yield return new WaitForSeconds(1f);

        ResumeLabel.gameObject.SetActive(false);
        ResumeCountdownLabel.gameObject.SetActive(false);

        // Same 20 m cutoff as Show: the boost buttons are offered only near the start of a run.
        if (GameData.DistanceThisRun >= 20)
        {
            ShowPause();
        }
        else
        {
            ShowPowerups();
        }

        GameData.GameState = GameState.Playing;
    }

    /// <summary>
    /// Called each time the HUD opens; it resets panels and state before deciding which buttons to
    /// show.
    /// </summary>
    public override void Show()
    {
        base.Show();
        // The advert is hidden whenever gameplay HUD is displayed.
        AVAdwhirlManager.Instance.HideAdvert();
        Showing = true;

        UpdateCoinDisplay();
        // LoadTutorialSprites stops all coroutines on this behaviour, so it runs before the
        // multiplier glow coroutine is started and before the flags below are cleared.
        LoadTutorialSprites();
        UpdateMultiplierDisplay();
        // Snaps the bar to its current height with no tween, so no stale animation plays on entry.
        UpdateMultiplierBar(false);
        UpdateResurrectionDisplay();
        ChavsBashed = 0;

        // y=42 is the banner's hidden position; StartNotificationTween slides it to y=-42 to show
        // it.
        AchievementPanelObject.transform.localPosition = new Vector3(0f, 42f, 0f);

        // Cleared here because a banner coroutine stopped by LoadTutorialSprites may have left the
        // flag set.
        tweening = false;
        TweenPosition.Begin(AchievementPanelObject, POSITION_TWEEN_TIME, new Vector3(0f, 42f, 0f));
        // x=-100 is the distance panel's hidden position and x=100 its shown one.
        TweenPosition.Begin(DistancePanelObject, POSITION_TWEEN_TIME, new Vector3(-100f, -270f, 0f));
        m_DistanceShown = false;

        // In any state other than Playing the buttons keep whatever visibility they had.
        if (GameData.GameState == GameState.Playing)
        {
            if (GameData.DistanceThisRun >= 20)
            {
                ShowPause();
            }
            else
            {
                ShowPowerups();
            }
        }

        CalculateNextFriend();

        NGUITools.SetActive(ResumeLabel.gameObject, false);
        NGUITools.SetActive(ResumeCountdownLabel.gameObject, false);
    }

    public void CalculateNextFriend()
    {
        
    }
    
    public override void Hide()
    {
        base.Hide();
        Showing = false;
    }

    /// <summary>
    /// Despite the name, this only hides the three consumable buttons; it does not pause anything.
    /// </summary>
    private void ShowPause()
    {
        NGUITools.SetActive(BoostButton.gameObject, false);
        NGUITools.SetActive(SuperBoostButton.gameObject, false);
        NGUITools.SetActive(SuperResurrectionButton.gameObject, false);
    }

    /// <summary>
    /// Each button appears if the player owns at least one of that item or has it permanently; in
    /// the tutorial all three stay hidden.
    /// </summary>
    private void ShowPowerups()
    {
        if (!GameData.IsInTutorial)
        {
            if (PlayerData.Boost > 0 || PlayerData.PermaBoost == 1)
            {
                NGUITools.SetActive(BoostButton.gameObject, true);
            }
            else
            {
                NGUITools.SetActive(BoostButton.gameObject, false);
            }

            if (PlayerData.SuperBoost > 0 || PlayerData.PermaSuperBoost == 1)
            {
                NGUITools.SetActive(SuperBoostButton.gameObject, true);
            }
            else
            {
                NGUITools.SetActive(SuperBoostButton.gameObject, false);
            }

            if (PlayerData.SuperResurrection > 0 || PlayerData.PermaResurrection == 1)
            {
                NGUITools.SetActive(SuperResurrectionButton.gameObject, true);
            }
            else
            {
                NGUITools.SetActive(SuperResurrectionButton.gameObject, false);
            }
        }

        else
        {
            NGUITools.SetActive(BoostButton.gameObject, false);
            NGUITools.SetActive(SuperBoostButton.gameObject, false);
            NGUITools.SetActive(SuperResurrectionButton.gameObject, false);
        }
    }

    public void HideStartingConsumables()
    {
        NGUITools.SetActive(BoostButton.gameObject, false);
        NGUITools.SetActive(SuperBoostButton.gameObject, false);
        NGUITools.SetActive(SuperResurrectionButton.gameObject, false);
    }

    public void UpdateCoinDisplay()
    {
        // N0 adds group separators, so 12345 coins shows as "12,345" in an invariant-style
        // culture.
        CoinLabel.text = GameData.CoinsCollectedOnRun.ToString("N0");
        Bounds bounds = NGUIMath.CalculateRelativeWidgetBounds(CoinPanelSprite.transform, CoinLabel.transform);
        // The panel sits further left as the label widens: a 40-unit-wide label puts it at x=80,
        // keeping the right edge in place.
        CoinPanelSprite.transform.localPosition = new Vector3(120 - bounds.size.x, -105, 0);

        // Coin pickups change the multiplier progress, so the bar is re-tweened on every coin
        // update.
        UpdateMultiplierBar();
    }

    public void UpdateMultiplierDisplay()
    {
        MultiplierBarLabel.text = GameData.GetCurrentInGameMultiplier().ToString("N0") + "x";
        StartCoroutine(FadeInMultiplierGlow());

        UpdateMultiplierBar();
    }

    /// <summary>
    /// Fades the glow in over 0.5 s, keeps it until 3.5 s after the start, then fades it out over
    /// 0.5 s.
    /// </summary>
    private IEnumerator FadeInMultiplierGlow()
    {
        // Starts from zero alpha so the tween visibly fades in.
        MultiplierBarGlow.color = new Color(255f, 255f, 255f, 0f);
        TweenColor.Begin(MultiplierBarGlow.gameObject, 0.5f, Color.white);
        yield return new WaitForSeconds(3.5f);
        TweenColor.Begin(MultiplierBarGlow.gameObject, 0.5f, new Color(255f, 255f, 255f, 0f));
    }

    public void UpdateMultiplierBar()
    {
        UpdateMultiplierBar(true);
    }

    /// <summary>
    /// The fill's X scale is fixed at 13; only its Y scale follows the multiplier progress.
    /// </summary>
    public void UpdateMultiplierBar(bool animated)
    {
        float height = MULTIPLIER_HEIGHT_SCALE * GameData.MultiplierHeight;

        // A zero or negative height is replaced by 0.01 so the fill's scale always stays positive.
        if (height <= 0)
        {
            height = 0.01f;
        }

        if (animated)
        {
            // The animated form eases toward the new height over 0.3 s instead of jumping.
            TweenScale ts = TweenScale.Begin(MultiplierBarFill.gameObject, 0.3f, new Vector3(13f, height, 1f));
            ts.method = UITweener.Method.EaseOut;
        }

        else
        {
            MultiplierBarFill.transform.localScale = new Vector3(13f, height, 1f);
        }
    }

    public void UpdateResurrectionDisplay()
    {
        // The panel is shown only while at least one resurrection remains, and it is repositioned
        // each time the count text changes.
        if (GameData.ResurrectionQuantity > 0)
        {
            if (!ResurrectionPanelSprite.activeSelf)
            {
                NGUITools.SetActive(ResurrectionPanelSprite, true);
            }

            ResurrectionLabel.text = GameData.ResurrectionQuantity.ToString("N0");
            Bounds bounds = NGUIMath.CalculateRelativeWidgetBounds(ResurrectionPanelSprite.transform, ResurrectionLabel.transform);
            // Same right-edge alignment as the coin panel, on the row at y=-175.
            ResurrectionPanelSprite.transform.localPosition = new Vector3(120 - bounds.size.x, -175, 0);
        }
        else
        {
            NGUITools.SetActive(ResurrectionPanelSprite, false);
        }
    }

    /// <summary>
    /// The icon name only selects the banner type: empty means a completed daily task with no icon,
    /// "achievement-icon2" an achievement, and anything else a mission.
    /// </summary>
    public void DisplayNotification(string title, string message, string iconName)
    {
        if (iconName == string.Empty)
        {
            StartCoroutine(StartNotificationTween(title, message, NotificationType.DailyTaskComplete));
            return;
        }

        if (iconName == "achievement-icon2") //Achievements
        {
            StartCoroutine(StartNotificationTween(title, message, NotificationType.Achievement));
            return;
        }

        StartCoroutine(StartNotificationTween(title, message, NotificationType.Mission));
    }

    /// <summary>
    /// Shows the current daily-task word with its collected letters highlighted; no title or
    /// message is used.
    /// </summary>
    public void DisplayLetterNotification()
    {
        StartCoroutine(StartNotificationTween(string.Empty, string.Empty, NotificationType.DailyTaskLetter));
    }

    /// <summary>
    /// Waits for any earlier banner to finish before running, checking every frame, so overlapping
    /// calls are shown one after another.
    /// </summary>
    private IEnumerator StartNotificationTween(string title, string message, NotificationType type)
    {
        while (tweening)
        {
            // If the menu panel is deactivated while waiting, this banner is dropped rather than
            // shown later.
            if (!this.Panel.activeSelf)
            {
                yield break;
            }
            yield return new WaitForEndOfFrame();
        }

        if (!Panel.activeSelf)
        {
            tweening = false;
            yield break;
        }

        // Claims the banner; the flag is released only after the slide-out has finished.
        tweening = true;

        if (type == NotificationType.DailyTaskLetter)
        {
            //If letter; 
            string currentWord = DailyTaskManager.Manager.GetCurrentWord().ToUpper();
            string displayedWordString = string.Empty;

            bool hitYellow = false;
            bool hitGrey = false;
            // Letters before the collected count are yellow, the rest grey, and each colour tag is
            // written once at its first letter. For "ZOMBIE" with 2 collected this gives
            // "[FFBA00]ZO[888888]MBIE".
            for (int i = 0; i < currentWord.Length; i++)
            {
                // The collected count is read again on every loop pass and compared with the
                // letter's index.
                if (i < DailyTaskManager.Manager.GetNumLettersCollected())
                {
                    if (!hitYellow)
                    {
                        hitYellow = true;
                        displayedWordString += "[FFBA00]";
                    }
                    displayedWordString += currentWord[i];
                }
                
                else
                {
                    if (!hitGrey)
                    {
                        hitGrey = true;
                        displayedWordString += "[888888]";
                    }
                    displayedWordString += currentWord[i];
                }
            }

            LettersLabel.text = displayedWordString;

            NGUITools.SetActive(LettersLabel.gameObject, true);
            NGUITools.SetActive(AchievementIcon.gameObject, false);
            NGUITools.SetActive(AchievementTitleLabel.gameObject, false);
            NGUITools.SetActive(AchievementSubTitleLabel.gameObject, false);
        }

        else
        {
            // Missions and achievements get an icon picked from the type; a completed daily task
            // shows text only.
            if (type != NotificationType.DailyTaskComplete)
            {
                NGUITools.SetActive(AchievementIcon.gameObject, true);

                string iconName;
                if (type == NotificationType.Mission)
                {
                    iconName = "mission-icon";
                }
                else //Achievement
                {
                    iconName = "achievement-icon2";
                }

                AchievementIcon.spriteName = iconName;
                // Resizes the sprite to the native size of the newly chosen image.
                AchievementIcon.MakePixelPerfect();
            }

            else
            {
                NGUITools.SetActive(AchievementIcon.gameObject, false);
            }

            NGUITools.SetActive(AchievementTitleLabel.gameObject, true);
            NGUITools.SetActive(AchievementSubTitleLabel.gameObject, true);
            NGUITools.SetActive(LettersLabel.gameObject, false);

            AchievementTitleLabel.text = title;
            AchievementSubTitleLabel.text = message;
        }

        // Slides the banner down into view over 0.5 s; waiting 3.5 s in total leaves it fully
        // visible for about 3 s.
        TweenPosition posTween = TweenPosition.Begin(AchievementPanelObject, POSITION_TWEEN_TIME, new Vector3(0f, -42f, 0f));
        posTween.method = UITweener.Method.EaseInOut;
        yield return new WaitForSeconds(3.5f);

        posTween = TweenPosition.Begin(AchievementPanelObject, POSITION_TWEEN_TIME, new Vector3(0f, 42f, 0f));
        posTween.method = UITweener.Method.EaseInOut;
        // Waits out the slide back up before releasing the flag, so the next banner never starts
        // mid-slide.
        yield return new WaitForSeconds(POSITION_TWEEN_TIME);

        tweening = false;
    }

    /// <summary>
    /// Shows a distance milestone for about 4 s; the flag it sets stops Update from starting it
    /// again on every frame of the same 250 m mark.
    /// </summary>
    private IEnumerator ShowDistanceASync(int distance)
    {
        m_DistanceShown = true;

        DistancePanelLabel.text = distance.ToString("N0") + "m";
        TweenPosition posTween = TweenPosition.Begin(DistancePanelObject, POSITION_TWEEN_TIME, new Vector3(100f, -270f, 0f));

        yield return new WaitForSeconds(3.5f);

        posTween = TweenPosition.Begin(DistancePanelObject, POSITION_TWEEN_TIME, new Vector3(-100f, -270f, 0f));
        posTween.method = UITweener.Method.EaseInOut;

        yield return new WaitForSeconds(POSITION_TWEEN_TIME);

        m_DistanceShown = false;
    }

    /// <summary>
    /// Hides every tutorial element, stops all coroutines on this behaviour, and in the tutorial
    /// schedules each prompt as a coroutine that waits for its own distance.
    /// </summary>
    private void LoadTutorialSprites()
    {
        NGUITools.SetActive(PrimaryTutorialSprite.gameObject, false);
        NGUITools.SetActive(SecondaryTutorialSprite.gameObject, false);
        NGUITools.SetActive(TertiaryTutorialSprite.gameObject, false);
        NGUITools.SetActive(TutorialSprite4.gameObject, false);
        NGUITools.SetActive(TutorialSprite5.gameObject, false);
        NGUITools.SetActive(TutorialSprite6.gameObject, false);
        NGUITools.SetActive(LeanLeftLabel.gameObject, false);
        NGUITools.SetActive(LeanRightLabel.gameObject, false);
        NGUITools.SetActive(PrimaryTutorialLable.gameObject, false);
        // This also stops any pending banner, distance or glow coroutine, which is why Show clears
        // their flags and starts the glow only after this call.
        StopAllCoroutines();
        if (GameData.IsInTutorial)
        {
            Vector3 posUp = new Vector3(0, -150, 0);
            Vector3 posDown = new Vector3(0, 150, 0);
            Vector3 posLeft = new Vector3(-150, 0, 0);
            Vector3 posRight = new Vector3(150, 0, 0);

            // Resets tweeners left on the arrow sprite from an earlier run so new arrows start
            // from a clean state.
            foreach (UITweener t in PrimaryTutorialSprite.GetComponentsInChildren<UITweener>())
            {
                t.Reset();
                t.StopAllCoroutines();
            }

            //Tutorial - Bash Zombies
            StartCoroutine(ShowTutorialText(PrimaryTutorialLable, "Tilt device to bash zombies", new Vector3(0, 100, 0), TutorialData.DISTANCE_BASH_PUNKS, 2.5f));
            StartCoroutine(ShowTutorialImage(SecondaryTutorialSprite, "device", new Vector3(0, -50, 0), TutorialData.DISTANCE_BASH_PUNKS, 2.5f, 15.48f));
            StartCoroutine(ShowTutorialImage(TutorialSprite4, "curve-arrow01", new Vector3(-90, -50, 0), TutorialData.DISTANCE_BASH_PUNKS, 2.5f));
            StartCoroutine(ShowTutorialImage(TutorialSprite5, "curve-arrow02", new Vector3(90, -50, 0), TutorialData.DISTANCE_BASH_PUNKS, 2.5f));

            //Tutorial - Jumping
            StartCoroutine(ShowTutorialText(PrimaryTutorialLable, "swipe up to jump", new Vector3(0, -70, 0), TutorialData.DISTANCE_JUMPING, 3f));
            StartCoroutine(ShowTutorialImage(SecondaryTutorialSprite, "arrow-up", new Vector3(0, 70, 0), TutorialData.DISTANCE_JUMPING, 3f));
            // Three arrows fire 50 m apart, and each slides from y=-150 to y=150 along the
            // posUp-to-posDown path.
            StartCoroutine(ShowArrow(PrimaryTutorialSprite, "arrow-up", 225, posUp, posDown));
            StartCoroutine(ShowArrow(PrimaryTutorialSprite, "arrow-up", 275, posUp, posDown));
            StartCoroutine(ShowArrow(PrimaryTutorialSprite, "arrow-up", 325, posUp, posDown));

            //Tutorial - Sliding
            StartCoroutine(ShowTutorialText(PrimaryTutorialLable, "swipe down to slide", new Vector3(0, 70, 0), TutorialData.DISTANCE_SLIDING, 3f));
            StartCoroutine(ShowTutorialImage(SecondaryTutorialSprite, "arrow-down", new Vector3(0, -70, 0), TutorialData.DISTANCE_SLIDING, 3f));
            // Sliding arrows run the opposite way, from y=150 down to y=-150.
            StartCoroutine(ShowArrow(PrimaryTutorialSprite, "arrow-down", 400, posDown, posUp));
            StartCoroutine(ShowArrow(PrimaryTutorialSprite, "arrow-down", 450, posDown, posUp));
            StartCoroutine(ShowArrow(PrimaryTutorialSprite, "arrow-down", 500, posDown, posUp));

            //Tutorial - Turning
            StartCoroutine(ShowTutorialText(PrimaryTutorialLable, "Swipe Left and right to turn corners", new Vector3(0, 70, 0), TutorialData.DISTANCE_TURNING, 3f));
            StartCoroutine(ShowTutorialImage(SecondaryTutorialSprite, "arrow-down", new Vector3(-130, -50, 0), TutorialData.DISTANCE_TURNING, 3f, 270f));
            StartCoroutine(ShowTutorialImage(TertiaryTutorialSprite, "arrow-up", new Vector3(130, -50, 0), TutorialData.DISTANCE_TURNING, 3f, 270f));
            // Turning arrows are rotated 270 degrees and slide sideways, changing direction each
            // time.
            StartCoroutine(ShowArrow(PrimaryTutorialSprite, "arrow-down", 600, posRight, posLeft, 270f));
            StartCoroutine(ShowArrow(PrimaryTutorialSprite, "arrow-up", 650, posLeft, posRight, 270f));
            StartCoroutine(ShowArrow(PrimaryTutorialSprite, "arrow-down", 700, posRight, posLeft, 270f));

            //Tutorial - Tilt Steering
            StartCoroutine(ShowTutorialText(PrimaryTutorialLable, "Tilt device to avoid the narrow streets", new Vector3(0, 100, 0), TutorialData.DISTANCE_TILTING, 3f));
            StartCoroutine(ShowTutorialImage(SecondaryTutorialSprite, "device", new Vector3(0, -50, 0), TutorialData.DISTANCE_TILTING, 2.5f, 15.48f));
            StartCoroutine(ShowTutorialImage(TutorialSprite4, "curve-arrow01", new Vector3(-90, -50, 0), TutorialData.DISTANCE_TILTING, 2.5f));
            StartCoroutine(ShowTutorialImage(TutorialSprite5, "curve-arrow02", new Vector3(90, -50, 0), TutorialData.DISTANCE_TILTING, 2.5f));

            //Tutorial - Multiplier + Coins
            StartCoroutine(ShowTutorialText(PrimaryTutorialLable, "Collect coins to increase your score multiplier", new Vector3(0, -50, 0), TutorialData.DISTANCE_SCORE_MULTIPLIER, 4f));
            StartCoroutine(ShowTutorialImage(SecondaryTutorialSprite, "arrow-left", new Vector3(-120, 110, 0), TutorialData.DISTANCE_SCORE_MULTIPLIER, 4f));
        }
    }

    private IEnumerator ShowTutorialTextWithSprite()
    {
        yield break;
    }

    /// <summary>
    /// This overload and the next only fill in defaults, a rotation of 0 and no key labels, for the
    /// full version.
    /// </summary>
    private IEnumerator ShowTutorialText(UILabel targetText, string content, Vector3 pos, int distance, float time)
    {
        yield return StartCoroutine(ShowTutorialText(targetText, content, pos, distance, time, 0f));
    }

    private IEnumerator ShowTutorialText(UILabel targetText, string content, Vector3 pos, int distance, float time, float rotation)
    {
        yield return StartCoroutine(ShowTutorialText(targetText, content, pos, distance, time, rotation, false));
    }

    /// <summary>
    /// Waits, polling every frame, until the run reaches the given distance, then skips the prompt
    /// if the player is already more than 25 m past it. Otherwise the label fades in over 0.5 s,
    /// stays for the given time and fades out over 0.5 s.
    /// </summary>
    private IEnumerator ShowTutorialText(UILabel targetText, string content, Vector3 pos, int distance, float time, float rotation, bool showKeys)
    {
        // Wait until player is at the distance to start, only wait 25m though - just in case player gets stuck
        while (GameData.DistanceThisRun < distance)
        {
            yield return new WaitForEndOfFrame();
        }
        // With distance 300, a reading of 320 still shows the prompt but 326 skips it.
        if (GameData.DistanceThisRun > distance + 25)
        {
            yield break;
        }

        NGUITools.SetActive(targetText.gameObject, true);
        targetText.text = content;
        targetText.MakePixelPerfect();
        targetText.transform.localPosition = pos;
        targetText.transform.localRotation = Quaternion.Euler(0, 0, rotation);

        // Optionally shows "A" and "D" labels 77 units left and right of centre, 40 units below
        // the prompt, fading in with it.
        if (showKeys)
        {
            LeanLeftLabel.gameObject.SetActive(true);
            LeanRightLabel.gameObject.SetActive(true);

            LeanLeftLabel.transform.localPosition = new Vector3(-77, pos.y - 40, 0);
            LeanRightLabel.transform.localPosition = new Vector3(77, pos.y - 40, 0);

            LeanLeftLabel.text = "A";
            LeanRightLabel.text = "D";

            LeanLeftLabel.alpha = 0;
            LeanRightLabel.alpha = 0;

            TweenAlpha.Begin(LeanLeftLabel.gameObject, 0.5f, 1f);
            TweenAlpha.Begin(LeanRightLabel.gameObject, 0.5f, 1f);
        }

        targetText.color = new Color(255f, 255f, 255f, 0f);
        TweenColor.Begin(targetText.gameObject, 0.5f, Color.white);

        yield return new WaitForSeconds(time);
        // A destroyed Unity object compares equal to null, so this stops the coroutine if the
        // label was destroyed during the wait.
        if (targetText == null)
        {
            yield break;
        }
        TweenColor.Begin(targetText.gameObject, 0.5f, new Color(255f, 255f, 255f, 0f));

        if (showKeys)
        {
            TweenAlpha.Begin(LeanLeftLabel.gameObject, 0.5f, 0f);
            TweenAlpha.Begin(LeanRightLabel.gameObject, 0.5f, 0f);
        }
    }

    private IEnumerator ShowTutorialImage(UISprite spriteTarget, string imageName, Vector3 pos, int distance, float time)
    {
        yield return StartCoroutine(ShowTutorialImage(spriteTarget, imageName, pos, distance, time, 0f));
    }

    private IEnumerator ShowTutorialImage(UISprite spriteTarget, string imageName, Vector3 pos, int distance, float time, float rotation)
    {
        yield return StartCoroutine(ShowTutorialImage(spriteTarget, imageName, pos, distance, time, rotation, false));
    }

    /// <summary>
    /// Same schedule as the text version (distance wait, 25 m skip window, 0.5 s fades and the
    /// given hold time), applied to a sprite.
    /// </summary>
    private IEnumerator ShowTutorialImage(UISprite spriteTarget, string imageName, Vector3 pos, int distance, float time, float rotation, bool showKeys)
    {
        //Wait until the player is at the distance to start
        //Only wait 25m, just in case the players stuck!
        while (GameData.DistanceThisRun < distance)
        {
            yield return new WaitForEndOfFrame();
        }
        if (GameData.DistanceThisRun > distance + 25)
        {
            yield break;
        }

        NGUITools.SetActive(spriteTarget.gameObject, true);
        spriteTarget.spriteName = imageName;
        // The size is reset for each new image, since one sprite is reused for several different
        // images.
        spriteTarget.MakePixelPerfect();
        spriteTarget.transform.localPosition = pos;
        spriteTarget.transform.localRotation = Quaternion.Euler(0, 0, rotation);

        if (showKeys)
        {
            LeanLeftLabel.gameObject.SetActive(true);
            LeanRightLabel.gameObject.SetActive(true);

            LeanLeftLabel.transform.localPosition = new Vector3(-77, pos.y - 40, 0);
            LeanRightLabel.transform.localPosition = new Vector3(77, pos.y - 40, 0);

            LeanLeftLabel.text = "A";
            LeanRightLabel.text = "D";

            LeanLeftLabel.alpha = 0;
            LeanRightLabel.alpha = 0;

            TweenAlpha.Begin(LeanLeftLabel.gameObject, 0.5f, 1f);
            TweenAlpha.Begin(LeanRightLabel.gameObject, 0.5f, 1f);
        }

        spriteTarget.color = new Color(255f, 255f, 255f, 0f);
        TweenColor.Begin(spriteTarget.gameObject, 0.5f, Color.white);

        yield return new WaitForSeconds(time);
        if (spriteTarget == null)
        {
            yield break;
        }
        TweenColor.Begin(spriteTarget.gameObject, 0.5f, new Color(255f, 255f, 255f, 0f));

        if (showKeys)
        {
            TweenAlpha.Begin(LeanLeftLabel.gameObject, 0.5f, 0f);
            TweenAlpha.Begin(LeanRightLabel.gameObject, 0.5f, 0f);
        }
    }

    private IEnumerator ShowArrow(UISprite sprite, string spriteName, int distance, Vector3 vecFrom, Vector3 vecTo)
    {
        yield return StartCoroutine(ShowArrow(sprite, spriteName, distance, vecFrom, vecTo, 0f));
    }

    /// <summary>
    /// Waits for the distance as the prompts do, then fades the arrow in over 0.25 s while it
    /// slides from vecFrom to vecTo over 1 s, and starts fading it out after 0.5 s so it fades
    /// while still moving.
    /// </summary>
    private IEnumerator ShowArrow(UISprite sprite, string spriteName, int distance, Vector3 vecFrom, Vector3 vecTo, float rotation)
    {
        while (GameData.DistanceThisRun < distance)
        {
            yield return new WaitForEndOfFrame();
        }
        if (GameData.DistanceThisRun > distance + 25)
        {
            yield break;
        }

        NGUITools.SetActive(sprite.gameObject, true);
        sprite.spriteName = spriteName;
        sprite.MakePixelPerfect();
        sprite.transform.localPosition = vecFrom;
        sprite.color = new Color(255f, 255f, 255f, 0f);
        sprite.transform.localRotation = Quaternion.Euler(0, 0, rotation);

        TweenColor.Begin(sprite.gameObject, 0.25f, Color.white);
        // Several ShowArrow calls share PrimaryTutorialSprite, so each new arrow replaces the
        // previous one's position tween.
        TweenPosition pos = TweenPosition.Begin(sprite.gameObject, 1f, vecTo);
        pos.method = UITweener.Method.EaseInOut;

        yield return new WaitForSeconds(0.5f);
        if (sprite == null)
        {
            yield break;
        }
        TweenColor.Begin(sprite.gameObject, 0.5f, new Color(255f, 255f, 255f, 0f));
    }

    /// <summary>
    /// Refreshes the HUD every frame from GameData: score, distance milestones, the zombie panel,
    /// resurrection dimming, and auto-pause while a dialog is open.
    /// </summary>
    private void Update()
    {
        CollectPanelLabel.text = NMenuManager.Manager.GetCollectablesMenu().GetAmountString();
        string scoreString = GameData.ScoreThisRun.ToString("N0");

        // The panel is measured again only when the text length changes: going from 999 to "1,000"
        // grows it from 3 to 5 characters, while 1,000 to 1,001 needs no new layout.
        if (ScoreLabel.text.Length != scoreString.Length)
        {
            ScoreLabel.text = scoreString;
            Bounds bounds = NGUIMath.CalculateRelativeWidgetBounds(ScorePanelObject.transform, ScoreLabel.transform);
            // The back sprite is pushed left by 80% of the label's width so it keeps covering the
            // number as it grows.
            ScorePanelBack.transform.localPosition = new Vector3(-bounds.size.x * 0.8f, 0f, 0f);
        }
        else
        {
            ScoreLabel.text = scoreString;
        }

        // Fires at every exact multiple of 250 m, but not at 0.
        if (m_DistanceShown == false && GameData.DistanceThisRun % 250 == 0 && GameData.DistanceThisRun != 0)
        {
            StartCoroutine(ShowDistanceASync(GameData.DistanceThisRun));
        }

        // The panel shows ChavsHit minus one, and the label is rewritten and pulsed only when that
        // value changes while the panel is visible.
        if (m_ChavPanelShowing && ChavsBashed != (GameData.ChavsHit - 1))
        {
            ChavsBashed = GameData.ChavsHit-1;
            PunkPanelLabel.text = "Zombies Bashed:" + Environment.NewLine + ChavsBashed.ToString("N0");

            // Push first
            PunkPanelLabel.transform.localScale = new Vector3(39f, 39f, 1f);
            TweenScale ts = TweenScale.Begin(PunkPanelLabel.gameObject, 0.2f, new Vector3(29f, 29f, 1f));
            ts.method = UITweener.Method.EaseOut;
        }

        // The counter panel slides in at x=100 while the player is in a ChavBash cell and back out
        // to x=-100 when they leave it.
        if (GameData.PlayerCurrentCell != null && GameData.PlayerCurrentCell.CellType == enCellType.ChavBash)
        {
            if (!m_ChavPanelShowing)
            {
                m_ChavPanelShowing = true;
                TweenPosition posTween = TweenPosition.Begin(PunkPanelObject, POSITION_TWEEN_TIME, new Vector3(100f, -360f, 0f));
                posTween.method = UITweener.Method.EaseInOut;
            }
        }

        else
        {
            // Leaving the cell resets the cached count to -1, so the next visit writes the label
            // again as soon as ChavsHit-1 differs from that.
            ChavsBashed = -1;
            if (m_ChavPanelShowing)
            {
                m_ChavPanelShowing = false;
                TweenPosition posTween = TweenPosition.Begin(PunkPanelObject, POSITION_TWEEN_TIME, new Vector3(-100f, -360f, 0f));
                posTween.method = UITweener.Method.EaseInOut;
            }
        }

        // The resurrection counter is drawn at half opacity while a resurrection is active or
        // cooling down.
        if (GameData.ResurrectionCooldownLeft > 0f || GameData.ResurrectionTimeLeft > 0f)
        {
            ResurrectionPanelBack.alpha = 0.5f;
            ResurrectionLabel.alpha = 0.5f;
        }
        else
        {
            ResurrectionPanelBack.alpha = 1.0f;
            ResurrectionLabel.alpha = 1.0f;
        }

        // Requests a pause every frame a message box is open; PauseButtonOnClick only acts while
        // the run is in the Playing state.
        if (AVMsgBox.IsShowingDialog())
        {
            PauseButtonOnClick(this, null);
        }
    }

    public override string ToString()
    {
        return "Play";
    }

    /// <summary>
    /// Builds the collectable character preview under CollectableParentContainer, with its local
    /// transform reset to the container's origin.
    /// </summary>
    private void InitCollectableItem()
    {
        csGranRun runManager = FindObjectOfType<csGranRun>();

        GameObject g = Instantiate(runManager.PickupPrefabs.CollectablesCharacterPrefab);
        g.transform.parent = CollectableParentContainer.transform;
        g.layer = CollectableParentContainer.layer;
        g.transform.localPosition = Vector3.zero;
        g.transform.localRotation = Quaternion.identity;
        g.transform.localScale = Vector3.one;
        // Iterating a Transform visits only its direct children, so deeper descendants keep the
        // layer they were created with.
        foreach (Transform t in g.transform)
        {
            t.gameObject.layer = CollectableParentContainer.layer;
        }
    }
}
