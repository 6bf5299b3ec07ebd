/*
 * Static shortcuts that forward initialization and event logging to the GoogleAnalytics singleton,
 * with opt_value defaulting to 0.
 */
using UnityEngine;

public class GA
{
    public static void Init()
    {
        GoogleAnalytics.Instance.OnStart();
    }
    public static void Event(string category, string action, string opt_label, long opt_value = 0)
    {
        GoogleAnalytics.Instance.LogEvent(category, action, opt_label, opt_value);
    }
}
