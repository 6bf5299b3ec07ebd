/*
 * Android analytics back end: events go straight to the native bridge, and each page view is sent
 * as the current screen name.
 */
using UnityEngine;
using AVAndroidInterface;

public class GoogleAnalyticsAndroid : GoogleAnalytics
{
    public override void OnStart()
    {
    }

    public override void LogEvent(string category, string action, string opt_label, long opt_value)
    {
        AVAndroidInterface.GoogleAnalytics.SendEvent(category, action, opt_label, opt_value);
    }

    public override void LogPageView(string page)
    {
        AVAndroidInterface.GoogleAnalytics.SendCurrentScreenName(page);
    }

}
