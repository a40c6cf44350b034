// Stand-in for UnityEngine.SpriteRenderer: a sprite shown in the world.
namespace UnityEngine
{
    public class SpriteRenderer : Renderer
    {
        public Sprite sprite;
        public Vector2 size;
        public Color color = new Color(1, 1, 1, 1);
    }
}
