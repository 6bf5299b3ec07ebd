// Stands in for NGUI's NGUIMath: widget bounds. Rule: every active widget under child (child
// included) is a rectangle centred on its transform's localPosition, its localScale wide and high (a
// label: the characters of its longest line times localScale.x wide, its lines times localScale.y
// high; see UIWidget.LocalSize). Rectangles are carried up through each parent's localScale and
// localPosition (rotation ignored) until root, so the bounds are in root's own units; z size is the
// spread of the widgets' z.
using System.Collections.Generic;
using UnityEngine;

public static class NGUIMath
{
    public static Bounds CalculateRelativeWidgetBounds(Transform root, Transform child)
    {
        UIWidget[] widgets = child.GetComponentsInChildren<UIWidget>();
        if (widgets.Length == 0)
        {
            return new Bounds(Vector3.zero, Vector3.zero);
        }

        Vector3 min = new Vector3(float.MaxValue, float.MaxValue, float.MaxValue);
        Vector3 max = new Vector3(float.MinValue, float.MinValue, float.MinValue);
        foreach (UIWidget widget in widgets)
        {
            float width;
            float height;
            widget.LocalSize(out width, out height);
            Vector3 centre = Vector3.zero;
            for (Transform t = widget.transform; t != null && t != root; t = t.parent)
            {
                Vector3 scale = t.localScale;
                Vector3 position = t.localPosition;
                centre = new Vector3(position.x + scale.x * centre.x, position.y + scale.y * centre.y, position.z + scale.z * centre.z);
                width *= Mathf.Abs(scale.x);
                height *= Mathf.Abs(scale.y);
            }
            min = new Vector3(Mathf.Min(min.x, centre.x - width / 2f), Mathf.Min(min.y, centre.y - height / 2f), Mathf.Min(min.z, centre.z));
            max = new Vector3(Mathf.Max(max.x, centre.x + width / 2f), Mathf.Max(max.y, centre.y + height / 2f), Mathf.Max(max.z, centre.z));
        }
        return new Bounds((min + max) * 0.5f, max - min);
    }

    // The active children of parent in order of name, as UITable and UIGrid lay them out.
    internal static List<Transform> ActiveChildrenByName(Transform parent)
    {
        List<Transform> children = new List<Transform>();
        foreach (Transform child in parent)
        {
            if (child.gameObject.activeSelf)
            {
                children.Add(child);
            }
        }
        children.Sort((a, b) => string.CompareOrdinal(a.name, b.name));
        return children;
    }
}
