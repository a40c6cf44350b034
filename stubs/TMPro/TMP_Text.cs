// Stand-in for TMPro.TMP_Text (TextMesh Pro): a text with size and alignment.
using UnityEngine.UI;

namespace TMPro
{
    public class TMP_Text : Graphic
    {
        public string text = "";
        public float fontSize = 36f;
        public TextAlignmentOptions alignment;
    }
}
