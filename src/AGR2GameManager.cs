/*
 * Spawns the player from a prefab at start and hands its transform to the camera's csSmoothFollow
 * as the target. Each frame it then tops the tile list up to four, placing every new tile one
 * TILE_OFFSET step past the previously spawned one.
 */
using System.Collections.Generic;
using UnityEngine;

public class AGR2GameManager : MonoBehaviour
{
    /// <summary>
    /// Starts as the zero vector, so the first tile lands at (0,0,2) and later ones at z 4, 6 and
    /// 8.
    /// </summary>
    Vector3 PreviousTileSpawnPosition;
    public GameObject PrefabStreetGround;
    public GameObject[] PrefabPoolSmallBuildings;
    public GameObject[] PrefabPoolLargeBuildings;
    public GameObject PrefabGran;
    public Camera MainCamera;
    public GameObject PlayerObject;
    
    public List<AGTile> Tiles = new List<AGTile>();
    static Vector3 TILE_OFFSET = new Vector3(0, 0, 2);

	// Use this for initialization
	public void Start ()
    {
        PlayerObject = GameObject.Instantiate(PrefabGran);
        csSmoothFollow smoothFollow = MainCamera.GetComponent<csSmoothFollow>();
        smoothFollow.target = PlayerObject.transform;
	}
	
	// Update is called once per frame
	public void Update ()
    {
        // The loop ends only because SpawnTile adds to Tiles; from an empty list one frame spawns
        // four tiles.
        while(Tiles.Count < 4)
        {
            SpawnTile(PreviousTileSpawnPosition + TILE_OFFSET);
        }
	}

    void SpawnTile(Vector3 position)
    {
        GameObject tileObject = new GameObject();
        tileObject.name = "AGTile";
        AGTile tile = tileObject.AddComponent<AGTile>();
        tile.GroundObject = GameObject.Instantiate(PrefabStreetGround);
        tile.GroundObject.name = "GroundObject";
        // Parenting before the tile is positioned keeps the ground object at the tile's origin
        // when the tile moves.
        tile.GroundObject.transform.parent = tile.transform;
        tile.transform.position = position;

        PreviousTileSpawnPosition = position;
        Tiles.Add(tile);
    }
}
