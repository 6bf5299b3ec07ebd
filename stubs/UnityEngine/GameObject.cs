// Stands in for UnityEngine.GameObject: a named object in the scene holding a Transform and components.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public sealed class GameObject : Object
    {
        private readonly List<Component> m_Components = new List<Component>();
        private readonly Transform m_Transform;
        internal bool m_ActiveSelf = true;
        // Registered with Resources: an asset like a prefab file, not part of the scene.
        internal bool m_IsAsset;

        public GameObject() : this("New Game Object")
        {
        }

        public GameObject(string name)
        {
            this.name = name;
            m_Transform = new Transform();
            m_Transform.m_GameObject = this;
            m_Components.Add(m_Transform);
            PlayerLoop.s_Objects.Add(this);
        }

        public Transform transform
        {
            get { return m_Transform; }
        }

        public GameObject gameObject
        {
            get { return this; }
        }

        /// <summary>
        /// Any int is kept here; Unity accepts only layers 0 to 31 and logs an error otherwise.
        /// </summary>
        public int layer { get; set; }

        public bool activeSelf
        {
            get { return m_ActiveSelf; }
        }

        public bool activeInHierarchy
        {
            get
            {
                return m_ActiveSelf && !m_Destroyed && !m_IsAsset
                    && (m_Transform.m_Parent == null || m_Transform.m_Parent.m_GameObject.activeInHierarchy);
            }
        }

        internal List<Component> Components
        {
            get { return m_Components; }
        }

        public void SetActive(bool value)
        {
            if (m_ActiveSelf == value)
            {
                return;
            }
            bool wasActive = activeInHierarchy;
            m_ActiveSelf = value;
            PlayerLoop.ActiveChanged(this, wasActive);
        }

        public T AddComponent<T>() where T : Component
        {
            return (T)AddComponent(typeof(T));
        }

        // Awake and OnEnable come at once when the object is active; Start before its next Update.
        public Component AddComponent(Type componentType)
        {
            Component component = AttachNew(componentType);
            if (component is MonoBehaviour behaviour && activeInHierarchy)
            {
                PlayerLoop.Wake(behaviour);
            }
            return component;
        }

        internal Component AttachNew(Type componentType)
        {
            Component component = (Component)Activator.CreateInstance(componentType, true);
            component.m_GameObject = this;
            m_Components.Add(component);
            return component;
        }

        public T GetComponent<T>()
        {
            return (T)(object)GetComponent(typeof(T));
        }

        public Component GetComponent(Type type)
        {
            foreach (Component component in m_Components)
            {
                if (type.IsInstanceOfType(component))
                {
                    return component;
                }
            }
            return null;
        }

        public T[] GetComponents<T>()
        {
            List<T> found = new List<T>();
            foreach (Component component in m_Components)
            {
                if (component is T match)
                {
                    found.Add(match);
                }
            }
            return found.ToArray();
        }

        // This object's and its descendants' components, skipping inactive objects, as Unity's default.
        public T[] GetComponentsInChildren<T>()
        {
            List<T> found = new List<T>();
            CollectInChildren(found);
            return found.ToArray();
        }

        private void CollectInChildren<T>(List<T> found)
        {
            if (!activeInHierarchy)
            {
                return;
            }
            found.AddRange(GetComponents<T>());
            foreach (Transform child in m_Transform.m_Children)
            {
                child.m_GameObject.CollectInChildren(found);
            }
        }

        // Calls the method on every script of this object that has it.
        public void SendMessage(string methodName, object value = null)
        {
            // Sent even when the object is inactive here; Unity sends no messages to inactive
            // objects.
            foreach (Component component in m_Components.ToArray())
            {
                if (component is MonoBehaviour behaviour && !behaviour.m_Destroyed)
                {
                    Messages.Send(behaviour, methodName, value, value != null);
                }
            }
        }

        // An active object by name, or by a path of names joined with '/' (a leading '/' means a root).
        public static GameObject Find(string name)
        {
            string[] names = name.Split('/');
            bool fromRoot = names[0].Length == 0;
            foreach (GameObject go in PlayerLoop.s_Objects)
            {
                if (go.activeInHierarchy && MatchesPath(go.m_Transform, names, fromRoot))
                {
                    return go;
                }
            }
            return null;
        }

        private static bool MatchesPath(Transform transform, string[] names, bool fromRoot)
        {
            int first = fromRoot ? 1 : 0;
            for (int i = names.Length - 1; i >= first; i--)
            {
                if (transform == null || transform.name != names[i])
                {
                    return false;
                }
                transform = transform.m_Parent;
            }
            return !fromRoot || transform == null;
        }

        internal void RemoveComponent(Component component)
        {
            // A Transform is silently kept here; Unity refuses to destroy one and logs an error.
            if (component is Transform)
            {
                return;
            }
            if (component is MonoBehaviour behaviour)
            {
                if (behaviour.m_Awoken && behaviour.m_Enabled && activeInHierarchy)
                {
                    Messages.Call(behaviour, "OnDisable");
                }
                PlayerLoop.StopCoroutines(behaviour);
                if (behaviour.m_Awoken)
                {
                    Messages.Call(behaviour, "OnDestroy");
                }
            }
            m_Components.Remove(component);
            component.m_Destroyed = true;
        }

        // OnDisable if it was active, then OnDestroy through the hierarchy; afterwards all == null.
        internal void DestroyNow()
        {
            if (activeInHierarchy)
            {
                PlayerLoop.Deactivate(this);
            }
            Transform parent = m_Transform.m_Parent;
            DestroyTree();
            if (parent != null)
            {
                parent.m_Children.Remove(m_Transform);
            }
        }

        private void DestroyTree()
        {
            foreach (Component component in m_Components.ToArray())
            {
                if (component is MonoBehaviour behaviour)
                {
                    PlayerLoop.StopCoroutines(behaviour);
                    if (behaviour.m_Awoken && !behaviour.m_Destroyed)
                    {
                        Messages.Call(behaviour, "OnDestroy");
                    }
                }
            }
            foreach (Transform child in m_Transform.m_Children.ToArray())
            {
                child.m_GameObject.DestroyTree();
            }
            foreach (Component component in m_Components)
            {
                component.m_Destroyed = true;
            }
            m_Destroyed = true;
            PlayerLoop.s_Objects.Remove(this);
        }

        // Takes the hierarchy out of the scene: it becomes an asset that Instantiate copies.
        internal void MakeAsset()
        {
            m_IsAsset = true;
            PlayerLoop.s_Objects.Remove(this);
            foreach (Transform child in m_Transform.m_Children)
            {
                child.m_GameObject.MakeAsset();
            }
        }
    }
}
