// Stands in for the Android plugin's app utilities.
using UnityEngine;

namespace AVAndroidInterface
{
    public static class AppUtility
    {
        // No other app is installed on this stand-in device, so the answer is always false.
        public static bool CheckIfAppInstalled(string packageName)
        {
            Debug.Log("AppUtility.CheckIfAppInstalled(" + packageName + ") = false");
            return false;
        }
    }
}
