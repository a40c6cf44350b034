// Stand-in for UnityEngine.UI.InputField: a text box; the host types into text.
namespace UnityEngine.UI
{
    public class InputField : Selectable
    {
        public string text = "";
    }
}
