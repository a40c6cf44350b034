// Stand-in for UnityEngine.Mesh: a blank placeholder known by its name.
namespace UnityEngine
{
    public class Mesh : Object
    {
    }
}
