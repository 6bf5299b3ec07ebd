// Stands in for UnityEngine.WaitForSeconds: a coroutine waits until Time.time has advanced by the seconds.
namespace UnityEngine
{
    public sealed class WaitForSeconds
    {
        internal readonly float m_Seconds;

        public WaitForSeconds(float seconds)
        {
            m_Seconds = seconds;
        }
    }
}
