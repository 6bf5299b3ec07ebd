using UnityEngine.Advertisements;

// m_Keys: the Unity Ads game id, then the zone its videos play in.
public class UnityAdsVideoSlot : VideoInterstitialSlot
{
    public override bool IsReady
    {
        get { return Advertisement.IsReady(); }
    }

    protected override void ShowVideo()
    {
        ShowOptions options = new ShowOptions();
        options.resultCallback = OnShowResult;
        Advertisement.Show(m_Keys[1], options);
    }

    private void OnShowResult(ShowResult result)
    {
        if (result == ShowResult.Finished)
        {
            GiveReward();
        }
    }
}
