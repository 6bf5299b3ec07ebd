// Stands in for UnityEngine.Texture: the base of images.
namespace UnityEngine
{
    public class Texture : Object
    {
    }
}
