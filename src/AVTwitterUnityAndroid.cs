/*
 * Android side of the social calls. Login and login state pass straight through. Posting and
 * following first store the caller's completion handler in the base class's field, then start the
 * request and return true at once, before any answer arrives.
 */
using AVAndroidInterface;
using System;

public class AVTwitterUnityAndroid : AVTwitterUnity
{
    public override void Login()
    {
        Twitter.Login();
    }

    public override bool IsLoggedIn()
    {
        return Twitter.IsLoggedIn();
    }

    public override bool PostMessage(string msg, string url, string[] hashtags, Action completionHandler)
    {
        TwitterTweetCompletion = completionHandler;
        Twitter.PostMessage(msg, url, hashtags);
        return true;
    }

    public override bool FollowUser(string user, Action<string> completionHandler)
    {
        TwitterFollowCompletion = completionHandler;
        Twitter.FollowUser(user);
        return true;
    }
}
