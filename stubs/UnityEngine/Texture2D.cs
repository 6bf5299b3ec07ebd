// Stands in for UnityEngine.Texture2D: an image. Nothing here draws (GUI.DrawTexture shows nothing), so
// no pixels are kept: SetPixel and Apply change nothing.
namespace UnityEngine
{
    public class Texture2D : Object
    {
        public Texture2D(int width, int height)
        {
        }

        public void SetPixel(int x, int y, Color color)
        {
        }

        public void Apply()
        {
        }
    }
}
