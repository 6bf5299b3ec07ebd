// Stands in for UnityEngine.Behaviour: a component that can be enabled and disabled.
namespace UnityEngine
{
    public class Behaviour : Component
    {
        internal bool m_Enabled = true;

        public bool enabled
        {
            get { return m_Enabled; }
            set
            {
                if (m_Enabled == value)
                {
                    return;
                }
                m_Enabled = value;
                if (this is MonoBehaviour behaviour && behaviour.m_Awoken && !m_Destroyed && m_GameObject.activeInHierarchy)
                {
                    Messages.Call(behaviour, value ? "OnEnable" : "OnDisable");
                }
            }
        }
    }
}
