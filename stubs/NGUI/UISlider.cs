// Stands in for NGUI's UISlider: a value from 0 to 1; a change of value is sent as functionName
// (the value as its argument) to eventReceiver.
using UnityEngine;

public class UISlider : MonoBehaviour
{
    public GameObject eventReceiver;
    public string functionName;

    private float m_Value = 1f;

    public float sliderValue
    {
        get { return m_Value; }
        set
        {
            float clamped = Mathf.Clamp01(value);
            if (m_Value != clamped)
            {
                m_Value = clamped;
                if (eventReceiver != null && !string.IsNullOrEmpty(functionName))
                {
                    eventReceiver.SendMessage(functionName, m_Value);
                }
            }
        }
    }
}
