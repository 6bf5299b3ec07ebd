// Stands in for the Unity player's frame loop: the host steps frames (Start, Update, coroutines,
// LateUpdate, OnGUI, end of frame), sends application pause and resets the scene. It also keeps the
// scene's objects and running coroutines.
using System.Collections.Generic;

namespace UnityEngine
{
    public static class PlayerLoop
    {
        internal static readonly List<GameObject> s_Objects = new List<GameObject>();
        internal static readonly List<Coroutine> s_Coroutines = new List<Coroutine>();
        internal static int s_Frame;

        public static IEnumerable<GameObject> RootObjects
        {
            get
            {
                List<GameObject> roots = new List<GameObject>();
                foreach (GameObject go in s_Objects)
                {
                    if (go.transform.m_Parent == null)
                    {
                        roots.Add(go);
                    }
                }
                return roots;
            }
        }

        public static void Step(float deltaTime)
        {
            s_Frame++;
            Time.time += deltaTime;
            Time.deltaTime = deltaTime;
            RunStarts();
            // Unity also sends FixedUpdate on its fixed timestep before Update. This stub never
            // sends FixedUpdate.
            CallStarted("Update");
            foreach (Coroutine coroutine in s_Coroutines.ToArray())
            {
                if (coroutine.IsDue)
                {
                    coroutine.Advance();
                }
            }
            CallStarted("LateUpdate");
            // Unity calls OnGUI at least twice a frame, for the Layout and Repaint events. Here
            // each started script gets it once a frame.
            CallStarted("OnGUI");
            foreach (Coroutine coroutine in s_Coroutines.ToArray())
            {
                if (!coroutine.m_Done && coroutine.m_AtEndOfFrame)
                {
                    coroutine.Advance();
                }
            }
            Input.EndFrame();
        }

        public static void SendApplicationPause(bool paused)
        {
            foreach (MonoBehaviour behaviour in Behaviours())
            {
                if (IsRunning(behaviour))
                {
                    Messages.Send(behaviour, "OnApplicationPause", paused, true);
                }
            }
        }

        public static void Reset()
        {
            foreach (GameObject root in RootObjects)
            {
                Object.DestroyImmediate(root);
            }
            s_Objects.Clear();
            s_Coroutines.Clear();
            s_Frame = 0;
            Resources.Clear();
            Time.time = 0f;
            Time.deltaTime = 0f;
            Input.EndFrame();
            PlayerPrefs.Load();
        }

        // Start once, before the first Update, for every enabled script on an active object; a Start
        // that creates objects gets theirs started in the same pass.
        private static void RunStarts()
        {
            bool started = true;
            while (started)
            {
                started = false;
                foreach (MonoBehaviour behaviour in Behaviours())
                {
                    if (!behaviour.m_Started && behaviour.m_Awoken && IsRunning(behaviour))
                    {
                        behaviour.m_Started = true;
                        started = true;
                        Messages.Call(behaviour, "Start");
                    }
                }
            }
        }

        private static void CallStarted(string message)
        {
            foreach (MonoBehaviour behaviour in Behaviours())
            {
                if (behaviour.m_Started && IsRunning(behaviour))
                {
                    Messages.Call(behaviour, message);
                }
            }
        }

        private static bool IsRunning(MonoBehaviour behaviour)
        {
            return !behaviour.m_Destroyed && behaviour.m_Enabled && behaviour.gameObject.activeInHierarchy;
        }

        private static List<MonoBehaviour> Behaviours()
        {
            List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
            foreach (GameObject go in s_Objects)
            {
                foreach (Component component in go.Components)
                {
                    if (component is MonoBehaviour behaviour)
                    {
                        behaviours.Add(behaviour);
                    }
                }
            }
            return behaviours;
        }

        // Awake the first time its object is active, then OnEnable when enabled.
        internal static void Wake(MonoBehaviour behaviour)
        {
            if (!behaviour.m_Awoken)
            {
                behaviour.m_Awoken = true;
                Messages.Call(behaviour, "Awake");
            }
            if (behaviour.m_Enabled && !behaviour.m_Destroyed && behaviour.gameObject.activeInHierarchy)
            {
                Messages.Call(behaviour, "OnEnable");
            }
        }

        internal static void ActiveChanged(GameObject go, bool wasActive)
        {
            bool isActive = go.activeInHierarchy;
            if (isActive && !wasActive)
            {
                Activate(go);
            }
            else if (wasActive && !isActive)
            {
                Deactivate(go);
            }
        }

        private static void Activate(GameObject go)
        {
            foreach (Component component in go.Components.ToArray())
            {
                if (!go.activeInHierarchy)
                {
                    return;
                }
                if (component is MonoBehaviour behaviour && !behaviour.m_Destroyed)
                {
                    Wake(behaviour);
                }
            }
            foreach (Transform child in go.transform.m_Children.ToArray())
            {
                if (child.gameObject.m_ActiveSelf && go.activeInHierarchy)
                {
                    Activate(child.gameObject);
                }
            }
        }

        // OnDisable for enabled scripts and an end to every coroutine of the object's scripts.
        internal static void Deactivate(GameObject go)
        {
            foreach (Component component in go.Components.ToArray())
            {
                if (component is MonoBehaviour behaviour && !behaviour.m_Destroyed)
                {
                    StopCoroutines(behaviour);
                    if (behaviour.m_Awoken && behaviour.m_Enabled)
                    {
                        Messages.Call(behaviour, "OnDisable");
                    }
                }
            }
            foreach (Transform child in go.transform.m_Children.ToArray())
            {
                if (child.gameObject.m_ActiveSelf)
                {
                    Deactivate(child.gameObject);
                }
            }
        }

        internal static void StopCoroutines(MonoBehaviour owner)
        {
            foreach (Coroutine coroutine in s_Coroutines.ToArray())
            {
                if (ReferenceEquals(coroutine.m_Owner, owner))
                {
                    coroutine.Stop();
                }
            }
        }
    }
}
