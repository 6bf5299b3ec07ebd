// Stands in for NGUI's UITable: setting repositionNow lays the active children out on the next
// Update, top to bottom in order of name, each one as high as its widgets (NGUIMath's bounds rule)
// and its top edge where the one above ends, starting at y = 0; x and z are kept.
using System;
using UnityEngine;

public class UITable : MonoBehaviour
{
    public bool repositionNow;

    private void Update()
    {
        if (repositionNow)
        {
            repositionNow = false;
            Reposition();
        }
    }

    private void Reposition()
    {
        float y = 0f;
        foreach (Transform child in NGUIMath.ActiveChildrenByName(transform))
        {
            Bounds bounds = NGUIMath.CalculateRelativeWidgetBounds(child, child);
            float scale = child.localScale.y;
            float top = scale * (bounds.center.y + (scale < 0f ? -0.5f : 0.5f) * bounds.size.y);
            Vector3 position = child.localPosition;
            child.localPosition = new Vector3(position.x, y - top, position.z);
            y -= Math.Abs(scale) * bounds.size.y;
        }
    }
}
