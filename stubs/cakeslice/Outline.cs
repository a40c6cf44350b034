// Stand-in for cakeslice.Outline (an outline effect asset); only the type is needed.
namespace cakeslice
{
    public class Outline : UnityEngine.MonoBehaviour
    {
    }
}
