// Stands in for UnityEngine.Resources: the assets of the Resources folder, which the host registers
// under their paths. A registered GameObject leaves the scene and becomes an asset, as a prefab file is.
using System.Collections.Generic;

namespace UnityEngine
{
    public static class Resources
    {
        private static readonly Dictionary<string, Object> s_Assets = new Dictionary<string, Object>();

        public static Object Load(string path)
        {
            return s_Assets.TryGetValue(path, out Object asset) ? asset : null;
        }

        public static T Load<T>(string path) where T : Object
        {
            return Load(path) as T;
        }

        // Registered assets are the folder's files themselves: nothing loaded is left to free.
        public static void UnloadUnusedAssets()
        {
        }

        public static void Register(string path, Object asset)
        {
            s_Assets[path] = asset;
            if (asset is GameObject go)
            {
                go.MakeAsset();
            }
        }

        internal static void Clear()
        {
            s_Assets.Clear();
        }
    }
}
