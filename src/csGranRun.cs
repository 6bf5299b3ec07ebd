/*
 * Component holding inspector-editable pickup prefab references, grouped in a serializable nested
 * class.
 */
using System;
using UnityEngine;

public class csGranRun : MonoBehaviour
{
    [Serializable]
    public class PickupPrefabList
    {
        public GameObject CollectablesCharacterPrefab;
    }

    public PickupPrefabList PickupPrefabs = new PickupPrefabList();
}
