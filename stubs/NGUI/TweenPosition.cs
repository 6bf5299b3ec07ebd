// Stands in for NGUI's TweenPosition: tweens the transform's localPosition.
using UnityEngine;

public class TweenPosition : UITweener
{
    public Vector3 from = new Vector3(0f, 0f, 0f);
    public Vector3 to = new Vector3(0f, 0f, 0f);

    protected override void OnUpdate(float factor)
    {
        transform.localPosition = new Vector3(from.x + (to.x - from.x) * factor, from.y + (to.y - from.y) * factor,
            from.z + (to.z - from.z) * factor);
    }

    public static TweenPosition Begin(GameObject go, float duration, Vector3 pos)
    {
        TweenPosition tween = Begin<TweenPosition>(go, duration);
        tween.from = go.transform.localPosition;
        tween.to = pos;
        return tween;
    }
}
