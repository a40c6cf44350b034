// Stand-in for Unity's UnityEngine.RectTransform (Unity is not on this machine).
namespace UnityEngine
{
    public class RectTransform : Transform
    {
        public Vector2 sizeDelta { get; set; }
    }
}
