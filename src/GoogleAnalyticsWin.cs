/*
 * Windows analytics back end that forwards events and page views to the Windows plugin.
 */
using TorriRo.WindowsPlugin;
using UnityEngine;

public class GoogleAnalyticsWin : GoogleAnalytics
{
    public override void OnStart()
    {
    }

    public override void LogEvent(string category, string action, string opt_label, long opt_value)
    {
		// The long is cast to int unchecked, so values beyond int range wrap; for example,
		// 2147483648 becomes -2147483648.
		AVGoogleAnalytics.LogEvent(category, action, opt_label, (int)opt_value);
    }

    public override void LogPageView(string page)
    {
		AVGoogleAnalytics.LogPageView(page);
    }

}
