/// <summary>
/// Abstract analytics back end exposed through a lazily created singleton. The getter always builds
/// the Android implementation, so the Windows and iOS subclasses are never chosen here.
/// </summary>
public abstract class GoogleAnalytics
{
    private static GoogleAnalytics m_Instance;
    public abstract void OnStart();
    public abstract void LogEvent(string category, string action, string opt_label, long opt_value);
    public abstract void LogPageView(string page);

    public static GoogleAnalytics Instance
    {
        get
        {
            if(m_Instance == null)
            {
                m_Instance = new GoogleAnalyticsAndroid();
            }
            return m_Instance; 
        }
    }
}
