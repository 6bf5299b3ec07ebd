/*
 * Plain data for one cell (direction, position and type), held by reference.
 */
using UnityEngine;

public class stCell
{
    public enCellDir CellDirection;
    public Vector3 CellPosition;
    public enCellType CellType;
}
