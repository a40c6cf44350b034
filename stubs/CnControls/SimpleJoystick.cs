// Stand-in for CnControls.SimpleJoystick (the on-screen stick): the host's touch input sets Direction.
namespace CnControls
{
    public class SimpleJoystick : UnityEngine.MonoBehaviour
    {
        UnityEngine.Vector2 _direction;

        // Where the stick is held: x = right, y = forward, at most length 1 (the stick's rim); zero when let go.
        public UnityEngine.Vector2 Direction
        {
            get { return _direction; }
            set
            {
                float length = (float)System.Math.Sqrt(value.x * value.x + value.y * value.y);
                _direction = length > 1 ? new UnityEngine.Vector2(value.x / length, value.y / length) : value;
            }
        }
    }
}
