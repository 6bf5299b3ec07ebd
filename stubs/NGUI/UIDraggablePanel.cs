// Stands in for NGUI's UIDraggablePanel: scrolls the UIPanel on the same object over its content.
using System;
using UnityEngine;

public class UIDraggablePanel : MonoBehaviour
{
    // Moves the panel's clip window over the bounds of its widgets: x 0..1 from the left edge to the
    // right, y 0..1 from the top to the bottom (along an axis where the content is smaller than the
    // window there is nothing to scroll: the window centres on the content); the transform moves the
    // other way, so the window stays where it is on screen and the content scrolls. There are no
    // scroll bars in this stand-in, so updateScrollbars has nothing to update.
    public void SetDragAmount(float x, float y, bool updateScrollbars)
    {
        UIPanel panel = GetComponent<UIPanel>();
        Vector4 clip = panel.clipRange;
        Bounds content = NGUIMath.CalculateRelativeWidgetBounds(transform, transform);

        float rangeX = Math.Max(0f, content.size.x - clip.z) / 2f;
        float rangeY = Math.Max(0f, content.size.y - clip.w) / 2f;
        float newX = content.center.x - rangeX + 2f * rangeX * x;
        float newY = content.center.y + rangeY - 2f * rangeY * y;

        Vector3 position = transform.localPosition;
        transform.localPosition = new Vector3(position.x - (newX - clip.x), position.y - (newY - clip.y), position.z);
        panel.clipRange = new Vector4(newX, newY, clip.z, clip.w);
    }
}
