/*
 * Provides small shared helpers: ease-in-out position and scale tweens on a GameObject, a
 * character-shifting text scramble, and integer formatting with group separators.
 */
using UnityEngine;
using System;

public static class AVUtility
{
    public static void TweenPositionEaseInOut(GameObject go, float duration, Vector3 pos)
    {
        TweenPosition tween = TweenPosition.Begin(go, duration, pos);
        tween.method = UITweener.Method.EaseInOut;
    }

    public static void TweenScaleEaseInOut(GameObject go, float duration, Vector3 scale)
    {
        TweenScale tween = TweenScale.Begin(go, duration, scale);
        tween.method = UITweener.Method.EaseInOut;
    }

    // Letters move 7 places with their case swapped, digits 3 places; anything else is kept.
    public static string ScrambleString(string text)
    {
        char[] chars = text.ToCharArray();
        for (int i = 0; i < chars.Length; ++i)
        {
            char c = chars[i];
            if (c >= 'a' && c <= 'z')
            {
                // For example "aZ9" becomes "Hg2": a is 0, plus 7 gives H; Z is 25, plus 7 wraps
                // to 6, giving g; 9 plus 3 wraps to 2.
                chars[i] = (char)('A' + (c - 'a' + 7) % 26);
            }
            else if (c >= 'A' && c <= 'Z')
            {
                chars[i] = (char)('a' + (c - 'A' + 7) % 26);
            }
            else if (c >= '0' && c <= '9')
            {
                chars[i] = (char)('0' + (c - '0' + 3) % 10);
            }
        }
        return new string(chars);
    }

    public static string ScrambleStringFlip(string text)
    {
        // The text is scrambled and then reversed, so "aZ9" gives "2gH".
        char[] chars = ScrambleString(text).ToCharArray();
        Array.Reverse(chars);
        return new string(chars);
    }

    public static string NumberWithCommas(int number)
    {
        // N0 uses the current culture's group separator and no decimals, so 1234567 shows as
        // 1,234,567 under an English culture.
        return number.ToString("N0");
    }
}
