// Stands in for the copying behind UnityEngine.Object.Instantiate: a GameObject hierarchy is copied
// with its components; their fields are copied, and references into the copied hierarchy point to the
// copies (also inside arrays, List<T> and [Serializable] plain classes, which are copied too).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.CompilerServices;

namespace UnityEngine
{
    internal static class Cloner
    {
        internal static Object Clone(Object original)
        {
            // Only a GameObject can be copied here, and any other Object fails this cast, while
            // Unity's Instantiate also copies a component (through its object) or an asset.
            GameObject source = (GameObject)original;
            Dictionary<object, object> map = new Dictionary<object, object>(ReferenceEqualityComparer.Instance);
            GameObject root = CopyTree(source, map);
            root.name = source.name + "(Clone)";
            root.transform.localPosition = source.transform.position;
            root.transform.localRotation = source.transform.rotation;
            List<KeyValuePair<object, object>> copied = new List<KeyValuePair<object, object>>(map);
            foreach (KeyValuePair<object, object> pair in copied)
            {
                if (pair.Key is Component component && !(component is Transform))
                {
                    CopyFields(component, (Component)pair.Value, map);
                }
            }
            PlayerLoop.ActiveChanged(root, false);
            return root;
        }

        // The objects and components of the hierarchy, without messages yet; the copy is a root.
        private static GameObject CopyTree(GameObject source, Dictionary<object, object> map)
        {
            GameObject copy = new GameObject(source.name);
            copy.m_ActiveSelf = source.m_ActiveSelf;
            copy.layer = source.layer;
            copy.transform.localPosition = source.transform.localPosition;
            copy.transform.localRotation = source.transform.localRotation;
            copy.transform.localScale = source.transform.localScale;
            map[source] = copy;
            map[source.transform] = copy.transform;
            foreach (Component component in source.Components)
            {
                if (!(component is Transform))
                {
                    map[component] = copy.AttachNew(component.GetType());
                }
            }
            foreach (Transform child in source.transform.m_Children)
            {
                GameObject childCopy = CopyTree(child.gameObject, map);
                childCopy.transform.m_Parent = copy.transform;
                copy.transform.m_Children.Add(childCopy.transform);
            }
            return copy;
        }

        // The component's own fields: those of its class and bases down to the engine's base classes.
        private static void CopyFields(Component source, Component copy, Dictionary<object, object> map)
        {
            if (source is Behaviour behaviour)
            {
                ((Behaviour)copy).m_Enabled = behaviour.m_Enabled;
            }
            for (Type type = source.GetType(); !IsEngineBase(type); type = type.BaseType)
            {
                CopyDeclaredFields(type, source, copy, map);
            }
        }

        private static bool IsEngineBase(Type type)
        {
            return type == typeof(MonoBehaviour) || type == typeof(Behaviour) || type == typeof(Component);
        }

        // Event handlers and [NonSerialized] fields are not carried over, as in Unity.
        private static void CopyDeclaredFields(Type type, object source, object copy, Dictionary<object, object> map)
        {
            foreach (FieldInfo field in type.GetFields(Messages.Declared))
            {
                // Private fields are copied too unless marked [NonSerialized]; Unity copies only
                // the fields it serializes, public or [SerializeField], and the clone keeps its
                // initial values for the rest.
                if (field.IsDefined(typeof(NonSerializedAttribute), false) || typeof(Delegate).IsAssignableFrom(field.FieldType))
                {
                    continue;
                }
                field.SetValue(copy, CopyValue(field.GetValue(source), map));
            }
        }

        private static object CopyValue(object value, Dictionary<object, object> map)
        {
            if (value == null)
            {
                return null;
            }
            if (value is Object engineObject)
            {
                return map.TryGetValue(engineObject, out object mapped) ? mapped : engineObject;
            }
            Type type = value.GetType();
            if (type.IsPrimitive || type.IsEnum || value is string)
            {
                return value;
            }
            if (type.IsArray && type.GetArrayRank() == 1)
            {
                Array array = (Array)value;
                Array arrayCopy = Array.CreateInstance(type.GetElementType(), array.Length);
                for (int i = 0; i < array.Length; i++)
                {
                    arrayCopy.SetValue(CopyValue(array.GetValue(i), map), i);
                }
                return arrayCopy;
            }
            if (type.IsGenericType && type.GetGenericTypeDefinition() == typeof(List<>))
            {
                IList listCopy = (IList)Activator.CreateInstance(type);
                foreach (object item in (IList)value)
                {
                    listCopy.Add(CopyValue(item, map));
                }
                return listCopy;
            }
            if (type.IsDefined(typeof(SerializableAttribute), false) && type.Assembly != typeof(object).Assembly)
            {
                return CopyPlain(value, type, map);
            }
            // Anything else, such as a Dictionary, is shared with the original here; Unity does
            // not serialize such fields, so its copy keeps their initial values.
            return value;
        }

        // A [Serializable] class or struct of the game: a new one with its fields copied.
        private static object CopyPlain(object value, Type type, Dictionary<object, object> map)
        {
            // One instance referenced from several fields gets one shared copy here; Unity
            // serializes such classes inline, so each field gets its own copy.
            if (!type.IsValueType && map.TryGetValue(value, out object done))
            {
                return done;
            }
            object copy = type.IsValueType || type.GetConstructor(Messages.Declared, Type.EmptyTypes) == null
                ? RuntimeHelpers.GetUninitializedObject(type)
                : Activator.CreateInstance(type, true);
            if (!type.IsValueType)
            {
                map[value] = copy;
            }
            for (Type t = type; t != typeof(object) && t != typeof(ValueType); t = t.BaseType)
            {
                CopyDeclaredFields(t, value, copy, map);
            }
            return copy;
        }
    }
}
