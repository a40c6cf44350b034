// Stand-in for UnityEngine.UI.Extensions.HorizontalScrollSnap (UI Extensions): pages side by side.
namespace UnityEngine.UI.Extensions
{
    public class HorizontalScrollSnap : ScrollSnapBase
    {
    }
}
