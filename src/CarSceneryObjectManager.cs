/*
 * Moves a set of pooled car meshes across a cell in a loop. Each car's Timer climbs from 0 to 1 at
 * its Speed per second and maps to an offset from -3 to 3 relative to CellPosition. That offset
 * runs along x for North and South cells and along z for East and West cells, then the timer
 * restarts at 0. OnUpdate does nothing until OnConstruct has run, and OnDestroy recycles the
 * meshes to the pool.
 */
using UnityEngine;

public class CarSceneryObject
{
	public GameObject Mesh;
	public float Timer;
	public float Rotation;
	public float Speed = 1;

	public CarSceneryObject (GameObject mesh)
	{
		this.Mesh = mesh;
	}
}

public class CarSceneryObjectManager : MonoBehaviour {

	public GameObject CarMeshPrefab;

	private CarSceneryObject[] m_CarMeshes;
	private stCell CurrentCell;

	public void OnConstruct(int numCars, stCell cell)
	{		
		CurrentCell = cell;
		m_CarMeshes = new CarSceneryObject[numCars];
		for(int index = 0; index < numCars; index++)
		{
			m_CarMeshes[index] = new CarSceneryObject(PoolingManager.Create(CarMeshPrefab));
			m_CarMeshes[index].Speed = 0.3f;

			switch(cell.CellDirection)
			{
				case enCellDir.North:
				{
					m_CarMeshes[index].Mesh.transform.rotation = Quaternion.Euler(0, 270, 0);
				}
				break;
				case enCellDir.South:
				{
					m_CarMeshes[index].Mesh.transform.rotation = Quaternion.Euler(0, 270, 0);
				}
				break;
				case enCellDir.East:
				{
					m_CarMeshes[index].Mesh.transform.rotation = Quaternion.Euler(0, 180, 0);
				}
				break;
				case enCellDir.West:
				{
					m_CarMeshes[index].Mesh.transform.rotation = Quaternion.Euler(0, 180, 0);
				}
				break;
			}
			// Spreads the timers evenly so the cars start apart: 3 cars begin at 0, 0.33 and 0.67.
			// At speed 0.3 one pass takes about 3.3 seconds.
			m_CarMeshes[index].Timer = index * (1f/numCars);
		}
		// Places the cars at once instead of waiting for the first external update.
		OnUpdate();
	}
	
	public void OnUpdate()
	{
		if(m_CarMeshes != null)
		{
			for(int index = 0; index < m_CarMeshes.Length; index++)
			{
				CarSceneryObject carMesh = m_CarMeshes[index];
				carMesh.Timer += carMesh.Speed * Time.deltaTime;
				SetCarPosition(carMesh);
				// The reset comes after positioning, so a car is drawn once slightly past 3 before
				// restarting at -3, and any overshoot is dropped.
				if(carMesh.Timer >= 1)
				{
					carMesh.Timer = 0;
				}
			}
		}
	}
	
	public void OnDestroy()
	{
		if(m_CarMeshes != null)
		{
			for(int index = 0; index < m_CarMeshes.Length; index++)
			{
				PoolingManager.Recycle(m_CarMeshes[index].Mesh);
				m_CarMeshes[index] = null;
			}
			m_CarMeshes = null;
		}
	}

	void SetCarPosition(CarSceneryObject car)
	{
		Vector3 pos = CurrentCell.CellPosition;
		// Timer 0 gives -3, 0.5 gives 0 and 1 gives 3.
		float offset = car.Timer * 6 - 3;
		switch(CurrentCell.CellDirection)
		{
			case enCellDir.North:
			{
				pos.x += offset;
			}
			break;
			case enCellDir.South:
			{
				pos.x += offset;
			}
			break;
			case enCellDir.East:
			{
				pos.z += offset;
			}
			break;
			case enCellDir.West:
			{
				pos.z += offset;
			}
			break;
		}
		
		car.Mesh.transform.position = pos;
	}
}
