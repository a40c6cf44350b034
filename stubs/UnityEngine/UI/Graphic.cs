// Stand-in for UnityEngine.UI.Graphic: a coloured UI element.
namespace UnityEngine.UI
{
    public class Graphic : MonoBehaviour
    {
        Color _color = new Color(1, 1, 1, 1);

        public virtual Color color
        {
            get { return _color; }
            set { _color = value; }
        }
    }
}
