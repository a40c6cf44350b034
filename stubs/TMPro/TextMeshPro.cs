// Stand-in for TMPro.TextMeshPro (TextMesh Pro text in the 3D world).
namespace TMPro
{
    public class TextMeshPro : TMP_Text
    {
    }
}
