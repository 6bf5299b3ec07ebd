// Stands in for NGUI's UIPanel: clipRange is the visible window of its content in the panel's own
// units (x, y centre; z, w width and height).
using UnityEngine;

public class UIPanel : MonoBehaviour
{
    public Vector4 clipRange;
}
