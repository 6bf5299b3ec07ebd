/*
 * Base for a video advert slot: subclasses report readiness and play the video, and call
 * GiveReward to raise OnGivenReward. A pending request from Show is kept in m_ShowWhenReady,
 * consumed by UpdateSlot or dropped by CancelAutoShow.
 */
using System;

public abstract class VideoInterstitialSlot
{
    public event Action OnGivenReward;

    protected string[] m_Keys;

    private bool m_AutoShow;
    private bool m_ShowWhenReady;

    public abstract bool IsReady { get; }

    public void Init(string[] keys, bool autoShow)
    {
        m_Keys = keys;
        m_AutoShow = autoShow;
    }

    // Shows now when ready; an auto-show slot otherwise shows as soon as its video is ready.
    public void Show()
    {
        if (IsReady)
        {
            ShowVideo();
        }
        else
        {
            // Without autoShow, a request made while no video is ready is simply dropped.
            m_ShowWhenReady = m_AutoShow;
        }
    }

    public void CancelAutoShow()
    {
        m_ShowWhenReady = false;
    }

    public void UpdateSlot()
    {
        if (m_ShowWhenReady && IsReady)
        {
            m_ShowWhenReady = false;
            ShowVideo();
        }
    }

    protected abstract void ShowVideo();

    protected void GiveReward()
    {
        if (OnGivenReward != null)
        {
            OnGivenReward();
        }
    }
}
