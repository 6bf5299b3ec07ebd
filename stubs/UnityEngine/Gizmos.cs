// Stands in for UnityEngine.Gizmos: editor-only debug drawing, each line and sphere written to standard
// error with the colour it is drawn in.
using System.Globalization;

namespace UnityEngine
{
    public static class Gizmos
    {
        public static Color color { get; set; }

        public static void DrawLine(Vector3 from, Vector3 to)
        {
            Debug.Log("Gizmos.DrawLine(" + Text(from) + ", " + Text(to) + ") " + ColorText());
        }

        public static void DrawWireSphere(Vector3 center, float radius)
        {
            Debug.Log("Gizmos.DrawWireSphere(" + Text(center) + ", " + radius.ToString(CultureInfo.InvariantCulture) + ") " + ColorText());
        }

        private static string ColorText()
        {
            return string.Format(CultureInfo.InvariantCulture, "rgba({0:0.##}, {1:0.##}, {2:0.##}, {3:0.##})", color.r, color.g, color.b, color.a);
        }

        private static string Text(Vector3 v)
        {
            return string.Format(CultureInfo.InvariantCulture, "({0:0.##}, {1:0.##}, {2:0.##})", v.x, v.y, v.z);
        }
    }
}
