/*
 * Keeps the video slots made through CreateVideoSlot and calls UpdateSlot on each one every frame,
 * which lets a slot waiting to auto-show play once it is ready. Instance creates the manager's
 * GameObject on first use.
 */
using UnityEngine;
using System.Collections.Generic;

public class VideoInterstitialManager : MonoBehaviour
{
    private static VideoInterstitialManager m_Instance;

    private List<VideoInterstitialSlot> m_Slots = new List<VideoInterstitialSlot>();

    public static VideoInterstitialManager Instance
    {
        get
        {
            if (m_Instance == null)
            {
                m_Instance = new GameObject("VideoInterstitialManager").AddComponent<VideoInterstitialManager>();
            }
            return m_Instance;
        }
    }

    public T CreateVideoSlot<T>(string name, string[] keys, bool autoShow) where T : VideoInterstitialSlot, new()
    {
        // Slots are plain objects, not components, so only this Update drives them.
        T slot = new T();
        slot.Init(keys, autoShow);
        m_Slots.Add(slot);
        return slot;
    }

    void Update()
    {
        foreach (VideoInterstitialSlot slot in m_Slots)
        {
            slot.UpdateSlot();
        }
    }
}
