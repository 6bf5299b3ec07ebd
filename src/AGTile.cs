/*
 * Groups one street tile's ground instance with lists for its small and large building objects.
 */
using System.Collections.Generic;
using UnityEngine;

[System.Serializable]
public class AGTile : MonoBehaviour
{
    public GameObject GroundObject;
    public List<GameObject> SmallBuildings = new List<GameObject>();
    public List<GameObject> LargeBuilding = new List<GameObject>();
}
