// Stands in for UnityEngine.Coroutine: a running routine of a MonoBehaviour, which another coroutine
// can yield to wait for its end.
using System;
using System.Collections;

namespace UnityEngine
{
    public sealed class Coroutine
    {
        internal readonly MonoBehaviour m_Owner;
        private readonly IEnumerator m_Routine;
        internal bool m_Done;
        private int m_YieldFrame;
        private float m_ResumeTime;
        internal bool m_AtEndOfFrame;
        private Coroutine m_WaitingOn;
        private Coroutine m_Waiter;

        internal Coroutine(MonoBehaviour owner, IEnumerator routine)
        {
            m_Owner = owner;
            m_Routine = routine;
        }

        // Due in the frame's coroutine step: yielded in an earlier frame and its wait is over.
        internal bool IsDue
        {
            get
            {
                return !m_Done && !m_AtEndOfFrame && m_WaitingOn == null && PlayerLoop.s_Frame > m_YieldFrame
                    && Time.time >= m_ResumeTime;
            }
        }

        // Runs the routine to its next yield and notes what it waits for.
        internal void Advance()
        {
            m_AtEndOfFrame = false;
            m_WaitingOn = null;
            m_ResumeTime = float.MinValue;
            try
            {
                if (!m_Routine.MoveNext())
                {
                    Finish();
                    return;
                }
            }
            catch (Exception e)
            {
                // As in the player, the exception is logged and ends this coroutine.
                Debug.LogError(e.GetType().Name + ": " + e.Message);
                Stop();
                return;
            }
            m_YieldFrame = PlayerLoop.s_Frame;
            object current = m_Routine.Current;
            if (current is WaitForSeconds wait)
            {
                m_ResumeTime = Time.time + wait.m_Seconds;
            }
            else if (current is WaitForEndOfFrame)
            {
                m_AtEndOfFrame = true;
            }
            else if (current is Coroutine inner && !inner.m_Done)
            {
                m_WaitingOn = inner;
                inner.m_Waiter = this;
            }
        }

        internal void Stop()
        {
            m_Done = true;
            PlayerLoop.s_Coroutines.Remove(this);
        }

        // A coroutine waiting for this one resumes as soon as this one ends.
        private void Finish()
        {
            Stop();
            if (m_Waiter != null && !m_Waiter.m_Done && m_Waiter.m_WaitingOn == this)
            {
                m_Waiter.Advance();
            }
        }
    }
}
