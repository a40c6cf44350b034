// Stand-in for UnityEngine.UI.InputField: a text box drawn by an Image; the host types into text.
namespace UnityEngine.UI
{
    public class InputField : MonoBehaviour
    {
        public string text = "";
        public Image image;
    }
}
