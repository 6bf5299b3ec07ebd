// Stands in for the Android plugin's app utilities.
using System;
using UnityEngine;

namespace AVAndroidInterface
{
    public static class AppUtility
    {
        // The installed apps are those that the environment variable INSTALLED_APPS names, split by commas.
        public static bool CheckIfAppInstalled(string packageName)
        {
            bool installed = Array.IndexOf((Environment.GetEnvironmentVariable("INSTALLED_APPS") ?? "").Split(','), packageName) >= 0;
            Debug.Log("AppUtility.CheckIfAppInstalled(" + packageName + ") = " + (installed ? "true" : "false"));
            return installed;
        }
    }
}
