// Stands in for UnityEngine.WaitForEndOfFrame: a coroutine resumes after LateUpdate and OnGUI of the
// frame it yielded in (or of the next frame when yielded during that end-of-frame step).
namespace UnityEngine
{
    public sealed class WaitForEndOfFrame
    {
    }
}
