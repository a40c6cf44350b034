// Stand-in for TMPro.TextMeshProUGUI (TextMesh Pro text on the UI canvas).
namespace TMPro
{
    public class TextMeshProUGUI : TMP_Text
    {
    }
}
