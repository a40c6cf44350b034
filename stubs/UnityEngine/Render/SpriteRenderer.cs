// Stand-in for UnityEngine.SpriteRenderer: a sprite shown in the world.
namespace UnityEngine
{
    public class SpriteRenderer : Component
    {
        public Sprite sprite;
        public Vector2 size;
    }
}
