// Stands in for UnityEngine.Touch: one finger on the screen during a frame.
namespace UnityEngine
{
    public struct Touch
    {
        public int fingerId { get; set; }

        public Vector2 position { get; set; }

        public TouchPhase phase { get; set; }

        public int tapCount { get; set; }
    }
}
