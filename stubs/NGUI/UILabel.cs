// Stands in for NGUI's UILabel. Each character is taken as one localScale.x wide (NGUI scales a
// label by its font size) and each line as localScale.y high. The text is laid out in lines when its
// size is asked: broken at '\n' and, when lineWidth is set, wrapped at spaces so no line is wider
// than lineWidth.
using System.Collections.Generic;
using UnityEngine;

public class UILabel : UIWidget
{
    public string text { get; set; } = string.Empty;

    public int lineWidth { get; set; }

    // NGUI lays the text out here; this label does it in LocalSize.
    public void Update()
    {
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
        float scale = Mathf.Abs(transform.localScale.x);
        List<string> lines = Wrap(text ?? string.Empty, lineWidth > 0 && scale > 0f ? (int)(lineWidth / scale) : 0);
        int longest = 0;
        foreach (string line in lines)
        {
            longest = Mathf.Max(longest, line.Length);
        }
        width = longest;
        height = lines.Count;
    }
}
