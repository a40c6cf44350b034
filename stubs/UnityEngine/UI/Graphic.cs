// Stand-in for UnityEngine.UI.Graphic: a coloured UI element.
namespace UnityEngine.UI
{
    public class Graphic : MonoBehaviour
    {
        public Color color = Color.white;
    }
}
