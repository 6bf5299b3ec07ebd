// Stands in for UnityEngine.Camera: the component a scene is seen through; nothing is rendered here.
namespace UnityEngine
{
    public class Camera : Behaviour
    {
    }
}
