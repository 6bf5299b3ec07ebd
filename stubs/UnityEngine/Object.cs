// Stands in for UnityEngine.Object: the base of every engine object, with Unity's null rules
// (a destroyed object compares equal to null).
using System;

namespace UnityEngine
{
    public class Object
    {
        private string m_Name = string.Empty;
        internal bool m_Destroyed;

        public virtual string name
        {
            get { return m_Name; }
            set { m_Name = value; }
        }

        public static bool operator ==(Object x, Object y)
        {
            bool xNull = (object)x == null || x.m_Destroyed;
            bool yNull = (object)y == null || y.m_Destroyed;
            if (xNull || yNull)
            {
                return xNull && yNull;
            }
            return ReferenceEquals(x, y);
        }

        public static bool operator !=(Object x, Object y)
        {
            return !(x == y);
        }

        public static Object Instantiate(Object original)
        {
            return Cloner.Clone(original);
        }

        public static T Instantiate<T>(T original) where T : Object
        {
            return (T)Cloner.Clone(original);
        }

        // Destruction is immediate here: the frame loop works on snapshots and skips destroyed objects.
        public static void Destroy(Object obj)
        {
            // Unity puts off destruction until after the current frame's updates, so until then
            // the object still compares non-null. Here it reads as null as soon as this call
            // returns.
            DestroyImmediate(obj);
        }

        public static void DestroyImmediate(Object obj)
        {
            if ((object)obj == null || obj.m_Destroyed)
            {
                return;
            }
            if (obj is GameObject go)
            {
                go.DestroyNow();
            }
            else if (obj is Component component)
            {
                component.gameObject.RemoveComponent(component);
            }
            else
            {
                obj.m_Destroyed = true;
            }
        }

        public static Object FindObjectOfType(Type type)
        {
            foreach (GameObject go in PlayerLoop.s_Objects)
            {
                if (!go.activeInHierarchy)
                {
                    continue;
                }
                Component found = go.GetComponent(type);
                if ((object)found != null)
                {
                    return found;
                }
            }
            return null;
        }

        public static T FindObjectOfType<T>() where T : Object
        {
            return (T)FindObjectOfType(typeof(T));
        }
    }
}
