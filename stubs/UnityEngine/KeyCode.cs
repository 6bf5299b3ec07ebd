// Stands in for UnityEngine.KeyCode: the keys the game and the host use, with Unity's values.
namespace UnityEngine
{
    public enum KeyCode
    {
        RightArrow = 275,
        LeftArrow = 276
    }
}
