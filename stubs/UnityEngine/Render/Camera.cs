// Stand-in for UnityEngine.Camera; nothing is drawn here, the host prints the screen instead.
namespace UnityEngine
{
    public class Camera : Behaviour
    {
    }
}
