/// <summary>
/// Creates a single instance on the first read of Instance and keeps it. That instance forwards
/// interstitial show requests and auto-show cancel requests to the Android interface's
/// Interstitials, passing each flag through unchanged.
/// </summary>
public class AVInterstitialManager
{
    private static AVInterstitialManager m_Instance;

    public static AVInterstitialManager Instance
    {
        get
        {
            if (m_Instance == null)
            {
                m_Instance = new AVInterstitialManager();
            }
            return m_Instance;
        }
    }

    public void ShowInterstitial(bool autoShow)
    {
        AVAndroidInterface.Interstitials.ShowInterstitial(autoShow);
    }

    public void CancelAutoShowInterstitial(bool cancel)
    {
        AVAndroidInterface.Interstitials.CancelAutoShowInterstitial(cancel);
    }
}
