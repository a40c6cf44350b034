// Stand-in for UnityEngine.UI.Selectable: a UI control drawn by an Image.
namespace UnityEngine.UI
{
    public class Selectable : MonoBehaviour
    {
        public Image image;
    }
}
