// Stand-in for CnControls.SimpleJoystick (the on-screen stick): the host's touch input sets Direction.
namespace CnControls
{
    public class SimpleJoystick : UnityEngine.MonoBehaviour
    {
        // Where the stick is held: x = right, y = forward, each -1..1; zero when let go.
        public UnityEngine.Vector2 Direction;
    }
}
