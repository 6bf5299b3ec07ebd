// Stands in for the Android plugin's Twitter bridge. Login succeeds at once and is remembered; a
// tweet or a follow is only requested here: its answer comes later as "UserSentTweet" or
// "UserHasBeenFollowed" on "AVTwitterObject", as the device sends it (the host sends it here).
using UnityEngine;

namespace AVAndroidInterface
{
    public static class Twitter
    {
        private static bool s_LoggedIn;

        public static void Login()
        {
            Debug.Log("Twitter.Login()");
            s_LoggedIn = true;
        }

        public static bool IsLoggedIn()
        {
            Debug.Log("Twitter.IsLoggedIn() = " + s_LoggedIn);
            return s_LoggedIn;
        }

        public static void PostMessage(string msg, string url, string[] hashtags)
        {
            Debug.Log("Twitter.PostMessage(" + msg + ", " + url + ", " + string.Join(" ", hashtags ?? new string[0]) + ")");
        }

        public static void FollowUser(string user)
        {
            Debug.Log("Twitter.FollowUser(" + user + ")");
        }
    }
}
