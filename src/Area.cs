/*
 * Clamps the collision area values set in the inspector and draws each area as a wireframe box
 * gizmo around the object. Each CellCollisionArea gives a start and end fraction along the cell's
 * depth and a start and end lateral lean. OnDrawGizmos first forces these into range and writes
 * the clamped values back. It then maps them to two opposite corners of a box.
 */
using UnityEngine;

/// <summary>
/// After ForceConstraints, length values lie in 0..1 and lean values lie in -0.27..0.27. Nothing
/// requires start to be below end.
/// </summary>
[System.Serializable]
public class CellCollisionArea {
		
	public float LengthStart;
	public float LengthEnd;
	public float LeanStart;
	public float LeanEnd;
	public Color color;
	public bool Jumpable;
	public bool Duckable;
}

public class CellCollisionManager : MonoBehaviour
{
	public CellCollisionArea[] CollisionAreas;

	public void OnDrawGizmos()
	{
		ForceConstraints();
		
		if(CollisionAreas != null)
		{
			foreach(CellCollisionArea area in CollisionAreas)
			{						
				// Length 0 maps to z = 3 and length 1 to z = -3, so 0.25 gives 1.5. Lean is
				// negated for x, and the box spans y from 0 to 0.6.
				float farZ = 3f;
				float nearZ = -3f;

				Vector3 startCorner = new Vector3(-area.LeanStart, 0, Mathf.Lerp(farZ, nearZ, area.LengthStart)) + transform.position;
				// Only the two corners are rotated about the object's position. The edges below
				// are built from the corner coordinates, so the box stays aligned to the world
				// axes.
				startCorner = RotateAroundPoint(startCorner, transform.position, transform.rotation);
				Vector3 endCorner = new Vector3(-area.LeanEnd, 0.6f, Mathf.Lerp(farZ, nearZ, area.LengthEnd)) + transform.position;
				endCorner = RotateAroundPoint(endCorner, transform.position, transform.rotation);
				// A fully transparent colour is replaced by a random opaque one and stored back,
				// so the area keeps that colour on later redraws.
				if(area.color.a == 0f)
					area.color = new Color(Random.Range(0f, 1f), Random.Range(0f, 1f), Random.Range(0f, 1f));
				Gizmos.color = area.color;
				
				// Four edges at the lower height, four at the upper height, then four verticals
				// joining them.
				Gizmos.DrawLine(new Vector3(startCorner.x, startCorner.y, startCorner.z), new Vector3(startCorner.x, startCorner.y, endCorner.z));
				Gizmos.DrawLine(new Vector3(startCorner.x, startCorner.y, endCorner.z), new Vector3(endCorner.x, startCorner.y, endCorner.z));
				Gizmos.DrawLine(new Vector3(endCorner.x, startCorner.y, endCorner.z), new Vector3(endCorner.x, startCorner.y, startCorner.z));
				Gizmos.DrawLine(new Vector3(endCorner.x, startCorner.y, startCorner.z), new Vector3(startCorner.x, startCorner.y, startCorner.z));
				
				Gizmos.DrawLine(new Vector3(startCorner.x, endCorner.y, startCorner.z), new Vector3(startCorner.x, endCorner.y, endCorner.z));
				Gizmos.DrawLine(new Vector3(startCorner.x, endCorner.y, endCorner.z), new Vector3(endCorner.x, endCorner.y, endCorner.z));
				Gizmos.DrawLine(new Vector3(endCorner.x, endCorner.y, endCorner.z), new Vector3(endCorner.x, endCorner.y, startCorner.z));
				Gizmos.DrawLine(new Vector3(endCorner.x, endCorner.y, startCorner.z), new Vector3(startCorner.x, endCorner.y, startCorner.z));
				
				Gizmos.DrawLine(new Vector3(startCorner.x, startCorner.y, startCorner.z), new Vector3(startCorner.x, endCorner.y, startCorner.z));
				Gizmos.DrawLine(new Vector3(endCorner.x, startCorner.y, startCorner.z), new Vector3(endCorner.x, endCorner.y, startCorner.z));
				Gizmos.DrawLine(new Vector3(startCorner.x, startCorner.y, endCorner.z), new Vector3(startCorner.x, endCorner.y, endCorner.z));
				Gizmos.DrawLine(new Vector3(endCorner.x, startCorner.y, endCorner.z), new Vector3(endCorner.x, endCorner.y, endCorner.z));				
			}
		}
	}

	private Vector3 RotateAroundPoint(Vector3 point, Vector3 pivot, Quaternion angle) 
	{
		return angle * (point - pivot) + pivot;
	}

	/// <summary>
	/// Clamps in place, so inspector values outside the range are overwritten whenever gizmos draw.
	/// </summary>
	private void ForceConstraints()
	{
		if(CollisionAreas != null)
		{
			foreach(CellCollisionArea area in CollisionAreas)
			{						
				if(area.LengthStart < 0)
					area.LengthStart = 0;
				if(area.LengthStart > 1)
					area.LengthStart = 1;
				
				if(area.LengthEnd > 1)
					area.LengthEnd = 1;					
				if(area.LengthEnd < 0)
					area.LengthEnd = 0;

				if(area.LeanStart < -0.27f)
					area.LeanStart = -0.27f;
				if(area.LeanEnd > 0.27f)
					area.LeanEnd = 0.27f;
				
				if(area.LeanStart > 0.27f)
					area.LeanStart = 0.27f;
				if(area.LeanEnd < -0.27f)
					area.LeanEnd = -0.27f;
			}
		}
	}
}
