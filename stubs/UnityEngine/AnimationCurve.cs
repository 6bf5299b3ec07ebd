// Stands in for UnityEngine.AnimationCurve: a curve through keys. Nothing here adds keys, so a
// curve is always empty and a tween that holds one is eased by its method alone.
namespace UnityEngine
{
    public class AnimationCurve
    {
    }
}
