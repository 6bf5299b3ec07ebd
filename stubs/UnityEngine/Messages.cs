// Stands in for the engine's message dispatch: finds a method by name on a behaviour's type or any
// base type (public or not) and calls it, as Unity calls Awake, Update, SendMessage targets and so on.
using System;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    internal static class Messages
    {
        internal const BindingFlags Declared = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic
            | BindingFlags.DeclaredOnly;

        private static readonly Dictionary<(Type, string, int), MethodInfo> s_Cache =
            new Dictionary<(Type, string, int), MethodInfo>();

        // The most derived declaration of that name; among overloads there, the one taking
        // `parameters` arguments, else one taking none or one.
        private static MethodInfo Find(Type type, string name, int parameters)
        {
            (Type, string, int) key = (type, name, parameters);
            if (s_Cache.TryGetValue(key, out MethodInfo cached))
            {
                return cached;
            }
            MethodInfo found = null;
            for (Type t = type; t != null && found == null; t = t.BaseType)
            {
                MethodInfo fallback = null;
                foreach (MethodInfo method in t.GetMethods(Declared))
                {
                    if (method.Name != name || method.IsAbstract || method.ContainsGenericParameters)
                    {
                        continue;
                    }
                    int count = method.GetParameters().Length;
                    if (count == parameters)
                    {
                        found = method;
                        break;
                    }
                    if (count <= 1 && fallback == null)
                    {
                        fallback = method;
                    }
                }
                found = found ?? fallback;
            }
            s_Cache[key] = found;
            return found;
        }

        internal static void Call(MonoBehaviour target, string name)
        {
            Send(target, name, null, false);
        }

        // Calls the method with `value` when it takes a parameter, without when it takes none.
        internal static void Send(MonoBehaviour target, string name, object value, bool hasValue)
        {
            MethodInfo method = Find(target.GetType(), name, hasValue ? 1 : 0);
            if (method == null)
            {
                return;
            }
            object[] args = method.GetParameters().Length == 1 ? new[] { value } : null;
            try
            {
                method.Invoke(target, BindingFlags.DoNotWrapExceptions, null, args, null);
            }
            catch (Exception e)
            {
                // As in the player, a script's exception is logged and the frame goes on.
                Debug.LogError(e.GetType().Name + ": " + e.Message);
            }
        }
    }
}
