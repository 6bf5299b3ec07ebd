/*
 * iOS analytics back end whose overrides accept calls and discard them, so logging there has no
 * effect.
 */
using UnityEngine;

public class GoogleAnalyticsiOS : GoogleAnalytics
{
    public override void OnStart()
    {
    }

    public override void LogEvent(string category, string action, string opt_label, long opt_value)
    {
    }

    public override void LogPageView(string page)
    {
    }
}
