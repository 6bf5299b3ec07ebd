// Stands in for NGUI's UIWidget: the base of everything NGUI draws. Nothing is drawn here; a widget
// keeps its colour and fills a rectangle of its transform's localScale (see LocalSize), centred on
// its localPosition.
using System;
using UnityEngine;

public class UIWidget : MonoBehaviour
{
    private Color m_Color = Color.white;

    public Color color
    {
        get { return m_Color; }
        set { m_Color = value; }
    }

    public float alpha
    {
        get { return m_Color.a; }
        set
        {
            Color c = m_Color;
            c.a = value;
            m_Color = c;
        }
    }

    // With no atlas or font to measure, pixel perfect means whole pixels: the position is rounded to
    // whole pixels, the width and height to whole pixels (at least one, sign kept), depth scale 1.
    public void MakePixelPerfect()
    {
        Vector3 position = transform.localPosition;
        transform.localPosition = new Vector3((float)Math.Round(position.x), (float)Math.Round(position.y), position.z);

        Vector3 scale = transform.localScale;
        transform.localScale = new Vector3(WholePixels(scale.x), WholePixels(scale.y), 1f);
    }

    private static float WholePixels(float value)
    {
        float whole = Math.Max(1f, (float)Math.Round(Math.Abs(value)));
        return value < 0f ? -whole : whole;
    }

    // The widget's size in its own transform's units before localScale applies: a sprite or texture
    // is one unit square, so its size is its localScale.
    internal virtual void LocalSize(out float width, out float height)
    {
        width = 1f;
        height = 1f;
    }
}
