// Stands in for UnityEngine.Texture2D: an image of pixels. SetPixel writes the pixel copy that the
// game edits (coordinates wrap around, as with Unity's default repeat mode); Apply hands it to what is
// drawn.
namespace UnityEngine
{
    public class Texture2D : Texture
    {
        private readonly int m_Width;
        private readonly int m_Height;
        private readonly Color[] m_Pixels;
        private readonly Color[] m_Applied;

        public Texture2D(int width, int height)
        {
            m_Width = width;
            m_Height = height;
            m_Pixels = new Color[width * height];
            m_Applied = new Color[width * height];
        }

        public void SetPixel(int x, int y, Color color)
        {
            x = ((x % m_Width) + m_Width) % m_Width;
            y = ((y % m_Height) + m_Height) % m_Height;
            m_Pixels[y * m_Width + x] = color;
        }

        public void Apply()
        {
            m_Pixels.CopyTo(m_Applied, 0);
        }
    }
}
