// Stands in for NGUI's UITweener: the base of the tweens. While enabled it moves from `from` to `to`
// (or back, when played in reverse) over `duration` seconds of Time.deltaTime, eased by `method`;
// at the end it disables itself. As in NGUI, a tween plays as soon as it is enabled, and one added
// to an object starts enabled.
using System;
using UnityEngine;

public abstract class UITweener : MonoBehaviour
{
    public enum Method
    {
        Linear,
        EaseOut,
        EaseInOut,
    }

    public Method method = Method.Linear;
    public float duration = 1f;
    public AnimationCurve animationCurve;

    private float m_Factor;
    private bool m_Forward = true;

    private void Update()
    {
        float step = duration > 0f ? Time.deltaTime / duration : 1f;
        m_Factor += m_Forward ? step : -step;
        bool finished = m_Forward ? m_Factor >= 1f : m_Factor <= 0f;
        m_Factor = Mathf.Clamp01(m_Factor);
        Sample(m_Factor);
        if (finished)
        {
            enabled = false;
        }
    }

    // Back to the start of the current direction, with the start value applied.
    public void Reset()
    {
        m_Factor = m_Forward ? 0f : 1f;
        Sample(m_Factor);
    }

    public void Play(bool forward)
    {
        m_Forward = forward;
        enabled = true;
    }

    private void Sample(float factor)
    {
        float value = factor;
        switch (method)
        {
            case Method.EaseOut:
                value = MathF.Sin(0.5f * MathF.PI * factor);
                break;
            case Method.EaseInOut:
                value = factor - MathF.Sin(2f * MathF.PI * factor) / (2f * MathF.PI);
                break;
        }
        OnUpdate(value);
    }

    // Gets or adds the tween on go and starts it over, forward, for duration seconds; the caller then
    // sets from and to.
    protected static T Begin<T>(GameObject go, float duration) where T : UITweener
    {
        T tween = go.GetComponent<T>();
        if (tween == null)
        {
            tween = go.AddComponent<T>();
        }
        UITweener tweener = tween;
        tweener.m_Factor = 0f;
        tweener.m_Forward = true;
        tweener.duration = duration;
        tweener.enabled = true;
        return tween;
    }

    // Applies the value at factor (0 = from, 1 = to).
    protected abstract void OnUpdate(float factor);
}
