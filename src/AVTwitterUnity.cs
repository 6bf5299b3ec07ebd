/*
 * Abstract Twitter access through a lazily created singleton, always the Android subclass, on an
 * object named AVTwitterObject. Subclasses store completion delegates in the protected fields. The
 * private callbacks invoke a stored delegate once and then clear it, so a repeated reply does
 * nothing.
 */
using AVAndroidInterface;
using System;
using UnityEngine;

public abstract class AVTwitterUnity : MonoBehaviour
{

    public abstract void Login();
    public abstract bool IsLoggedIn();

    protected Action<string> TwitterFollowCompletion;
    protected Action TwitterTweetCompletion;

    public abstract bool PostMessage( string msg, string url, string[] hashtags, Action completionHandler );
    /// <summary>
    /// The overload without a handler passes null, so nothing is called on completion.
    /// </summary>
    public virtual bool PostMessage( string msg, string url, string[] hashtags )
    {
        return PostMessage(msg, url, hashtags, null);
    }

    public abstract bool FollowUser( string user, Action<string> completionHandler );

    private static AVTwitterUnity m_Instance;

    protected AVTwitterUnity()
    {
    }

    //
    // Get the singleton in app
    public static AVTwitterUnity Instance
    {
        get
        {
            if (m_Instance == null)
            {
                m_Instance = new GameObject().AddComponent<AVTwitterUnityAndroid>();
                // The name is set after AddComponent, so it applies only once the component
                // already exists.
                m_Instance.gameObject.name = "AVTwitterObject";
            }
            return m_Instance;
        }
    }

    #region Callbacks

    private void UserHasBeenFollowed( string username )
    {
        if ( TwitterFollowCompletion != null ) 
        {
            TwitterFollowCompletion( username );
            // Cleared after invoking, so each stored handler runs at most once.
            TwitterFollowCompletion = null;
        }
    }

    /// <summary>
    /// The argument is ignored; only the stored completion is invoked.
    /// </summary>
    private void UserSentTweet( string unused )
    {
        if (TwitterTweetCompletion != null)
        {
            TwitterTweetCompletion();
            TwitterTweetCompletion = null;
        }
    }

    #endregion
}
