/*
 * Lazy accessor for one component of type T: Instance first searches the scene for an existing T,
 * and if there is none it creates a GameObject named after T carrying a new T.
 */
using UnityEngine;

namespace TorriRo
{
    public class Singleton<T> : MonoBehaviour where T : MonoBehaviour
    {
        protected static T instance;

        public static T Instance
        {
            get
            {
                if (instance == null)
                {
                    instance = FindObjectOfType<T>();
                    if (instance == null)
                    {
                        instance = new GameObject(typeof(T).Name).AddComponent<T>();
                    }
                }
                return instance;
            }
        }
    }
}
