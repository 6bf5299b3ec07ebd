// Stands in for UnityEngine.Screen: the display's size and density, which the host sets.
namespace UnityEngine
{
    public static class Screen
    {
        public static int width { get; set; } = 640;

        public static int height { get; set; } = 1136;

        public static float dpi { get; set; }
    }
}
