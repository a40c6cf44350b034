// Stand-in for Unity's UnityEngine.Vector2 (Unity is not on this machine).
namespace UnityEngine
{
    public struct Vector2
    {
        public float x, y;

        public Vector2(float x, float y)
        {
            this.x = x;
            this.y = y;
        }
    }
}
