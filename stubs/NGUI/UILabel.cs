// Stands in for NGUI's UILabel. Each character is taken as one localScale.x wide (NGUI scales a
// label by its font size) and each line as localScale.y high. Update() lays the text out in lines:
// broken at '\n' and, when lineWidth is set, wrapped at spaces so no line is wider than lineWidth.
using System;
using System.Collections.Generic;
using UnityEngine;

public class UILabel : UIWidget
{
    private string m_Text = string.Empty;
    private int m_LineWidth;
    private List<string> m_Lines = new List<string>();
    private bool m_Changed = true;
    private float m_ProcessedScale;

    public string text
    {
        get { return m_Text; }
        set
        {
            if (m_Text != value)
            {
                m_Text = value;
                m_Changed = true;
            }
        }
    }

    public int lineWidth
    {
        get { return m_LineWidth; }
        set
        {
            if (m_LineWidth != value)
            {
                m_LineWidth = value;
                m_Changed = true;
            }
        }
    }

    public void Update()
    {
        float scale = Math.Abs(transform.localScale.x);
        if (m_Changed || scale != m_ProcessedScale)
        {
            m_Changed = false;
            m_ProcessedScale = scale;
            m_Lines = Wrap(m_Text ?? string.Empty, m_LineWidth > 0 && scale > 0f ? (int)(m_LineWidth / scale) : 0);
        }
    }

    private static List<string> Wrap(string text, int maxChars)
    {
        List<string> lines = new List<string>();
        foreach (string paragraph in text.Split('\n'))
        {
            if (maxChars <= 0)
            {
                lines.Add(paragraph);
                continue;
            }
            string line = string.Empty;
            foreach (string word in paragraph.Split(' '))
            {
                if (line.Length > 0 && line.Length + 1 + word.Length > maxChars)
                {
                    lines.Add(line);
                    line = word;
                }
                else
                {
                    line = line.Length > 0 ? line + " " + word : word;
                }
            }
            lines.Add(line);
        }
        return lines;
    }

    // Longest line in characters by the number of lines.
    internal override void LocalSize(out float width, out float height)
    {
        Update();
        int longest = 0;
        foreach (string line in m_Lines)
        {
            longest = Math.Max(longest, line.Length);
        }
        width = longest;
        height = m_Lines.Count;
    }
}
