using UnityEngine;

public static class NGUIResolutionManager
{
    public enum RatioType
    {
        r4x3,
        r3x2,
        r16x10,
        r16x9
    }

    private static readonly float[] RATIOS = { 4f / 3f, 3f / 2f, 16f / 10f, 16f / 9f };

    // The ratio of the screen's long side to its short side, matched to the nearest type.
    public static RatioType CurrentRatioType
    {
        get
        {
            float ratio = Mathf.Max(Screen.width, Screen.height) / (float)Mathf.Min(Screen.width, Screen.height);
            int nearest = 0;
            for (int i = 1; i < RATIOS.Length; i++)
            {
                if (Mathf.Abs(RATIOS[i] - ratio) < Mathf.Abs(RATIOS[nearest] - ratio))
                {
                    nearest = i;
                }
            }
            return (RatioType)nearest;
        }
    }
}
