// Stand-in for TMPro.TextAlignmentOptions (TextMesh Pro).
namespace TMPro
{
    public enum TextAlignmentOptions
    {
        Bottom,
        Midline
    }
}
