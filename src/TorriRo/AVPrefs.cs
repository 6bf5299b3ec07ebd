/*
 * Wraps Unity's PlayerPrefs and adds DateTime values, stored as their tick count in a string; Save
 * and Commit both flush PlayerPrefs to disk.
 */
using UnityEngine;
using System;

namespace TorriRo
{
    public static class AVPrefs
    {
        public static string GetString(string key, string defaultValue)
        {
            return PlayerPrefs.GetString(key, defaultValue);
        }

        public static void SetString(string key, string value)
        {
            PlayerPrefs.SetString(key, value);
        }

        public static DateTime GetDateTime(string key, DateTime defaultValue)
        {
            string ticks = PlayerPrefs.GetString(key, string.Empty);
            if (ticks == string.Empty)
            {
                return defaultValue;
            }
            // Throws FormatException if the key holds a string that is not a number.
            return new DateTime(long.Parse(ticks));
        }

        public static void SetDateTime(string key, DateTime value)
        {
            // Only Ticks is kept, so a Utc or Local value reads back with Kind Unspecified.
            PlayerPrefs.SetString(key, value.Ticks.ToString());
        }

        public static void Save()
        {
            PlayerPrefs.Save();
        }

        public static void Commit()
        {
            PlayerPrefs.Save();
        }
    }
}
