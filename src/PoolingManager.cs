/*
 * Pools inactive clones of prefabs so they can be reused instead of instantiated again. Create
 * reactivates the most recently recycled live clone of a prefab, or else instantiates a new one
 * and records its prefab. Recycle deactivates a clone and files it under that prefab.
 */
using System.Collections.Generic;
using UnityEngine;

public static class PoolingManager
{
    /// <summary>
    /// Idle clones per prefab, used as a stack: the last one recycled is the first one reused.
    /// </summary>
    private static Dictionary<GameObject, List<GameObject>> m_Recycled = new Dictionary<GameObject, List<GameObject>>();
    private static Dictionary<GameObject, GameObject> m_PrefabOfClone = new Dictionary<GameObject, GameObject>();

    public static GameObject Create(GameObject prefab)
    {
        List<GameObject> recycled;
        if (m_Recycled.TryGetValue(prefab, out recycled))
        {
            while (recycled.Count > 0)
            {
                GameObject reused = recycled[recycled.Count - 1];
                recycled.RemoveAt(recycled.Count - 1);
                // a recycled clone may have been destroyed with its scene
                if (reused != null)
                {
                    reused.SetActive(true);
                    return reused;
                }
            }
        }

        GameObject clone = Object.Instantiate(prefab);
        m_PrefabOfClone[clone] = prefab;
        return clone;
    }

    public static void Recycle(GameObject clone)
    {
        clone.SetActive(false);

        // Only clones made by Create have an entry here, so recycling any other GameObject throws
        // KeyNotFoundException.
        GameObject prefab = m_PrefabOfClone[clone];
        List<GameObject> recycled;
        if (!m_Recycled.TryGetValue(prefab, out recycled))
        {
            recycled = new List<GameObject>();
            m_Recycled[prefab] = recycled;
        }
        recycled.Add(clone);
    }
}
