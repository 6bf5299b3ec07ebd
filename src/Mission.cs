/*
 * Accumulates per-type mission progress in PlayerPrefs under MissionProgress plus the enum name,
 * saved immediately.
 */
using UnityEngine;

public static class Mission
{
    public static void AddProgressToMissions(MissionType type, int amount)
    {
        string key = "MissionProgress" + type;
        PlayerPrefs.SetInt(key, PlayerPrefs.GetInt(key, 0) + amount);
        PlayerPrefs.Save();
    }
}
