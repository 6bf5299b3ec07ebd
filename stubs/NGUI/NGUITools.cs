// Stands in for NGUI's NGUITools: the helper the game calls to show and hide objects.
using UnityEngine;

public static class NGUITools
{
    public static void SetActive(GameObject go, bool state)
    {
        go.SetActive(state);
    }
}
