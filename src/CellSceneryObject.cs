/*
 * Clamps the inspector spawn chance to 0..100 every frame, in edit mode too, and marks the object
 * with a wire sphere gizmo.
 */
using UnityEngine;

[ExecuteInEditMode]
public class CellSceneryObject : MonoBehaviour {

	public int SpawnChance; // Spawn chance as a percentage

	void Update()
	{
		SpawnChance = Mathf.Min(100,SpawnChance);
		SpawnChance = Mathf.Max(0,SpawnChance);
	}

	void OnDrawGizmos() { Gizmos.DrawWireSphere(transform.position, 0.1f); }

}
