using System;
using System.Globalization;
using UnityEngine;

/// <summary>
/// the daily word: collect its letters in a run to complete the day; five days in a row make a streak.
/// a plain class (no scene object needed); its state lives in PlayerPrefs, dates as yyyy-MM-dd strings
/// </summary>
public class DailyTaskManager
{
    public static readonly DailyTaskManager Manager = new DailyTaskManager();

    public static int[] Rewards = { 100, 200, 300, 400, 500 };

    public const bool RESET_STREAK_ON_COMPLETE = true;

    // The day's word: WORDS[day number since 1 Jan 0001 % WORDS.Length].
    private static readonly string[] WORDS = { "gran", "zombie", "bash", "run", "jump", "slide", "coins" };

    private const string WORD_DATE_KEY = "DailyTaskWordDate";
    private const string LAST_COMPLETED_KEY = "DailyTaskLastCompleted";
    private const string LETTERS_KEY = "DailyTaskLetters";
    private const string DAYS_COMPLETED_KEY = "DailyTaskDaysCompleted";

    private DailyTaskManager()
    {
    }

    public void CheckForWordReset()
    {
        string today = DateString(DateTime.Today);
        if (PlayerPrefs.GetString(WORD_DATE_KEY, string.Empty) == today)
        {
            return;
        }

        PlayerPrefs.SetString(WORD_DATE_KEY, today);
        PlayerPrefs.SetInt(LETTERS_KEY, 0);

        bool missedDay = PlayerPrefs.GetString(LAST_COMPLETED_KEY, string.Empty) != DateString(DateTime.Today.AddDays(-1));
        bool streakDone = RESET_STREAK_ON_COMPLETE && GetDaysCompleted() >= Rewards.Length;
        if (missedDay || streakDone)
        {
            PlayerPrefs.SetInt(DAYS_COMPLETED_KEY, 0);
        }

        PlayerData.ShowingNewDailyMissionTag = true;
        PlayerPrefs.Save();
    }

    // MenuDailyTask's Update counts down to the next word itself.
    public void UpdateTimer()
    {
    }

    public bool WordAvailable
    {
        get { return GetNumLettersCollected() < GetCurrentWord().Length; }
    }

    public int GetDaysCompleted()
    {
        return PlayerPrefs.GetInt(DAYS_COMPLETED_KEY, 0);
    }

    public int GetCurrentDayIntoStreak()
    {
        return WordAvailable ? GetDaysCompleted() : GetDaysCompleted() - 1;
    }

    public string GetCurrentWord()
    {
        return WORDS[(int)(DateTime.Today - DateTime.MinValue).TotalDays % WORDS.Length];
    }

    public int GetNumLettersCollected()
    {
        return PlayerPrefs.GetInt(LETTERS_KEY, 0);
    }

    static string DateString(DateTime date)
    {
        return date.ToString("yyyy-MM-dd", CultureInfo.InvariantCulture);
    }
}
