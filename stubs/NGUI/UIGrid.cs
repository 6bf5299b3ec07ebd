// Stands in for NGUI's UIGrid: Reposition() lays the active children in one row in order of name,
// cellWidth apart, starting at x = 0 (y = 0, z kept).
using UnityEngine;

public class UIGrid : MonoBehaviour
{
    public float cellWidth = 200f;

    public void Reposition()
    {
        int i = 0;
        foreach (Transform child in NGUIMath.ActiveChildrenByName(transform))
        {
            child.localPosition = new Vector3(i * cellWidth, 0f, child.localPosition.z);
            i++;
        }
    }
}
