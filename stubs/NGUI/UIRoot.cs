// Stands in for NGUI's UIRoot: the top of the UI; manualHeight is the UI's height in its own pixels,
// whatever the screen's height.
using UnityEngine;

public class UIRoot : MonoBehaviour
{
    public int manualHeight = 720;
}
