// Stands in for UnityEngine.Transform: position, rotation and scale of a GameObject, relative to its
// parent, and the parent/child hierarchy. World values are composed through the parents.
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Transform : Component, IEnumerable
    {
        internal Transform m_Parent;
        internal readonly List<Transform> m_Children = new List<Transform>();
        private Vector3 m_LocalPosition = Vector3.zero;
        private Quaternion m_LocalRotation = Quaternion.identity;
        private Vector3 m_LocalScale = Vector3.one;

        public Vector3 localPosition
        {
            get { return m_LocalPosition; }
            set { m_LocalPosition = value; }
        }

        public Quaternion localRotation
        {
            get { return m_LocalRotation; }
            set { m_LocalRotation = value; }
        }

        public Vector3 localScale
        {
            get { return m_LocalScale; }
            set { m_LocalScale = value; }
        }

        public Vector3 position
        {
            get
            {
                Vector3 point = m_LocalPosition;
                for (Transform t = m_Parent; t != null; t = t.m_Parent)
                {
                    point = t.ToParentSpace(point);
                }
                return point;
            }
            set { m_LocalPosition = m_Parent == null ? value : m_Parent.FromWorld(value); }
        }

        public Quaternion rotation
        {
            get
            {
                Quaternion result = m_LocalRotation;
                for (Transform t = m_Parent; t != null; t = t.m_Parent)
                {
                    result = t.m_LocalRotation * result;
                }
                return result;
            }
            set { m_LocalRotation = m_Parent == null ? value : Quaternion.Inverse(m_Parent.rotation) * value; }
        }

        // Setting the parent keeps the world position, rotation and scale, as Unity does.
        public Transform parent
        {
            get { return m_Parent; }
            // Unity refuses, with an error, a new parent that is this transform or one of its
            // descendants. This setter makes no such check and links the transform in anyway.
            set
            {
                Vector3 worldPosition = position;
                Quaternion worldRotation = rotation;
                Vector3 worldScale = WorldScale();
                bool wasActive = m_GameObject.activeInHierarchy;
                if (m_Parent != null)
                {
                    m_Parent.m_Children.Remove(this);
                }
                m_Parent = value;
                if (m_Parent != null)
                {
                    m_Parent.m_Children.Add(this);
                }
                rotation = worldRotation;
                position = worldPosition;
                Vector3 parentScale = m_Parent == null ? Vector3.one : m_Parent.WorldScale();
                m_LocalScale = new Vector3(worldScale.x / parentScale.x, worldScale.y / parentScale.y,
                    worldScale.z / parentScale.z);
                PlayerLoop.ActiveChanged(m_GameObject, wasActive);
            }
        }

        // A descendant by a path of child names joined with '/', inactive ones included.
        public Transform Find(string name)
        {
            Transform current = this;
            foreach (string part in name.Split('/'))
            {
                Transform next = null;
                foreach (Transform child in current.m_Children)
                {
                    if (child.name == part)
                    {
                        next = child;
                        break;
                    }
                }
                if (next == null)
                {
                    return null;
                }
                current = next;
            }
            return current;
        }

        public Transform FindChild(string name)
        {
            return Find(name);
        }

        public IEnumerator GetEnumerator()
        {
            // The enumerator walks a copy of the children, so adding, removing or reparenting
            // children during a foreach does not change what it visits. Unity's enumerator reads
            // the live child list by index.
            return m_Children.ToArray().GetEnumerator();
        }

        // A point in this transform's space expressed in its parent's space.
        private Vector3 ToParentSpace(Vector3 point)
        {
            Vector3 scaled = new Vector3(point.x * m_LocalScale.x, point.y * m_LocalScale.y, point.z * m_LocalScale.z);
            return m_LocalRotation * scaled + m_LocalPosition;
        }

        // A world point expressed in this transform's space.
        private Vector3 FromWorld(Vector3 world)
        {
            Vector3 point = m_Parent == null ? world : m_Parent.FromWorld(world);
            point = Quaternion.Inverse(m_LocalRotation) * (point - m_LocalPosition);
            return new Vector3(point.x / m_LocalScale.x, point.y / m_LocalScale.y, point.z / m_LocalScale.z);
        }

        private Vector3 WorldScale()
        {
            Vector3 scale = m_LocalScale;
            for (Transform t = m_Parent; t != null; t = t.m_Parent)
            {
                scale = new Vector3(scale.x * t.m_LocalScale.x, scale.y * t.m_LocalScale.y, scale.z * t.m_LocalScale.z);
            }
            return scale;
        }
    }
}
