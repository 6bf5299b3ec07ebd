/*
 * Runs an action once per interval of Time.time seconds while the owner calls Update every frame;
 * ForceUpdate runs it at once and restarts the wait.
 */
using UnityEngine;
using System;

public class PeriodicUpdater
{
    private Action m_Action;
    private float m_Interval;
    private float m_LastUpdateTime;

    public PeriodicUpdater(Action action, float interval)
    {
        m_Action = action;
        m_Interval = interval;
        // The first run comes one interval after construction, not immediately.
        m_LastUpdateTime = Time.time;
    }

    public void Update()
    {
        if (Time.time - m_LastUpdateTime >= m_Interval)
        {
            ForceUpdate();
        }
    }

    public void ForceUpdate()
    {
        m_LastUpdateTime = Time.time;
        m_Action();
    }
}
