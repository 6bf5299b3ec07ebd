// Stands in for UnityEngine.GUI: immediate-mode drawing from OnGUI. There is no screen here, so
// drawing shows nothing.
namespace UnityEngine
{
    public static class GUI
    {
        public static void DrawTexture(Rect position, Texture2D image)
        {
        }
    }
}
