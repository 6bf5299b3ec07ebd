// Stands in for UnityEngine.GUIStyle: the look of immediate-mode GUI text.
namespace UnityEngine
{
    public class GUIStyle
    {
    }
}
